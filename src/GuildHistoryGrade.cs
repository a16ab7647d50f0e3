/*
 * Grades with gaps between them: None -3, NormalMember 1, Master 5; other numbers name no member.
 */
using UnityEngine;

public enum GuildHistoryGrade
{
	None = -3,
	NormalMember = 1,
	Master = 5,
}
