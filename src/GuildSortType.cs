using UnityEngine;

// 길드 가입및 검색에서의 정렬방식 선택.
public enum GuildSortType
{
	/// <summary>
	/// None follows MemberCount, so the default value 0 sorts by member count.
	/// </summary>
	MemberCount,		// 멤버 수.
	None,				// 정렬하지 않음.
	Level,				// 길드 레벨.
	Time,				// 최근 순.

	// 길드 정보 미리보기의 최대 멤버 순: 멤버 수 정렬과 같다.
	PreviewGuildInfo_MaxMember = MemberCount,
}
