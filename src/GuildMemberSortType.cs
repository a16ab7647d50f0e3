using UnityEngine;

public enum GuildMemberSortType
{
	/// <summary>
	/// Sort orders for the guild member list.
	/// </summary>
	JoinNumber,			// 금일과 이 책갈피 전까지의 길드원 수.
	IncreaseGrade,		// 증가 순 길드원 등급.
	DecreaseGrade,		// 감소 순 길드원 등급.
	ConnectTime,		// 최근 접속.
	AddNumber,			// 신규.
	Name,				// 이름 정렬.
}
