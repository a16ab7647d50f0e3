/*
 * Holds one row of a 19-column data table as a Unity-serializable object. ReadData fills every
 * field from the current CsvHelper record by column position. GetValueAtIndex hands the same
 * fields back by that position as boxed objects, so generic code can read a column without knowing
 * its type. CopyTo overwrites another row with this one's values. The column numbers, the
 * i-prefixed constants and the switch cases all follow one order.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class PackagePopUpTable
{
	/// <summary>
	/// These are the column positions of each field, and they match ReadData's GetField calls and
	/// GetValueAtIndex's cases: iPopupId is 0 and iEventButtonTitle is 18. Both methods use literal
	/// numbers rather than these constants, so moving a column means changing all three places
	/// together.
	/// </summary>
	public const byte iPopupId = 0;
	public const byte iPackagegroupId = 1;
	public const byte iPackageOrder = 2;
	public const byte iPopupType = 3;
	public const byte iPurchaselimitCheck = 4;
	public const byte iPackagegroupPurchaselimit = 5;
	public const byte iPackageproductPurchaselimit = 6;
	public const byte iEventButton = 7;
	public const byte iEventButtonIcon = 8;
	public const byte iBanner = 9;
	public const byte iPackagegroupColor = 10;
	public const byte iPackagegroupImage = 11;
	public const byte iNameon = 12;
	public const byte iDescon = 13;
	public const byte iPopupTite = 14;
	public const byte iPopupDes01 = 15;
	public const byte iPopupDes02 = 16;
	public const byte iPopupDes03 = 17;
	public const byte iEventButtonTitle = 18;
	
	#pragma warning disable 0219 // variable assigned but not used.
	
	/// <summary>
	/// Each value lives in a private SerializeField so Unity stores it in the asset, while the
	/// public property beside it gives plain read and write access with no checks.
	/// </summary>
	[SerializeField] int _popupId;
	public int popupId { get { return _popupId; } set { _popupId = value; } }
	
	[SerializeField] int _packagegroupId;
	public int packagegroupId { get { return _packagegroupId; } set { _packagegroupId = value; } }
	
	/// <summary>
	/// Byte columns hold only 0 to 255, so a wider range needs the field, the property and the
	/// GetField type changed together.
	/// </summary>
	[SerializeField] byte _packageOrder;
	public byte packageOrder { get { return _packageOrder; } set { _packageOrder = value; } }
	
	[SerializeField] byte _popupType;
	public byte popupType { get { return _popupType; } set { _popupType = value; } }
	
	[SerializeField] byte _purchaselimitCheck;
	public byte purchaselimitCheck { get { return _purchaselimitCheck; } set { _purchaselimitCheck = value; } }
	
	[SerializeField] byte _packagegroupPurchaselimit;
	public byte packagegroupPurchaselimit { get { return _packagegroupPurchaselimit; } set { _packagegroupPurchaselimit = value; } }
	
	[SerializeField] byte _packageproductPurchaselimit;
	public byte packageproductPurchaselimit { get { return _packageproductPurchaselimit; } set { _packageproductPurchaselimit = value; } }
	
	[SerializeField] byte _eventButton;
	public byte eventButton { get { return _eventButton; } set { _eventButton = value; } }
	
	/// <summary>
	/// String columns keep the record's text as read, and nothing here parses it further.
	/// </summary>
	[SerializeField] string _eventButtonIcon;
	public string eventButtonIcon { get { return _eventButtonIcon; } set { _eventButtonIcon = value; } }
	
	[SerializeField] string _banner;
	public string banner { get { return _banner; } set { _banner = value; } }
	
	[SerializeField] string _packagegroupColor;
	public string packagegroupColor { get { return _packagegroupColor; } set { _packagegroupColor = value; } }
	
	[SerializeField] string _packagegroupImage;
	public string packagegroupImage { get { return _packagegroupImage; } set { _packagegroupImage = value; } }
	
	[SerializeField] byte _nameon;
	public byte nameon { get { return _nameon; } set { _nameon = value; } }
	
	[SerializeField] byte _descon;
	public byte descon { get { return _descon; } set { _descon = value; } }
	
	[SerializeField] string _popupTite;
	public string popupTite { get { return _popupTite; } set { _popupTite = value; } }
	
	[SerializeField] string _popupDes01;
	public string popupDes01 { get { return _popupDes01; } set { _popupDes01 = value; } }
	
	[SerializeField] string _popupDes02;
	public string popupDes02 { get { return _popupDes02; } set { _popupDes02 = value; } }
	
	[SerializeField] string _popupDes03;
	public string popupDes03 { get { return _popupDes03; } set { _popupDes03 = value; } }
	
	[SerializeField] string _eventButtonTitle;
	public string eventButtonTitle { get { return _eventButtonTitle; } set { _eventButtonTitle = value; } }
	
	
	/// <summary>
	/// Reads the record the CsvReader is currently on; this method never calls Read, so the caller
	/// must position the reader first.
	/// </summary>
	public void ReadData (CsvReader reader)
	{
		// A null reader or an empty record leaves every field at its previous value, so a newly
		// constructed row keeps 0 for numbers and null for strings.
		if (reader == null || reader.IsRecordEmpty())
			return;
		
		// Fields are read in column order 0 to 18, and GetField<T> converts the column text to the
		// property's type; for example, the text 7 in column 2 becomes packageOrder 7.
		this.popupId = reader.GetField<int>(0);
		this.packagegroupId = reader.GetField<int>(1);
		this.packageOrder = reader.GetField<byte>(2);
		this.popupType = reader.GetField<byte>(3);
		this.purchaselimitCheck = reader.GetField<byte>(4);
		this.packagegroupPurchaselimit = reader.GetField<byte>(5);
		this.packageproductPurchaselimit = reader.GetField<byte>(6);
		this.eventButton = reader.GetField<byte>(7);
		this.eventButtonIcon = reader.GetField<string>(8);
		this.banner = reader.GetField<string>(9);
		this.packagegroupColor = reader.GetField<string>(10);
		this.packagegroupImage = reader.GetField<string>(11);
		this.nameon = reader.GetField<byte>(12);
		this.descon = reader.GetField<byte>(13);
		this.popupTite = reader.GetField<string>(14);
		this.popupDes01 = reader.GetField<string>(15);
		this.popupDes02 = reader.GetField<string>(16);
		this.popupDes03 = reader.GetField<string>(17);
		this.eventButtonTitle = reader.GetField<string>(18);
	}
	
	/// <summary>
	/// Returns the field at a column position, boxed with its own runtime type; for example, index
	/// 9 yields the banner string and index 2 a boxed byte.
	/// </summary>
	public object GetValueAtIndex (int index)
	{
		switch (index) {
		// Any position outside 0 to 18, including a negative one, yields null instead of throwing.
		default: return null;
		case 0:	return popupId;
		case 1:	return packagegroupId;
		case 2:	return packageOrder;
		case 3:	return popupType;
		case 4:	return purchaselimitCheck;
		case 5:	return packagegroupPurchaselimit;
		case 6:	return packageproductPurchaselimit;
		case 7:	return eventButton;
		case 8:	return eventButtonIcon;
		case 9:	return banner;
		case 10:	return packagegroupColor;
		case 11:	return packagegroupImage;
		case 12:	return nameon;
		case 13:	return descon;
		case 14:	return popupTite;
		case 15:	return popupDes01;
		case 16:	return popupDes02;
		case 17:	return popupDes03;
		case 18:	return eventButtonTitle;
		}
	}
	
	/// <summary>
	/// Assigns all 19 fields of this row onto other and replaces whatever other held; other must
	/// not be null.
	/// </summary>
	public void CopyTo (PackagePopUpTable other)
	{
		other.popupId = this.popupId;
		other.packagegroupId = this.packagegroupId;
		other.packageOrder = this.packageOrder;
		other.popupType = this.popupType;
		other.purchaselimitCheck = this.purchaselimitCheck;
		other.packagegroupPurchaselimit = this.packagegroupPurchaselimit;
		other.packageproductPurchaselimit = this.packageproductPurchaselimit;
		other.eventButton = this.eventButton;
		other.eventButtonIcon = this.eventButtonIcon;
		other.banner = this.banner;
		other.packagegroupColor = this.packagegroupColor;
		other.packagegroupImage = this.packagegroupImage;
		other.nameon = this.nameon;
		other.descon = this.descon;
		other.popupTite = this.popupTite;
		other.popupDes01 = this.popupDes01;
		other.popupDes02 = this.popupDes02;
		other.popupDes03 = this.popupDes03;
		other.eventButtonTitle = this.eventButtonTitle;
	}
}
