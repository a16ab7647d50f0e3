/*
 * Holds one row of the shop contents table as a Unity-serializable object with 19 fields. ReadData
 * fills the fields from a CsvHelper record, GetValueAtIndex returns a field by its column number,
 * and CopyTo copies every field onto another row. The i-prefixed constants name these column
 * numbers, so a field's constant, its ReadData column and its switch case must stay equal.
 */
using UnityEngine;

[System.Serializable]
public class ShopContentsData {
	/// <summary>
	/// Column numbers run from 0 to 18; for example iResourceId is 11, so ReadData reads resourceId
	/// from column 11 and GetValueAtIndex(11) returns it.
	/// </summary>
	public const byte iShopId = 0;
	public const byte iContent = 1;
	public const byte iTab = 2;
	public const byte iEventCode = 3;
	public const byte iName = 4;
	public const byte iDesc = 5;
	public const byte iPurchaseType = 6;
	public const byte iPurchaseNum = 7;
	public const byte iPurchaselimittype = 8;
	public const byte iPurchasecountperlimit = 9;
	public const byte iResourceType = 10;
	public const byte iResourceId = 11;
	public const byte iResourceCount = 12;
	public const byte iResourceCount2 = 13;
	public const byte iGacha1 = 14;
	public const byte iGacha2 = 15;
	public const byte iDisplayNum = 16;
	public const byte iDisplay = 17;
	public const byte iFrame = 18;
	/// <summary>
	/// Fields stay private but carry SerializeField, so Unity serializes them while callers go
	/// through the properties.
	/// </summary>
	[SerializeField]
	private int _shopId;
	[SerializeField]
	private byte _content;
	[SerializeField]
	private byte _tab;
	[SerializeField]
	private int _eventCode;
	[SerializeField]
	private string _name;
	[SerializeField]
	private string _desc;
	[SerializeField]
	private int _purchaseType;
	[SerializeField]
	private int _purchaseNum;
	[SerializeField]
	private byte _purchaselimittype;
	[SerializeField]
	private byte _purchasecountperlimit;
	[SerializeField]
	private byte _resourceType;
	[SerializeField]
	private int _resourceId;
	[SerializeField]
	private int _resourceCount;
	[SerializeField]
	private int _resourceCount2;
	[SerializeField]
	private int _gacha1;
	[SerializeField]
	private int _gacha2;
	[SerializeField]
	private byte _displayNum;
	[SerializeField]
	private string _display;
	[SerializeField]
	private byte _frame;
	/// <summary>
	/// Setters apply no checks, and ReadData and CopyTo rely on them to assign each field.
	/// </summary>
	public int shopId {
		get { return _shopId;  }
		set { _shopId = value;  }
	}
	public byte content {
		get { return _content;  }
		set { _content = value;  }
	}
	public byte tab {
		get { return _tab;  }
		set { _tab = value;  }
	}
	public int eventCode {
		get { return _eventCode;  }
		set { _eventCode = value;  }
	}
	public string name {
		get { return _name;  }
		set { _name = value;  }
	}
	public string desc {
		get { return _desc;  }
		set { _desc = value;  }
	}
	public int purchaseType {
		get { return _purchaseType;  }
		set { _purchaseType = value;  }
	}
	public int purchaseNum {
		get { return _purchaseNum;  }
		set { _purchaseNum = value;  }
	}
	public byte purchaselimittype {
		get { return _purchaselimittype;  }
		set { _purchaselimittype = value;  }
	}
	public byte purchasecountperlimit {
		get { return _purchasecountperlimit;  }
		set { _purchasecountperlimit = value;  }
	}
	public byte resourceType {
		get { return _resourceType;  }
		set { _resourceType = value;  }
	}
	public int resourceId {
		get { return _resourceId;  }
		set { _resourceId = value;  }
	}
	public int resourceCount {
		get { return _resourceCount;  }
		set { _resourceCount = value;  }
	}
	public int resourceCount2 {
		get { return _resourceCount2;  }
		set { _resourceCount2 = value;  }
	}
	public int gacha1 {
		get { return _gacha1;  }
		set { _gacha1 = value;  }
	}
	public int gacha2 {
		get { return _gacha2;  }
		set { _gacha2 = value;  }
	}
	public byte displayNum {
		get { return _displayNum;  }
		set { _displayNum = value;  }
	}
	public string display {
		get { return _display;  }
		set { _display = value;  }
	}
	public byte frame {
		get { return _frame;  }
		set { _frame = value;  }
	}

	public void ReadData(CsvHelper.CsvReader reader) {
		// A null reader or an empty record returns early and leaves every field at its previous
		// value, so a reused row keeps its old data.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		// shopId, purchaseType and resourceId pass the raw field text through
		// DataFunc.ConvertHexU32 instead of a typed GetField, so the format of those columns is
		// set by that helper.
		shopId = DataFunc.ConvertHexU32(reader.GetField(0));
		// Byte columns must hold a value that CsvHelper can convert to a byte, from 0 to 255.
		content = reader.GetField<byte>(1);
		tab = reader.GetField<byte>(2);
		eventCode = reader.GetField<int>(3);
		name = reader.GetField<string>(4);
		desc = reader.GetField<string>(5);
		purchaseType = DataFunc.ConvertHexU32(reader.GetField(6));
		purchaseNum = reader.GetField<int>(7);
		purchaselimittype = reader.GetField<byte>(8);
		purchasecountperlimit = reader.GetField<byte>(9);
		resourceType = reader.GetField<byte>(10);
		resourceId = DataFunc.ConvertHexU32(reader.GetField(11));
		resourceCount = reader.GetField<int>(12);
		resourceCount2 = reader.GetField<int>(13);
		// gacha1 and gacha2 are plain int columns, unlike the ConvertHexU32 columns above.
		gacha1 = reader.GetField<int>(14);
		gacha2 = reader.GetField<int>(15);
		displayNum = reader.GetField<byte>(16);
		display = reader.GetField<string>(17);
		frame = reader.GetField<byte>(18);
	}

	/// <summary>
	/// Returns the field boxed as object with its declared type: a byte for content, an int for
	/// shopId, a string for name. Any index outside 0 to 18 returns null.
	/// </summary>
	public object GetValueAtIndex(int index) {
		switch(index) {
		case 0:	return shopId;
		case 1:	return content;
		case 2:	return tab;
		case 3:	return eventCode;
		case 4:	return name;
		case 5:	return desc;
		case 6:	return purchaseType;
		case 7:	return purchaseNum;
		case 8:	return purchaselimittype;
		case 9:	return purchasecountperlimit;
		case 10:	return resourceType;
		case 11:	return resourceId;
		case 12:	return resourceCount;
		case 13:	return resourceCount2;
		case 14:	return gacha1;
		case 15:	return gacha2;
		case 16:	return displayNum;
		case 17:	return display;
		case 18:	return frame;
		default: return null;
		}
	}


	/// <summary>
	/// Assigns every field onto other, which must not be null; the string fields end up sharing the
	/// same immutable string instances.
	/// </summary>
	public void CopyTo( ShopContentsData other )
	{
		other.shopId = shopId;
		other.content = content;
		other.tab = tab;
		other.eventCode = eventCode;
		other.name = name;
		other.desc = desc;
		other.purchaseType = purchaseType;
		other.purchaseNum = purchaseNum;
		other.purchaselimittype = purchaselimittype;
		other.purchasecountperlimit = purchasecountperlimit;
		other.resourceType = resourceType;
		other.resourceId = resourceId;
		other.resourceCount = resourceCount;
		other.resourceCount2 = resourceCount2;
		other.gacha1 = gacha1;
		other.gacha2 = gacha2;
		other.displayNum = displayNum;
		other.display = display;
		other.frame = frame;
	}
}
