/*
 * Defines a two-column row of guild mark custom costs and a lazily loaded singleton asset that
 * holds an array of those rows. Each row reads customCostFirst and customCost as ints from CSV
 * positions 0 and 1, and GetValueAtIndex answers to the same positions. The manager loads its
 * asset from the datatable bundle the first time instance is read, and offers lookup by position
 * or by a field's string value. It can also save its rows to an ES2 cache as JSON and replace them
 * from that cache.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class GuildMarkCustom
{
  [SerializeField]
  private int _customCostFirst;
  public int customCostFirst
  {
    get { return _customCostFirst; }
    set { _customCostFirst = value; }
  }

  [SerializeField]
  private int _customCost;
  public int customCost
  {
    get { return _customCost; }
    set { _customCost = value; }
  }

  /// <summary>
  /// Column positions 0 and 1, shared by ReadData and GetValueAtIndex.
  /// </summary>
  public const byte iCustomCostFirst = 0;
  public const byte iCustomCost = 1;

  /// <summary>
  /// Returns without changing anything on a null reader or an empty record. Otherwise both columns
  /// are parsed as int.
  /// </summary>
  public void ReadData( CsvReader reader )
  {
    if ( reader == null || 
        reader.IsRecordEmpty() == true )
    {
      return;
    }

    customCostFirst = reader.GetField< int >( iCustomCostFirst );
    customCost = reader.GetField< int >( iCustomCost );
  }

  public object GetValueAtIndex( int index )
  {
    switch ( index )
    {
    case iCustomCostFirst:
      return customCostFirst;
    case iCustomCost:
      return customCost;
    default:
      return null;
    }
  }

  public void CopyTo( GuildMarkCustom other )
  {
    other.customCostFirst = customCostFirst;
    other.customCost = customCost;
  }
}

public class GuildMarkCustomManager : ScriptableObject
{
  private static GuildMarkCustomManager _instance;
  [SerializeField]
  private GuildMarkCustom[] _data = new GuildMarkCustom[0];
  public GuildMarkCustom[] data
  {
    get { return _data; }
  }

  public static GuildMarkCustomManager instance
  {
    get { return LoadInstance(); }
  }

  /// <summary>
  /// Loads from the guildmarkcustom bundle only while the stored reference is null, or destroyed by
  /// Unity's null check.
  /// </summary>
  private static GuildMarkCustomManager LoadInstance()
  {
    if ( _instance == null )
    {
      string path = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "guildmarkcustom" );
      _instance   = ResourceManager.LoadResourceFromAssetBundle< GuildMarkCustomManager >( path, "guildmarkcustom", false );
    }

    return _instance;
  }

  /// <summary>
  /// Indexes 0 up to length minus one return a row. Anything else returns null instead of throwing.
  /// </summary>
  public static GuildMarkCustom GetDataAtIndex( int index )
  {
    if ( index >= 0 && 
         index < instance.data.Length )
    {
      return instance.data[ index ];
    }

    return null;
  }

  /// <summary>
  /// Scans the rows in order and returns the first whose field prints the same as value. For
  /// example, fieldNo 1 with value 500 matches a row whose customCost is 500. No match returns
  /// null.
  /// </summary>
  public static GuildMarkCustom GetDataWithValue( int fieldNo, object value )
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
  /// Index form of the same search. It skips null slots and returns -1 when nothing matches.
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
  /// Does nothing when no cache exists. Otherwise the array is replaced with the deserialized one,
  /// so the stored JSON must have been written by SaveDataCache with the same row layout.
  /// </summary>
  public void LoadDataCache()
  {
    string fileName = GetCacheFileName();
    if ( !ES2.Exists( fileName ) )
    {
      return;
    }

    string jsonData = ES2.Load< string >( fileName );
    _data           = UtilFunc.JsonDeserialize< GuildMarkCustom[] >( jsonData );
  }

  public bool IsHaveDataCache()
  {
    string fileName = GetCacheFileName();
    return ES2.Exists( fileName );
  }

  private string GetCacheFileName()
  {
    string fileName = "GuildMarkCustomJapan";
    return fileName;
  }
}
