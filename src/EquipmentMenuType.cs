/// <summary>
/// Sub menu the equipment inventory is opened for.
/// </summary>
public enum EquipmentMenuType
{
	None,
	Set,
	Divert,
	Transcend,
	DisAssembly,
}
