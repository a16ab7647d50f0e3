/*
 * Describes one package row: its id, two category numbers, twenty shop ids and an image name, all
 * read from one CSV record. ReadData, GetValueAtIndex and CopyTo use the same column order, which
 * the i* constants spell out. Adding or moving a column therefore means changing all three and the
 * constants together. The twenty shop ids are separate fields, not an array, so code that walks
 * them goes through GetValueAtIndex with columns 3 to 22.
 */
using UnityEngine;
using System;
using CsvHelper;
using NSFWraps;

[Serializable]
public class PackageData
{
	public const byte iPackageId = 0;
	public const byte iMainNum = 1;
	public const byte iSubNum = 2;
	/// <summary>
	/// Shop slot n sits at column n + 2; for example, shopId7 is column 9 and shopId20 is column
	/// 22.
	/// </summary>
	public const byte iShopId1 = 3;
	public const byte iShopId2 = 4;
	public const byte iShopId3 = 5;
	public const byte iShopId4 = 6;
	public const byte iShopId5 = 7;
	public const byte iShopId6 = 8;
	public const byte iShopId7 = 9;
	public const byte iShopId8 = 10;
	public const byte iShopId9 = 11;
	public const byte iShopId10 = 12;
	public const byte iShopId11 = 13;
	public const byte iShopId12 = 14;
	public const byte iShopId13 = 15;
	public const byte iShopId14 = 16;
	public const byte iShopId15 = 17;
	public const byte iShopId16 = 18;
	public const byte iShopId17 = 19;
	public const byte iShopId18 = 20;
	public const byte iShopId19 = 21;
	public const byte iShopId20 = 22;
	/// <summary>
	/// The image column follows the last shop slot, at 23.
	/// </summary>
	public const byte iPackageImage = 23;
	[SerializeField]
	private int	_packageId;	// @번들 아이디(HEX)
	[SerializeField]
	private int	_mainNum;	// @해당 번들의 패키지 대카테고리에서의 번호
	[SerializeField]
	private int	_subNum;	// @해당 번들의 패키지 소카테고리에서의 참조 번호
	[SerializeField]
	private int	_shopId1;	// @Shop.tbl 의 상품 아이디(1)
	[SerializeField]
	private int	_shopId2;	// @Shop.tbl 의 상품 아이디(2)
	[SerializeField]
	private int	_shopId3;	// @Shop.tbl 의 상품 아이디(3)
	[SerializeField]
	private int	_shopId4;	// @Shop.tbl 의 상품 아이디(4)
	[SerializeField]
	private int	_shopId5;	// @Shop.tbl 의 상품 아이디(5)
	[SerializeField]
	private int	_shopId6;	// @Shop.tbl 의 상품 아이디(6)
	[SerializeField]
	private int	_shopId7;	// @Shop.tbl 의 상품 아이디(7)
	[SerializeField]
	private int	_shopId8;	// @Shop.tbl 의 상품 아이디(8)
	[SerializeField]
	private int	_shopId9;	// @Shop.tbl 의 상품 아이디(9)
	[SerializeField]
	private int	_shopId10;	// @Shop.tbl 의 상품 아이디(10)
	[SerializeField]
	private int	_shopId11;	// @Shop.tbl 의 상품 아이디(11)
	[SerializeField]
	private int	_shopId12;	// @Shop.tbl 의 상품 아이디(12)
	[SerializeField]
	private int	_shopId13;	// @Shop.tbl 의 상품 아이디(13)
	[SerializeField]
	private int	_shopId14;	// @Shop.tbl 의 상품 아이디(14)
	[SerializeField]
	private int	_shopId15;	// @Shop.tbl 의 상품 아이디(15)
	[SerializeField]
	private int	_shopId16;	// @Shop.tbl 의 상품 아이디(16)
	[SerializeField]
	private int	_shopId17;	// @Shop.tbl 의 상품 아이디(17)
	[SerializeField]
	private int	_shopId18;	// @Shop.tbl 의 상품 아이디(18)
	[SerializeField]
	private int	_shopId19;	// @Shop.tbl 의 상품 아이디(19)
	[SerializeField]
	private int	_shopId20;	// @Shop.tbl 의 상품 아이디(20)
	[SerializeField]
	private string	_packageImage;	// @패키지 보여줄 이미지


	public int		packageId { get {return _packageId; } set { _packageId = value; } }
	public int		mainNum { get {return _mainNum; } set { _mainNum = value; } }
	public int		subNum { get {return _subNum; } set { _subNum = value; } }
	public int		shopId1 { get {return _shopId1; } set { _shopId1 = value; } }
	public int		shopId2 { get {return _shopId2; } set { _shopId2 = value; } }
	public int		shopId3 { get {return _shopId3; } set { _shopId3 = value; } }
	public int		shopId4 { get {return _shopId4; } set { _shopId4 = value; } }
	public int		shopId5 { get {return _shopId5; } set { _shopId5 = value; } }
	public int		shopId6 { get {return _shopId6; } set { _shopId6 = value; } }
	public int		shopId7 { get {return _shopId7; } set { _shopId7 = value; } }
	public int		shopId8 { get {return _shopId8; } set { _shopId8 = value; } }
	public int		shopId9 { get {return _shopId9; } set { _shopId9 = value; } }
	public int		shopId10 { get {return _shopId10; } set { _shopId10 = value; } }
	public int		shopId11 { get {return _shopId11; } set { _shopId11 = value; } }
	public int		shopId12 { get {return _shopId12; } set { _shopId12 = value; } }
	public int		shopId13 { get {return _shopId13; } set { _shopId13 = value; } }
	public int		shopId14 { get {return _shopId14; } set { _shopId14 = value; } }
	public int		shopId15 { get {return _shopId15; } set { _shopId15 = value; } }
	public int		shopId16 { get {return _shopId16; } set { _shopId16 = value; } }
	public int		shopId17 { get {return _shopId17; } set { _shopId17 = value; } }
	public int		shopId18 { get {return _shopId18; } set { _shopId18 = value; } }
	public int		shopId19 { get {return _shopId19; } set { _shopId19 = value; } }
	public int		shopId20 { get {return _shopId20; } set { _shopId20 = value; } }
	public string		packageImage { get {return _packageImage; } set { _packageImage = value; } }


	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record returns before any field is set.
		if(reader==null||reader.IsRecordEmpty())return;
		// The package id and every shop slot are converted from raw text by
		// DataFunc.ConvertHexU32, while mainNum and subNum are read as plain int.
		packageId	= DataFunc.ConvertHexU32(reader.GetField(0));
		mainNum	= reader.GetField<int>(1);
		subNum	= reader.GetField<int>(2);
		shopId1	= DataFunc.ConvertHexU32(reader.GetField(3));
		shopId2	= DataFunc.ConvertHexU32(reader.GetField(4));
		shopId3	= DataFunc.ConvertHexU32(reader.GetField(5));
		shopId4	= DataFunc.ConvertHexU32(reader.GetField(6));
		shopId5	= DataFunc.ConvertHexU32(reader.GetField(7));
		shopId6	= DataFunc.ConvertHexU32(reader.GetField(8));
		shopId7	= DataFunc.ConvertHexU32(reader.GetField(9));
		shopId8	= DataFunc.ConvertHexU32(reader.GetField(10));
		shopId9	= DataFunc.ConvertHexU32(reader.GetField(11));
		shopId10	= DataFunc.ConvertHexU32(reader.GetField(12));
		shopId11	= DataFunc.ConvertHexU32(reader.GetField(13));
		shopId12	= DataFunc.ConvertHexU32(reader.GetField(14));
		shopId13	= DataFunc.ConvertHexU32(reader.GetField(15));
		shopId14	= DataFunc.ConvertHexU32(reader.GetField(16));
		shopId15	= DataFunc.ConvertHexU32(reader.GetField(17));
		shopId16	= DataFunc.ConvertHexU32(reader.GetField(18));
		shopId17	= DataFunc.ConvertHexU32(reader.GetField(19));
		shopId18	= DataFunc.ConvertHexU32(reader.GetField(20));
		shopId19	= DataFunc.ConvertHexU32(reader.GetField(21));
		shopId20	= DataFunc.ConvertHexU32(reader.GetField(22));
		// The image name is the only column read as string.
		packageImage	= reader.GetField<string>(23);
	}

	/// <summary>
	/// Any number outside 0 to 23 returns null, so callers looping over the shop slots should stay
	/// within 3 to 22. Returned values are boxed, so == on two results compares references; compare
	/// them with Equals or by ToString instead.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:	return packageId;
			case 1:	return mainNum;
			case 2:	return subNum;
			case 3:	return shopId1;
			case 4:	return shopId2;
			case 5:	return shopId3;
			case 6:	return shopId4;
			case 7:	return shopId5;
			case 8:	return shopId6;
			case 9:	return shopId7;
			case 10:	return shopId8;
			case 11:	return shopId9;
			case 12:	return shopId10;
			case 13:	return shopId11;
			case 14:	return shopId12;
			case 15:	return shopId13;
			case 16:	return shopId14;
			case 17:	return shopId15;
			case 18:	return shopId16;
			case 19:	return shopId17;
			case 20:	return shopId18;
			case 21:	return shopId19;
			case 22:	return shopId20;
			case 23:	return packageImage;
		}
		return null;
	}

	/// <summary>
	/// Copies all 24 fields into other, which must not be null.
	/// </summary>
	public void CopyTo(PackageData other)
	{
		other.packageId	= packageId;
		other.mainNum	= mainNum;
		other.subNum	= subNum;
		other.shopId1	= shopId1;
		other.shopId2	= shopId2;
		other.shopId3	= shopId3;
		other.shopId4	= shopId4;
		other.shopId5	= shopId5;
		other.shopId6	= shopId6;
		other.shopId7	= shopId7;
		other.shopId8	= shopId8;
		other.shopId9	= shopId9;
		other.shopId10	= shopId10;
		other.shopId11	= shopId11;
		other.shopId12	= shopId12;
		other.shopId13	= shopId13;
		other.shopId14	= shopId14;
		other.shopId15	= shopId15;
		other.shopId16	= shopId16;
		other.shopId17	= shopId17;
		other.shopId18	= shopId18;
		other.shopId19	= shopId19;
		other.shopId20	= shopId20;
		other.packageImage	= packageImage;
	}
}
