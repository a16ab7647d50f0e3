/*
 * Defines three row types, GuideDetail, Guide and GuideTitle, plus GuideManager, which loads the
 * Guide rows. Each row class reads its fields from a CSV record by fixed column position, returns
 * the same fields by that position through GetValueAtIndex, and copies them with CopyTo.
 * GuideManager is a lazily loaded singleton asset whose static lookups scan its Guide array and
 * compare field values as strings. Its cache methods save that array as a JSON string with ES2 and
 * load it back.
 */
using System;
using UnityEngine;
using CsvHelper;

/// <summary>
/// Row type with thirteen columns: a byte title id, an int strapline, a byte order, then two blocks
/// of content and character atlas and image strings, each block followed by an int text field.
/// </summary>
[Serializable]
public class GuideDetail
{
  [SerializeField]
  private byte _titleId;
  public byte titleId
  {
    get { return _titleId; }
    set { _titleId = value; }
  }

  [SerializeField]
  private int _strapline;
  public int strapline
  {
    get { return _strapline; }
    set { _strapline = value; }
  }

  [SerializeField]
  private byte _straplineOrder;
  public byte straplineOrder
  {
    get { return _straplineOrder; }
    set { _straplineOrder = value; }
  }

  [SerializeField]
  private string _content1Atlas;
  public string content1Atlas
  {
    get { return _content1Atlas; }
    set { _content1Atlas = value; }
  }

  [SerializeField]
  private string _content1Img;
  public string content1Img
  {
    get { return _content1Img; }
    set { _content1Img = value; }
  }

  [SerializeField]
  private string _character1Atlas;
  public string character1Atlas
  {
    get { return _character1Atlas; }
    set { _character1Atlas = value; }
  }

  [SerializeField]
  private string _character1Img;
  public string character1Img
  {
    get { return _character1Img; }
    set { _character1Img = value; }
  }

  [SerializeField]
  private int _content1Text;
  public int content1Text
  {
    get { return _content1Text; }
    set { _content1Text = value; }
  }

  [SerializeField]
  private string _content2Atlas;
  public string content2Atlas
  {
    get { return _content2Atlas; }
    set { _content2Atlas = value; }
  }

  [SerializeField]
  private string _content2Img;
  public string content2Img
  {
    get { return _content2Img; }
    set { _content2Img = value; }
  }

  [SerializeField]
  private string _character2Atlas;
  public string character2Atlas
  {
    get { return _character2Atlas; }
    set { _character2Atlas = value; }
  }

  [SerializeField]
  private string _character2Img;
  public string character2Img
  {
    get { return _character2Img; }
    set { _character2Img = value; }
  }

  [SerializeField]
  private int _content2Text;
  public int content2Text
  {
    get { return _content2Text; }
    set { _content2Text = value; }
  }

  /// <summary>
  /// The column positions run 0 to 12. Here strapline comes before straplineOrder, the reverse of
  /// Guide's order, so the two classes cannot share column constants.
  /// </summary>
  public const byte iTitleId = 0;
  public const byte iStrapline = 1;
  public const byte iStraplineOrder = 2;
  public const byte iContent1Atlas = 3;
  public const byte iContent1Img = 4;
  public const byte iCharacter1Atlas = 5;
  public const byte iCharacter1Img = 6;
  public const byte iContent1Text = 7;
  public const byte iContent2Atlas = 8;
  public const byte iContent2Img = 9;
  public const byte iCharacter2Atlas = 10;
  public const byte iCharacter2Img = 11;
  public const byte iContent2Text = 12;

  /// <summary>
  /// A null reader or an empty record returns early and leaves every field as it was. String
  /// columns are taken as text with no conversion, while the byte columns must hold values from 0
  /// to 255 to convert.
  /// </summary>
  public void ReadData( CsvReader reader )
  {
    if ( reader == null || 
        reader.IsRecordEmpty() == true )
    {
      return;
    }

    titleId = reader.GetField< byte >( iTitleId );
    strapline = reader.GetField< int >( iStrapline );
    straplineOrder = reader.GetField< byte >( iStraplineOrder );
    content1Atlas = reader.GetField< string >( iContent1Atlas );
    content1Img = reader.GetField< string >( iContent1Img );
    character1Atlas = reader.GetField< string >( iCharacter1Atlas );
    character1Img = reader.GetField< string >( iCharacter1Img );
    content1Text = reader.GetField< int >( iContent1Text );
    content2Atlas = reader.GetField< string >( iContent2Atlas );
    content2Img = reader.GetField< string >( iContent2Img );
    character2Atlas = reader.GetField< string >( iCharacter2Atlas );
    character2Img = reader.GetField< string >( iCharacter2Img );
    content2Text = reader.GetField< int >( iContent2Text );
  }

  /// <summary>
  /// Boxes the field as its declared type. An index outside 0–12 returns null, the same result an
  /// unset string field gives, so a caller cannot tell the two apart.
  /// </summary>
  public object GetValueAtIndex( int index )
  {
    switch ( index )
    {
    case iTitleId:
      return titleId;
    case iStrapline:
      return strapline;
    case iStraplineOrder:
      return straplineOrder;
    case iContent1Atlas:
      return content1Atlas;
    case iContent1Img:
      return content1Img;
    case iCharacter1Atlas:
      return character1Atlas;
    case iCharacter1Img:
      return character1Img;
    case iContent1Text:
      return content1Text;
    case iContent2Atlas:
      return content2Atlas;
    case iContent2Img:
      return content2Img;
    case iCharacter2Atlas:
      return character2Atlas;
    case iCharacter2Img:
      return character2Img;
    case iContent2Text:
      return content2Text;
    default:
      return null;
    }
  }

  /// <summary>
  /// Copies each field into other, which must not be null. Strings are immutable, so sharing their
  /// references does not let one row change the other.
  /// </summary>
  public void CopyTo( GuideDetail other )
  {
    other.titleId = titleId;
    other.strapline = strapline;
    other.straplineOrder = straplineOrder;
    other.content1Atlas = content1Atlas;
    other.content1Img = content1Img;
    other.character1Atlas = character1Atlas;
    other.character1Img = character1Img;
    other.content1Text = content1Text;
    other.content2Atlas = content2Atlas;
    other.content2Img = content2Img;
    other.character2Atlas = character2Atlas;
    other.character2Img = character2Img;
    other.content2Text = content2Text;
  }
}

/// <summary>
/// Row type with eleven columns: order bytes, a title icon string, int title and strapline fields,
/// and three content pairs, each a string and an int text field.
/// </summary>
[Serializable]
public class Guide
{
  [SerializeField]
  private byte _titleOrder;
  public byte titleOrder
  {
    get { return _titleOrder; }
    set { _titleOrder = value; }
  }

  [SerializeField]
  private string _titleIcon;
  public string titleIcon
  {
    get { return _titleIcon; }
    set { _titleIcon = value; }
  }

  [SerializeField]
  private int _title;
  public int title
  {
    get { return _title; }
    set { _title = value; }
  }

  [SerializeField]
  private byte _straplineOrder;
  public byte straplineOrder
  {
    get { return _straplineOrder; }
    set { _straplineOrder = value; }
  }

  [SerializeField]
  private int _strapline;
  public int strapline
  {
    get { return _strapline; }
    set { _strapline = value; }
  }

  [SerializeField]
  private string _content1Ing;
  public string content1Ing
  {
    get { return _content1Ing; }
    set { _content1Ing = value; }
  }

  [SerializeField]
  private int _content1Text;
  public int content1Text
  {
    get { return _content1Text; }
    set { _content1Text = value; }
  }

  [SerializeField]
  private string _content2Ing;
  public string content2Ing
  {
    get { return _content2Ing; }
    set { _content2Ing = value; }
  }

  [SerializeField]
  private int _content2Text;
  public int content2Text
  {
    get { return _content2Text; }
    set { _content2Text = value; }
  }

  [SerializeField]
  private string _content3Ing;
  public string content3Ing
  {
    get { return _content3Ing; }
    set { _content3Ing = value; }
  }

  [SerializeField]
  private int _content3Text;
  public int content3Text
  {
    get { return _content3Text; }
    set { _content3Text = value; }
  }

  /// <summary>
  /// The column positions run 0 to 10. Here straplineOrder (3) comes before strapline (4), whereas
  /// GuideDetail puts strapline at 1 and straplineOrder at 2.
  /// </summary>
  public const byte iTitleOrder = 0;
  public const byte iTitleIcon = 1;
  public const byte iTitle = 2;
  public const byte iStraplineOrder = 3;
  public const byte iStrapline = 4;
  public const byte iContent1Ing = 5;
  public const byte iContent1Text = 6;
  public const byte iContent2Ing = 7;
  public const byte iContent2Text = 8;
  public const byte iContent3Ing = 9;
  public const byte iContent3Text = 10;

  /// <summary>
  /// Reads the eleven columns by position. A null reader or an empty record returns before any
  /// field is touched.
  /// </summary>
  public void ReadData( CsvReader reader )
  {
    if ( reader == null || 
        reader.IsRecordEmpty() == true )
    {
      return;
    }

    titleOrder = reader.GetField< byte >( iTitleOrder );
    titleIcon = reader.GetField< string >( iTitleIcon );
    title = reader.GetField< int >( iTitle );
    straplineOrder = reader.GetField< byte >( iStraplineOrder );
    strapline = reader.GetField< int >( iStrapline );
    content1Ing = reader.GetField< string >( iContent1Ing );
    content1Text = reader.GetField< int >( iContent1Text );
    content2Ing = reader.GetField< string >( iContent2Ing );
    content2Text = reader.GetField< int >( iContent2Text );
    content3Ing = reader.GetField< string >( iContent3Ing );
    content3Text = reader.GetField< int >( iContent3Text );
  }

  /// <summary>
  /// GuideManager's lookups call this with a field number. For example, field 2 returns title boxed
  /// as int, and any number outside 0–10 returns null.
  /// </summary>
  public object GetValueAtIndex( int index )
  {
    switch ( index )
    {
    case iTitleOrder:
      return titleOrder;
    case iTitleIcon:
      return titleIcon;
    case iTitle:
      return title;
    case iStraplineOrder:
      return straplineOrder;
    case iStrapline:
      return strapline;
    case iContent1Ing:
      return content1Ing;
    case iContent1Text:
      return content1Text;
    case iContent2Ing:
      return content2Ing;
    case iContent2Text:
      return content2Text;
    case iContent3Ing:
      return content3Ing;
    case iContent3Text:
      return content3Text;
    default:
      return null;
    }
  }

  /// <summary>
  /// Shallow copy of all eleven fields into other, which must not be null.
  /// </summary>
  public void CopyTo( Guide other )
  {
    other.titleOrder = titleOrder;
    other.titleIcon = titleIcon;
    other.title = title;
    other.straplineOrder = straplineOrder;
    other.strapline = strapline;
    other.content1Ing = content1Ing;
    other.content1Text = content1Text;
    other.content2Ing = content2Ing;
    other.content2Text = content2Text;
    other.content3Ing = content3Ing;
    other.content3Text = content3Text;
  }
}

/// <summary>
/// Singleton asset that holds the Guide table. It offers lookup by position or by field value, but
/// has no GetData by id.
/// </summary>
public class GuideManager : ScriptableObject
{
  /// <summary>
  /// Static reference to the loaded asset. It stays null until instance is first read.
  /// </summary>
  private static GuideManager _instance;
  [SerializeField]
  private Guide[] _data = new Guide[0];
  public Guide[] data
  {
    get { return _data; }
  }

  public static GuideManager instance
  {
    get { return LoadInstance(); }
  }

  private static GuideManager LoadInstance()
  {
    // Unity's overloaded null check also treats a destroyed asset as null, so the bundle is loaded
    // again instead of a dead object being returned.
    if ( _instance == null )
    {
      string path = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "guide" );
      _instance   = ResourceManager.LoadResourceFromAssetBundle< GuideManager >( path, "guide", false );
    }

    return _instance;
  }

  /// <summary>
  /// Checks bounds before indexing. An index below 0, or at or past the array length, returns null
  /// instead of throwing.
  /// </summary>
  public static Guide GetDataAtIndex( int index )
  {
    if ( index >= 0 && 
         index < instance.data.Length )
    {
      return instance.data[ index ];
    }

    return null;
  }

  /// <summary>
  /// Scans for the first match. Values are compared by their ToString text, so a boxed byte 3 from
  /// titleOrder matches an int 3 or the string "3". No match returns null.
  /// </summary>
  public static Guide GetDataWithValue( int fieldNo, object value )
  {
    foreach ( var data in instance.data )
    {
      var dataValue = data.GetValueAtIndex( fieldNo );
      if ( dataValue.ToString() == value.ToString() )
      {
        return data;
      }
    }

    return null;
  }

  /// <summary>
  /// Uses the same string comparison as GetDataWithValue but returns the position, or -1 when
  /// nothing matches. For example, rows whose titleOrder is 1, 2, 2 give 1 for value 2, the first
  /// of the duplicates.
  /// </summary>
  public static int GetIndexWithValue( int fieldNo, object value )
  {
    var l_data = instance.data;
    for ( int i = 0; i < l_data.Length; ++i )
    {
      // Null slots in the array are skipped here, so they never reach GetValueAtIndex.
      if ( l_data[ i ] == null )
      {
        continue;
      }

      var dataValue = l_data[ i ].GetValueAtIndex( fieldNo );
      if ( dataValue.ToString() == value.ToString() )
      {
        return i;
      }
    }

    return -1;
  }

  /// <summary>
  /// Serializes the current rows to JSON, including any rows that LoadDataCache put in place, and
  /// stores the string with ES2 under the fixed cache name.
  /// </summary>
  public void SaveDataCache()
  {
    string jsonData = UtilFunc.JsonSerialize( _data );
    string fileName = GetCacheFileName();

    ES2.Save( jsonData, fileName );
  }

  /// <summary>
  /// When no cache exists, the loaded rows stay as they are. Otherwise _data on this object is
  /// replaced with the deserialized array. The static lookups read through instance, so they see
  /// the cached rows only when this was called on that same object.
  /// </summary>
  public void LoadDataCache()
  {
    string fileName = GetCacheFileName();
    if ( !ES2.Exists( fileName ) )
    {
      return;
    }

    string jsonData = ES2.Load< string >( fileName );
    _data           = UtilFunc.JsonDeserialize< Guide[] >( jsonData );
  }

  /// <summary>
  /// Checks only that the ES2 entry exists, without reading or validating its contents.
  /// </summary>
  public bool IsHaveDataCache()
  {
    string fileName = GetCacheFileName();
    return ES2.Exists( fileName );
  }

  /// <summary>
  /// Constant ES2 key shared by save, load and the existence check. Renaming it leaves previously
  /// saved caches unreachable.
  /// </summary>
  private string GetCacheFileName()
  {
    string fileName = "GuideJapan";
    return fileName;
  }
}

/// <summary>
/// Row type with three columns: a byte title id, an int titlestring field and an icon string.
/// </summary>
[Serializable]
public class GuideTitle
{
  [SerializeField]
  private byte _titleId;
  public byte titleId
  {
    get { return _titleId; }
    set { _titleId = value; }
  }

  [SerializeField]
  private int _titlestring;
  public int titlestring
  {
    get { return _titlestring; }
    set { _titlestring = value; }
  }

  [SerializeField]
  private string _titleIcon;
  public string titleIcon
  {
    get { return _titleIcon; }
    set { _titleIcon = value; }
  }

  public const byte iTitleId = 0;
  public const byte iTitlestring = 1;
  public const byte iTitleIcon = 2;

  /// <summary>
  /// Returns early on a null reader or an empty record. Otherwise it reads the byte, int and string
  /// columns at positions 0, 1 and 2.
  /// </summary>
  public void ReadData( CsvReader reader )
  {
    if ( reader == null || 
        reader.IsRecordEmpty() == true )
    {
      return;
    }

    titleId = reader.GetField< byte >( iTitleId );
    titlestring = reader.GetField< int >( iTitlestring );
    titleIcon = reader.GetField< string >( iTitleIcon );
  }

  /// <summary>
  /// Position 0 returns a boxed byte, 1 a boxed int and 2 a string. Any other index returns null.
  /// </summary>
  public object GetValueAtIndex( int index )
  {
    switch ( index )
    {
    case iTitleId:
      return titleId;
    case iTitlestring:
      return titlestring;
    case iTitleIcon:
      return titleIcon;
    default:
      return null;
    }
  }

  public void CopyTo( GuideTitle other )
  {
    other.titleId = titleId;
    other.titlestring = titlestring;
    other.titleIcon = titleIcon;
  }
}
