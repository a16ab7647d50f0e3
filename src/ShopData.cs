/*
 * Holds one row of the shop table as a Unity-serializable object with 32 fields. ReadData reads
 * these fields from a CsvHelper record, GetValueAtIndex fetches one by column number, and CopyTo
 * copies them onto another row. Each i-prefixed constant gives the column shared by all three, so
 * adding or moving a field means changing the constant, the ReadData column, the switch case and
 * the CopyTo line together. The layout differs from ShopContentsData: here display sits at 20 and
 * displayNum at 21, and name and desc come last at 30 and 31.
 */
using UnityEngine;

[System.Serializable]
public class ShopData {
	/// <summary>
	/// Columns run from 0 to 31 in CSV order; iSale is 23, so ReadData reads sale from column 23 as
	/// a float and GetValueAtIndex(23) returns that float boxed.
	/// </summary>
	public const byte iShopId = 0;
	public const byte iCategory = 1;
	public const byte iCount = 2;
	public const byte iCountBonus = 3;
	public const byte iPackageId = 4;
	public const byte iPackageGroupid = 5;
	public const byte iItemCategory = 6;
	public const byte iItemId = 7;
	public const byte iFirstBonus = 8;
	public const byte iEquiptable = 9;
	public const byte iEquiptable2 = 10;
	public const byte iCashPrice = 11;
	public const byte iCashPriceSale = 12;
	public const byte iGamecashPrice = 13;
	public const byte iFriendPrice = 14;
	public const byte iCoinPrice = 15;
	public const byte iGoldPrice = 16;
	public const byte iItemCodePrice = 17;
	public const byte iItemPrice = 18;
	public const byte iTap = 19;
	public const byte iDisplay = 20;
	public const byte iDisplayNum = 21;
	public const byte iSell = 22;
	public const byte iSale = 23;
	public const byte iFrame = 24;
	public const byte iIconTag = 25;
	public const byte iSellCountry = 26;
	public const byte iPurchaselimittype = 27;
	public const byte iPurchasecountperlimit = 28;
	public const byte iPurchaselimithide = 29;
	public const byte iName = 30;
	public const byte iDesc = 31;
	/// <summary>
	/// Each private field is marked SerializeField so Unity stores it, while callers use the
	/// matching property.
	/// </summary>
	[SerializeField]
	private int _shopId;
	[SerializeField]
	private int _category;
	[SerializeField]
	private int _count;
	[SerializeField]
	private int _countBonus;
	[SerializeField]
	private int _packageId;
	[SerializeField]
	private int _packageGroupid;
	[SerializeField]
	private byte _itemCategory;
	[SerializeField]
	private int _itemId;
	[SerializeField]
	private int _firstBonus;
	[SerializeField]
	private int _equiptable;
	[SerializeField]
	private int _equiptable2;
	[SerializeField]
	private int _cashPrice;
	[SerializeField]
	private int _cashPriceSale;
	[SerializeField]
	private int _gamecashPrice;
	[SerializeField]
	private int _friendPrice;
	[SerializeField]
	private int _coinPrice;
	[SerializeField]
	private int _goldPrice;
	[SerializeField]
	private int _itemCodePrice;
	[SerializeField]
	private int _itemPrice;
	[SerializeField]
	private byte _tap;
	[SerializeField]
	private string _display;
	[SerializeField]
	private byte _displayNum;
	[SerializeField]
	private byte _sell;
	/// <summary>
	/// sale is the only float field in the row; every other numeric field is an int or a byte.
	/// </summary>
	[SerializeField]
	private float _sale;
	[SerializeField]
	private byte _frame;
	[SerializeField]
	private byte _iconTag;
	[SerializeField]
	private int _sellCountry;
	[SerializeField]
	private byte _purchaselimittype;
	[SerializeField]
	private byte _purchasecountperlimit;
	[SerializeField]
	private byte _purchaselimithide;
	[SerializeField]
	private string _name;
	[SerializeField]
	private string _desc;
	/// <summary>
	/// Properties are plain pass-throughs with no range checks, and ReadData and CopyTo set every
	/// field through them.
	/// </summary>
	public int shopId {
		get { return _shopId;  }
		set { _shopId = value;  }
	}
	public int category {
		get { return _category;  }
		set { _category = value;  }
	}
	public int count {
		get { return _count;  }
		set { _count = value;  }
	}
	public int countBonus {
		get { return _countBonus;  }
		set { _countBonus = value;  }
	}
	public int packageId {
		get { return _packageId;  }
		set { _packageId = value;  }
	}
	public int packageGroupid {
		get { return _packageGroupid;  }
		set { _packageGroupid = value;  }
	}
	public byte itemCategory {
		get { return _itemCategory;  }
		set { _itemCategory = value;  }
	}
	public int itemId {
		get { return _itemId;  }
		set { _itemId = value;  }
	}
	public int firstBonus {
		get { return _firstBonus;  }
		set { _firstBonus = value;  }
	}
	public int equiptable {
		get { return _equiptable;  }
		set { _equiptable = value;  }
	}
	public int equiptable2 {
		get { return _equiptable2;  }
		set { _equiptable2 = value;  }
	}
	public int cashPrice {
		get { return _cashPrice;  }
		set { _cashPrice = value;  }
	}
	public int cashPriceSale {
		get { return _cashPriceSale;  }
		set { _cashPriceSale = value;  }
	}
	public int gamecashPrice {
		get { return _gamecashPrice;  }
		set { _gamecashPrice = value;  }
	}
	public int friendPrice {
		get { return _friendPrice;  }
		set { _friendPrice = value;  }
	}
	public int coinPrice {
		get { return _coinPrice;  }
		set { _coinPrice = value;  }
	}
	public int goldPrice {
		get { return _goldPrice;  }
		set { _goldPrice = value;  }
	}
	public int itemCodePrice {
		get { return _itemCodePrice;  }
		set { _itemCodePrice = value;  }
	}
	public int itemPrice {
		get { return _itemPrice;  }
		set { _itemPrice = value;  }
	}
	public byte tap {
		get { return _tap;  }
		set { _tap = value;  }
	}
	public string display {
		get { return _display;  }
		set { _display = value;  }
	}
	public byte displayNum {
		get { return _displayNum;  }
		set { _displayNum = value;  }
	}
	public byte sell {
		get { return _sell;  }
		set { _sell = value;  }
	}
	public float sale {
		get { return _sale;  }
		set { _sale = value;  }
	}
	public byte frame {
		get { return _frame;  }
		set { _frame = value;  }
	}
	public byte iconTag {
		get { return _iconTag;  }
		set { _iconTag = value;  }
	}
	public int sellCountry {
		get { return _sellCountry;  }
		set { _sellCountry = value;  }
	}
	public byte purchaselimittype {
		get { return _purchaselimittype;  }
		set { _purchaselimittype = value;  }
	}
	public byte purchasecountperlimit {
		get { return _purchasecountperlimit;  }
		set { _purchasecountperlimit = value;  }
	}
	public byte purchaselimithide {
		get { return _purchaselimithide;  }
		set { _purchaselimithide = value;  }
	}
	public string name {
		get { return _name;  }
		set { _name = value;  }
	}
	public string desc {
		get { return _desc;  }
		set { _desc = value;  }
	}

	public void ReadData(CsvHelper.CsvReader reader) {
		// A null reader or an empty record returns without touching any field, so a reused row
		// keeps its earlier values.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		// shopId, packageId, itemId and itemCodePrice pass the raw field text to
		// DataFunc.ConvertHexU32 rather than a typed GetField, so those four columns follow that
		// helper's format.
		shopId = DataFunc.ConvertHexU32(reader.GetField(0));
		category = reader.GetField<int>(1);
		count = reader.GetField<int>(2);
		countBonus = reader.GetField<int>(3);
		// packageGroupid, unlike packageId, is read with GetField<int>.
		packageId = DataFunc.ConvertHexU32(reader.GetField(4));
		packageGroupid = reader.GetField<int>(5);
		// Byte columns such as itemCategory, tap, sell, frame and the purchase limit fields must
		// hold values that CsvHelper can convert to a byte, from 0 to 255.
		itemCategory = reader.GetField<byte>(6);
		itemId = DataFunc.ConvertHexU32(reader.GetField(7));
		firstBonus = reader.GetField<int>(8);
		equiptable = reader.GetField<int>(9);
		equiptable2 = reader.GetField<int>(10);
		// The price columns from cashPrice to itemPrice are plain ints, except itemCodePrice at
		// 17, which goes through ConvertHexU32.
		cashPrice = reader.GetField<int>(11);
		cashPriceSale = reader.GetField<int>(12);
		gamecashPrice = reader.GetField<int>(13);
		friendPrice = reader.GetField<int>(14);
		coinPrice = reader.GetField<int>(15);
		goldPrice = reader.GetField<int>(16);
		itemCodePrice = DataFunc.ConvertHexU32(reader.GetField(17));
		itemPrice = reader.GetField<int>(18);
		tap = reader.GetField<byte>(19);
		display = reader.GetField<string>(20);
		displayNum = reader.GetField<byte>(21);
		sell = reader.GetField<byte>(22);
		// sale is parsed with GetField<float>, so the column may hold a fractional value such as
		// 0.5.
		sale = reader.GetField<float>(23);
		frame = reader.GetField<byte>(24);
		iconTag = reader.GetField<byte>(25);
		// sellCountry is a full int while its neighbours are bytes, so it accepts values above
		// 255.
		sellCountry = reader.GetField<int>(26);
		purchaselimittype = reader.GetField<byte>(27);
		purchasecountperlimit = reader.GetField<byte>(28);
		purchaselimithide = reader.GetField<byte>(29);
		// name and desc are the last two columns and are stored as read, with no conversion.
		name = reader.GetField<string>(30);
		desc = reader.GetField<string>(31);
	}

	/// <summary>
	/// Returns the field boxed with its declared type, so index 23 yields a float, index 6 a byte
	/// and index 30 a string. Any index outside 0 to 31 returns null.
	/// </summary>
	public object GetValueAtIndex(int index) {
		switch(index) {
		case 0:	return shopId;
		case 1:	return category;
		case 2:	return count;
		case 3:	return countBonus;
		case 4:	return packageId;
		case 5:	return packageGroupid;
		case 6:	return itemCategory;
		case 7:	return itemId;
		case 8:	return firstBonus;
		case 9:	return equiptable;
		case 10:	return equiptable2;
		case 11:	return cashPrice;
		case 12:	return cashPriceSale;
		case 13:	return gamecashPrice;
		case 14:	return friendPrice;
		case 15:	return coinPrice;
		case 16:	return goldPrice;
		case 17:	return itemCodePrice;
		case 18:	return itemPrice;
		case 19:	return tap;
		case 20:	return display;
		case 21:	return displayNum;
		case 22:	return sell;
		// float.ToString follows the current culture, so a caller that compares this value as text
		// may see 0.5 printed as 0,5.
		case 23:	return sale;
		case 24:	return frame;
		case 25:	return iconTag;
		case 26:	return sellCountry;
		case 27:	return purchaselimittype;
		case 28:	return purchasecountperlimit;
		case 29:	return purchaselimithide;
		case 30:	return name;
		case 31:	return desc;
		default: return null;
		}
	}


	/// <summary>
	/// Copies all 32 fields onto other, which must not be null. The two rows end up equal but
	/// independent, apart from shared immutable strings.
	/// </summary>
	public void CopyTo( ShopData other )
	{
		other.shopId = shopId;
		other.category = category;
		other.count = count;
		other.countBonus = countBonus;
		other.packageId = packageId;
		other.packageGroupid = packageGroupid;
		other.itemCategory = itemCategory;
		other.itemId = itemId;
		other.firstBonus = firstBonus;
		other.equiptable = equiptable;
		other.equiptable2 = equiptable2;
		other.cashPrice = cashPrice;
		other.cashPriceSale = cashPriceSale;
		other.gamecashPrice = gamecashPrice;
		other.friendPrice = friendPrice;
		other.coinPrice = coinPrice;
		other.goldPrice = goldPrice;
		other.itemCodePrice = itemCodePrice;
		other.itemPrice = itemPrice;
		other.tap = tap;
		other.display = display;
		other.displayNum = displayNum;
		other.sell = sell;
		other.sale = sale;
		other.frame = frame;
		other.iconTag = iconTag;
		other.sellCountry = sellCountry;
		other.purchaselimittype = purchaselimittype;
		other.purchasecountperlimit = purchasecountperlimit;
		other.purchaselimithide = purchaselimithide;
		other.name = name;
		other.desc = desc;
	}
}
