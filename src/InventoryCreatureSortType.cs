using UnityEngine;

public enum InventoryCreatureSortType
{
	/// <summary>
	/// Grade is 0, so a default value sorts by grade.
	/// </summary>
	Grade = 0,
	Level,
    JobType,
    Name,
	Time,           // 최신순.
	DataId,			// ID 순정렬.
	JobLevel,
	Hp,
	Mp,
	Ap,
	Dr,
	MoveRange,
	Dgr,
	MoveTile,
	Cooperation,
	Potential,		// 잠재능력 개방 갯수로 정렬.
	Cost,			// 코스트로 정렬.
	Cr,
	/// <summary>
	/// Entries from None on are not sort keys by stat: Filter defers to the filter setting, Used
	/// puts used items at the bottom.
	/// </summary>
	None,
	Filter,			//필터에 등록된 정렬방식을 사용.
	Used,			// 사용한 항목을 하단에 처리.
	Impossible,
	Recent = Time,	// 최신순, the default sort.
}
