/*
 * Holds the gene reward table as a lazily loaded singleton asset and answers lookups over its
 * rows. The first read of instance loads the asset from the datatable bundle, and every static
 * lookup goes through instance, so any lookup can trigger that load. The rows can also be written
 * to an ES2 cache as a JSON string. LoadDataCache replaces the loaded rows with the cached ones
 * when a cache exists.
 */
using UnityEngine;
using CsvHelper;

public class GeneRewardManager : ScriptableObject
{
  private static GeneRewardManager _instance;
  [SerializeField]
  private GeneReward[] _data = new GeneReward[0];
  public GeneReward[] data
  {
    get { return _data; }
  }

  public static GeneRewardManager instance
  {
    get { return LoadInstance(); }
  }

  private static GeneRewardManager LoadInstance()
  {
    // Unity's overloaded null check also treats a destroyed asset as null, so a destroyed instance
    // is loaded again on the next access.
    if ( _instance == null )
    {
      string path = ResourceManager.GetAssetBundlePath( "/Resources/datatable", "genereward" );
      _instance   = ResourceManager.LoadResourceFromAssetBundle< GeneRewardManager >( path, "genereward", false );
    }

    return _instance;
  }

	/// <summary>
	/// Scans the rows in order and returns the first one whose geneId equals id, so later
	/// duplicates are never reached. No match returns null.
	/// </summary>
	public static GeneReward GetData( int	id )
  {
    foreach ( var data in instance.data )
    {
		if ( data.geneId	==	id )
      {
        return data;
      }
    }

    return null;
  }

  public static GeneReward GetDataAtIndex( int index )
  {
    if ( index >= 0 && 
         index < instance.data.Length )
    {
      return instance.data[ index ];
    }

    return null;
  }

  public static GeneReward GetDataWithValue( int fieldNo, object value )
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

  public void LoadDataCache()
  {
    string fileName = GetCacheFileName();
    if ( !ES2.Exists( fileName ) )
    {
      return;
    }

    string jsonData = ES2.Load< string >( fileName );
    _data           = UtilFunc.JsonDeserialize< GeneReward[] >( jsonData );
  }

  public bool IsHaveDataCache()
  {
    string fileName = GetCacheFileName();
    return ES2.Exists( fileName );
  }

  private string GetCacheFileName()
  {
    string fileName = "GeneRewardJapan";
    return fileName;
  }
}
