/*
 * Holds one row of soul gear enhancement data keyed by a base enchant byte. The row has success
 * and fail values, the gold and soulstone costs, and gold, soulstone and soulbook costs under the
 * Synthsis names. ReadData fills the row from a CSV record by column position, and GetValueAtIndex
 * returns a field by that same position for the manager's column searches. CopyTo copies all eight
 * fields onto another instance.
 */
using UnityEngine;

[System.Serializable]
public class SoulGearSuccessProb
{
	/// <summary>
	/// Column positions 0 to 7, shared by ReadData and GetValueAtIndex. A new column therefore
	/// needs a constant, a field, a read line, a switch case and a CopyTo line.
	/// </summary>
	public	const	byte	iBaseEquipEnchant	= 0		;
	public	const	byte	iSuccessProb	= 1		;
	public	const	byte	iFailProb	= 2		;
	public	const	byte	iGoldCost	= 3		;
	public	const	byte	iSoulstoneCost	= 4		;
	public	const	byte	iGoldCostSynthsis	= 5		;
	public	const	byte	iSoulstoneCostSynthsis	= 6		;
	public	const	byte	iSoulbookCostSynthsis	= 7		;

	[UnityEngine.SerializeField] private byte _baseEquipEnchant;
	[UnityEngine.SerializeField] private int _successProb;
	[UnityEngine.SerializeField] private int _failProb;
	[UnityEngine.SerializeField] private int _goldCost;
	[UnityEngine.SerializeField] private int _soulstoneCost;
	[UnityEngine.SerializeField] private int _goldCostSynthsis;
	[UnityEngine.SerializeField] private int _soulstoneCostSynthsis;
	[UnityEngine.SerializeField] private int _soulbookCostSynthsis;

	public byte baseEquipEnchant
	{
		get { return _baseEquipEnchant; }
		set { _baseEquipEnchant = value; }
	}

	public int successProb
	{
		get { return _successProb; }
		set { _successProb = value; }
	}

	public int failProb
	{
		get { return _failProb; }
		set { _failProb = value; }
	}

	public int goldCost
	{
		get { return _goldCost; }
		set { _goldCost = value; }
	}

	public int soulstoneCost
	{
		get { return _soulstoneCost; }
		set { _soulstoneCost = value; }
	}

	public int goldCostSynthsis
	{
		get { return _goldCostSynthsis; }
		set { _goldCostSynthsis = value; }
	}

	public int soulstoneCostSynthsis
	{
		get { return _soulstoneCostSynthsis; }
		set { _soulstoneCostSynthsis = value; }
	}

	public int soulbookCostSynthsis
	{
		get { return _soulbookCostSynthsis; }
		set { _soulbookCostSynthsis = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or empty record returns early and leaves every field at its previous
		// value, which is zero on a fresh row.
		if(reader == null || reader.IsRecordEmpty())
			return;

		// Every column here goes through a typed GetField, and the enchant level must fit a byte,
		// 0 to 255.
		baseEquipEnchant = reader.GetField<byte>(iBaseEquipEnchant);
		successProb = reader.GetField<int>(iSuccessProb);
		failProb = reader.GetField<int>(iFailProb);
		goldCost = reader.GetField<int>(iGoldCost);
		soulstoneCost = reader.GetField<int>(iSoulstoneCost);
		goldCostSynthsis = reader.GetField<int>(iGoldCostSynthsis);
		soulstoneCostSynthsis = reader.GetField<int>(iSoulstoneCostSynthsis);
		soulbookCostSynthsis = reader.GetField<int>(iSoulbookCostSynthsis);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case	iBaseEquipEnchant:		return(baseEquipEnchant);
			case	iSuccessProb:		return(successProb);
			case	iFailProb:		return(failProb);
			case	iGoldCost:		return(goldCost);
			case	iSoulstoneCost:		return(soulstoneCost);
			case	iGoldCostSynthsis:		return(goldCostSynthsis);
			case	iSoulstoneCostSynthsis:		return(soulstoneCostSynthsis);
			case	iSoulbookCostSynthsis:		return(soulbookCostSynthsis);
		}

		// Indexes above 7 or below 0 fall through to null.
		return(null);
	}

	/// <summary>
	/// Writes into an existing instance rather than creating one, so other must not be null.
	/// </summary>
	public void CopyTo (SoulGearSuccessProb other)
	{
		other.baseEquipEnchant = baseEquipEnchant;
		other.successProb = successProb;
		other.failProb = failProb;
		other.goldCost = goldCost;
		other.soulstoneCost = soulstoneCost;
		other.goldCostSynthsis = goldCostSynthsis;
		other.soulstoneCostSynthsis = soulstoneCostSynthsis;
		other.soulbookCostSynthsis = soulbookCostSynthsis;
	}
}
