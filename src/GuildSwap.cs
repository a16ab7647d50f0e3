/*
 * Two byte-sized values, GuilMasterPriority at 0 and GuliPriorityMeWithMaster at 1.
 */
using UnityEngine;

public enum GuildSwap : byte
{
	GuilMasterPriority,			//0->1
	GuliPriorityMeWithMaster,	//3->2
}
