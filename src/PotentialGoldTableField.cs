/// <summary>
/// Field numbers of PotentialGoldTable for GetValueAtIndex and GetDataWithValue.
/// </summary>
public enum PotentialGoldTableField
{
	potentialphase = PotentialGoldTable.iPotentialNo,
	gold = PotentialGoldTable.iGold,
	manastone = PotentialGoldTable.iManastone,
}
