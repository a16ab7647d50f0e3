/*
 * Serializable payload of lord id, server hash code and shop table id, with a helper reading the
 * shop code back from a developer payload.
 */
using UnityEngine;

[System.Serializable]
public class RestorePayload
{
	private long _lordID;
	public long lordID{
		get{return _lordID;}
		set{_lordID = value;}
	}

	private int _serverHashCode;
	public int serverHashCode{
		get{return _serverHashCode;}
		set{_serverHashCode = value;}
	}

	private int _shopTableID;
	public int shopTableID{
		get{return _shopTableID;}
		set{_shopTableID = value;}
	}

    /// <summary>
    /// Deserializes the JSON and returns shopTableID in uppercase hex, so 255 gives "FF"; any
    /// exception returns the input unchanged.
    /// </summary>
    public static string GetShopCodeFromPayload(string developerPayload)
    {
        string developerCode = string.Empty;
        try
        {
            RestorePayload restPayload = UtilFunc.JsonDeserialize<RestorePayload>(developerPayload);
            developerCode = restPayload.shopTableID.ToString("X");
        }
        catch(System.Exception)
        { 
            developerCode = developerPayload;
            return developerCode;
        }      
        return developerCode;
    }
	    
}
