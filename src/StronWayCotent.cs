/// <summary>
/// None is 3 and means nothing is shown.
/// </summary>
public enum StronWayCotent : byte
{
    Popupdesc = 0,
    Poupcheckmark = 1,//팝업 대체 텍스트
    Menucontent = 2,
    None = 3,//표시 안함
}
