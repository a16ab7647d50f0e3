/// <summary>
/// Material of a transcendence as the server reports it in material_type; same values as
/// ENUM.TRANSCEND_TYPE.
/// </summary>
public enum RequestEquipmentMaterialType
{
	Equipment = 0,
	Item = 1,
}
