/// <summary>
/// Laboratory tool sent as tool_type.
/// </summary>
public enum LabType
{
	collection = 0,
	drawcuts,
	receipt,
}
