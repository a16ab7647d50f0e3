/// <summary>
/// Kind of equipment as the equipType column holds it.
/// </summary>
public enum EquipType
{
	Normal,
	Set,
	Platinum,
}
