/// <summary>
/// Field numbers of CostumeData (GetValueAtIndex order): the costume id, then the creature it is for.
/// </summary>
public enum CostumeField
{
	id,
	creatureId,
}
