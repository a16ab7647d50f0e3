/*
 * Defines a three-column guild foundation requirement row and a lazily loaded singleton asset that
 * holds an array of such rows. The row reads a level, the requireDgId column (through
 * DataFunc.ConvertHexU32) and a gold amount from a CSV record by position. The manager loads its
 * table from the datatable bundle on the first access to instance. It answers lookups by
 * requireDgId, by position or by any field's string value, and saves its rows to ES2 as a JSON
 * string and loads them back.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class GuildFoundation
{
  [SerializeField]
  private byte _requireLordLv;
  public byte requireLordLv
  {
    get { return _requireLordLv; }
    set { _requireLordLv = value; }
  }

  [SerializeField]
  private int _requireDgId;
  public int requireDgId
  {
    get { return _requireDgId; }
    set { _requireDgId = value; }
  }

  [SerializeField]
  private int _requireGold;
  public int requireGold
  {
    get { return _requireGold; }
    set { _requireGold = value; }
  }

  /// <summary>
  /// The column positions are 0 to 2, shared by ReadData and GetValueAtIndex.
  /// </summary>
  public const byte iRequireLordLv = 0;
  public const byte iRequireDgId = 1;
  public const byte iRequireGold = 2;

  /// <summary>
  /// Leaves the fields untouched on a null reader or an empty record. requireLordLv must fit a byte
  /// (0–255).
  /// </summary>
  public void ReadData( CsvReader reader )
  {
    if ( reader == null || 
        reader.IsRecordEmpty() == true )
    {
      return;
    }

    requireLordLv = reader.GetField< byte >( iRequireLordLv );
    requireDgId = DataFunc.ConvertHexU32( reader.GetField( iRequireDgId ) );
    requireGold = reader.GetField< int >( iRequireGold );
  }

  public object GetValueAtIndex( int index )
  {
    switch ( index )
    {
    case iRequireLordLv:
      return requireLordLv;
    case iRequireDgId:
      return requireDgId;
    case iRequireGold:
      return requireGold;
    default:
      return null;
    }
  }

  public void CopyTo( GuildFoundation other )
  {
    other.requireLordLv = requireLordLv;
    other.requireDgId = requireDgId;
    other.requireGold = requireGold;
  }
}

public class GuildFoundationManager : ScriptableObject
{
  private static GuildFoundationManager _instance;
  [SerializeField]
  private GuildFoundation[] _data = new GuildFoundation[0];
  public GuildFoundation[] data
  {
    get { return _data; }
  }

  public static GuildFoundationManager instance
  {
    get { return LoadInstance(); }
  }

  /// <summary>
  /// The first access loads from the guildfoundation bundle. Later calls return the stored object
  /// until Unity reports it destroyed.
  /// </summary>
  private static GuildFoundationManager LoadInstance()
  {
    if ( _instance == null )
    {
      string path = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "guildfoundation" );
      _instance   = ResourceManager.LoadResourceFromAssetBundle< GuildFoundationManager >( path, "guildfoundation", false );
    }

    return _instance;
  }

	/// <summary>
	/// Matches id against requireDgId, the column that ReadData converts with
	/// DataFunc.ConvertHexU32, so the caller passes the converted number, not the CSV text. The
	/// first matching row wins, and no match returns null.
	/// </summary>
	public static GuildFoundation GetData( int	id )
  {
    foreach ( var data in instance.data )
    {
		if ( data.requireDgId	==	id )
      {
        return data;
      }
    }

    return null;
  }

  public static GuildFoundation GetDataAtIndex( int index )
  {
    if ( index >= 0 && 
         index < instance.data.Length )
    {
      return instance.data[ index ];
    }

    return null;
  }

  /// <summary>
  /// Compares by ToString text. For example, value 10 as an int matches a requireLordLv of 10
  /// stored as a byte, because both print as 10.
  /// </summary>
  public static GuildFoundation GetDataWithValue( int fieldNo, object value )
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
  /// Returns the position of the first row that matches the same string comparison, skipping null
  /// slots. It returns -1 when nothing matches.
  /// </summary>
  public static int GetIndexWithValue( int fieldNo, object value )
  {
    var l_data = instance.data;
    for ( int i = 0; i < l_data.Length; ++i )
    {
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

  public void SaveDataCache()
  {
    string jsonData = UtilFunc.JsonSerialize( _data );
    string fileName = GetCacheFileName();

    ES2.Save( jsonData, fileName );
  }

  /// <summary>
  /// Replaces the loaded rows only when the ES2 entry exists. Otherwise the rows from the bundle
  /// stay in place.
  /// </summary>
  public void LoadDataCache()
  {
    string fileName = GetCacheFileName();
    if ( !ES2.Exists( fileName ) )
    {
      return;
    }

    string jsonData = ES2.Load< string >( fileName );
    _data           = UtilFunc.JsonDeserialize< GuildFoundation[] >( jsonData );
  }

  public bool IsHaveDataCache()
  {
    string fileName = GetCacheFileName();
    return ES2.Exists( fileName );
  }

  private string GetCacheFileName()
  {
    string fileName = "GuildFoundationJapan";
    return fileName;
  }
}
