/*
 * Pairs one shop code with its store product id: ReadData fills the pair from a CSV record,
 * GetValueAtIndex returns a field by column, and CopyTo copies both into another row.
 */
using UnityEngine;

/// <summary>
/// One row of the Google Play product codes: the store product id of a shop code.
/// </summary>
[System.Serializable]
public class ProductCodeGoogle
{
	#region Const_Member

	public const byte iShopCode = 0;
	public const byte iProductId = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_shopCode;
	[SerializeField]
	private string					_productId;
	#endregion // Variable_Member

	#region Property

	public int shopCode
	{
		get { return _shopCode; }
		set { _shopCode = value; }
	}

	public string productId
	{
		get { return _productId; }
		set { _productId = value; }
	}

	#endregion // Property

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves both fields unchanged.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		shopCode = reader.GetField<int>(0);
		productId = reader.GetField(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return shopCode;
		case 1:
			return productId;
		default:
			// Column numbers other than 0 and 1 give null.
			return null;
		}
	}

	public void CopyTo(ProductCodeGoogle other)
	{
		// Throws when other is null.
		other.shopCode = shopCode;
		other.productId = productId;
	}
}
