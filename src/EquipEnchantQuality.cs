/*
 * Holds one row of a table that is read from CSV by ReadData and looked up by column number
 * through GetValueAtIndex.
 */
using UnityEngine;

/// <summary>
/// One row of the enchant quality table: the quality that an equipment of an enchant count stands for.
/// </summary>
[System.Serializable]
public class EquipEnchantQuality
{
	#region Const_Member

	/// <summary>
	/// Column numbers; ReadData and GetValueAtIndex use the same order.
	/// </summary>
	public const byte iEnchantCount = 0;
	public const byte iQuality = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_enchantCount;
	[SerializeField]
	private int					_quality;
	#endregion // Variable_Member

	#region Property

	public int enchantCount
	{
		get { return _enchantCount; }
		set { _enchantCount = value; }
	}

	public int quality
	{
		get { return _quality; }
		set { _quality = value; }
	}

	#endregion // Property

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves both fields at their previous values.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		enchantCount = reader.GetField<int>(0);
		quality = reader.GetField<int>(1);
	}

	/// <summary>
	/// Returns the boxed field for column 0 or 1, and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return enchantCount;
		case 1:
			return quality;
		default:
			return null;
		}
	}

	/// <summary>
	/// Other is dereferenced, so a null argument throws.
	/// </summary>
	public void CopyTo(EquipEnchantQuality other)
	{
		other.enchantCount = enchantCount;
		other.quality = quality;
	}
}
