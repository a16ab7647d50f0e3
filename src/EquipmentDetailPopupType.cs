/// <summary>
/// What an equipment detail popup is showing; the default value is a plain detail.
/// </summary>
public enum EquipmentDetailPopupType
{
	EquipmentCompose_Ingredient = 1,
}
