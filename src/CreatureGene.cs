using UnityEngine;

/// <summary>
/// The gene of a creature and how many of it are needed.
/// </summary>
[System.Serializable]
public class CreatureGene
{
	#region Const_Member

	public const byte iGeneId = 0;
	public const byte iNeedGene = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_geneId;
	[SerializeField]
	private int					_needGene;
	#endregion // Variable_Member

	#region Property

	public int geneId
	{
		get
		{
			return _geneId;
		}
		
		set
		{
			_geneId = value;
		}
	}

	public int needGene
	{
		get
		{
			return _needGene;
		}
		
		set
		{
			_needGene = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 1 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		geneId = DataFunc.ConvertHexU32(reader.GetField(0));
		needGene = reader.GetField<int>(1);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 1 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return geneId;
		case 1:
			return needGene;
		default:
			return null;
		}
	}

	public void CopyTo(CreatureGene other)
	{
		other.geneId = geneId;
		other.needGene = needGene;
	}
}
