namespace ENUM
{
	/// <summary>
	/// Material used for a transcendence, sent as material_type. The reply's material_type is read
	/// with RequestEquipmentMaterialType, which uses the same values.
	/// </summary>
	public enum TRANSCEND_TYPE
	{
		TRANSCEND_EQUIPMENT = 0,
		TRANSCEND_ITEM = 1,
	}
}
