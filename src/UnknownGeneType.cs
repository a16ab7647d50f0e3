/// <summary>
/// Values start at one, with Common 1, Blue 2 and All 3, so zero has no name.
/// </summary>
public enum UnknownGeneType
{
	CommonUnknownGene = 1, 
	BlueUnknownGene, 
	AllUnknownGene
}
