/// <summary>
/// Shop product ids of purchases that the code makes directly.
/// </summary>
public enum SHOP_PRODUCTID_MAPPING
{
	ChargePvpStamina = 0x150001,
}
