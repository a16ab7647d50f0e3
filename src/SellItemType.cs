/// <summary>
/// Sale item kinds; lowercase none is only another name for None, value 0.
/// </summary>
public enum SellItemType
{
	None = 0,
    mon,
	equip,
	none = None,
}
