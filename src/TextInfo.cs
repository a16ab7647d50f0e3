/// <summary>
/// Phase numbers equal their values, 1 to 4.
/// </summary>
public enum StatDisplayType : int
{
    None = 0,
    Phase1 = 1,
    Phase2 = 2,
    Phase3 = 3,
    Phase4 = 4,
}

/// <summary>
/// Values are implicit, starting at 0.
/// </summary>
public enum StatRiseType : int
{
    ComposeMenu,//개화 메뉴
    CombatPowerPlus,//전투력이 오픈 된 상태
    CombatPowerMinus,//전투력이 하락된 상태
}

/// <summary>
/// None is 3 and follows Down.
/// </summary>
public enum StatUpDownType : int
{
    Up = 0,//상승
    Stay = 1,//상승하지 않음
    Down = 2,//하락
	None = 3 //일시적 변경이 있을 경우 유지되던 정보가 들어갈 일이 없음. 체크용
}
