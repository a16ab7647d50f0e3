/*
 * Two message keys for a spawn message box: its title is 0 and its message is 1.
 */
using UnityEngine;

public enum GuildBattleStringMessage
{
	SpawnMessageBoxTitle,
	SpawnMessageBoxMessage,
}
