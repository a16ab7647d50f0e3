
/// <summary>
/// The set equipment promotion of a gacha shop item during a shop event: the sets it offers,
/// its images and texts. Kept in the shop event cache, so its fields stay public.
/// </summary>
public class ShopEventSetEquip
{
	public int eventNumber = -1;
	public int shopID = -1;
	public string iconName = string.Empty;

	public int setGroupID1 = -1;
	public int setGroupID2 = -1;
	public int setGroupID3 = -1;

	public int titleID = -1;
	public int eventTitleStringID = -1;
	public int eventDescriptionStringID = -1;

	// A valid value means the event banner is shown over the normal shop image.
	public int isOnEvent = -1;

	public string eventImage = string.Empty;
	public string bannerImage = string.Empty;

	public void UpdateShopEventSetEquip(ShopSetEquipEvent shopSetEquipEvent)
	{
		if (shopSetEquipEvent == null)
			return;

		eventNumber = shopSetEquipEvent.event_no;
		shopID = DataFunc.ConvertHexU32(shopSetEquipEvent.shop_code);
		iconName = shopSetEquipEvent.shop_icon;

		setGroupID1 = DataFunc.ConvertHexU32(shopSetEquipEvent.set_group_code_01);
		setGroupID2 = DataFunc.ConvertHexU32(shopSetEquipEvent.set_group_code_02);
		setGroupID3 = DataFunc.ConvertHexU32(shopSetEquipEvent.set_group_code_03);

		titleID = DataFunc.ConverHexToDec(shopSetEquipEvent.title_label);
		eventTitleStringID = DataFunc.ConverHexToDec(shopSetEquipEvent.event_title);
		eventDescriptionStringID = DataFunc.ConverHexToDec(shopSetEquipEvent.event_desc);

		isOnEvent = (shopSetEquipEvent.event_on > 0) ? shopSetEquipEvent.event_on : Global.INVALID_VALUE;

		eventImage = shopSetEquipEvent.popup_image;
		bannerImage = shopSetEquipEvent.banner_image;
	}
}
