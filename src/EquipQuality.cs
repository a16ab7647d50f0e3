/// <summary>
/// Equipment quality as the quality column holds it; Max is one past the highest real quality.
/// </summary>
public enum EquipQuality
{
	None = 0,
	Normal,
	Rare,
	Epic,
	Unique,
	Legend,
	Max,
}
