/*
 * Loads asset bundles from files on disk and keeps each loaded bundle, so a later request for the
 * same path returns the same object instead of reading the file again. The singleton is created on
 * first use on its own GameObject, which is kept across scene loads. LoadAssetBundle reads the
 * bytes, decrypting most files under the datatable folder, then builds the bundle from memory and
 * registers it. UnloadAssetBundles releases every cached bundle and empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class AssetBundleManager : MonoBehaviour 
{
    /// <summary>
    /// Parallel to bundleNames: the bundle at index i was loaded from the path at index i.
    /// RegisterAssetBundle adds to both lists together so they stay aligned.
    /// </summary>
    private List<AssetBundle> bundles = new List<AssetBundle>();
    private List<string> bundleNames = new List<string>();
    public bool useCaching { get; set; }

    private static AssetBundleManager _instance = null;
    public static AssetBundleManager instance
    {
        get
        {
            // The first access creates the GameObject and places it under GameApp's transform when
            // a GameApp instance exists.
            if (_instance == null) 
            {
                GameObject temp = new GameObject();
                temp.name = "AssetBundleManager";
                if (GameApp.instance != null) {
                    temp.transform.parent = GameApp.instance.transform;
                }
                else {
                    temp.transform.parent = null;
                }                
                
                _instance = temp.AddComponent<AssetBundleManager>();
                DontDestroyOnLoad(temp);
            }

            return _instance;
        }
    }
    
    private AssetBundle FindAssetBundle(string assetBundlePath)
    {
	    for(int i=0; i<bundleNames.Count; ++i) {
			// Paths match case-insensitively with ordinal rules, so "Data/A" and "data/a" hit the
			// same cache entry.
			if (string.Compare(assetBundlePath, bundleNames[i], System.StringComparison.OrdinalIgnoreCase) == 0) {
			    return bundles[i];
			}
		}		
		return null;
    }

    private void RegisterAssetBundle(string assetBundlePath, AssetBundle bundle)
    {
		if ((string.IsNullOrEmpty(assetBundlePath) || bundle == null)) return;
        bundleNames.Add(assetBundlePath);
        bundles.Add(bundle);        
	}
	   
    public AssetBundle LoadAssetBundle(string assetBundlePath, bool useAssetBundleCache)
    {
        AssetBundle assetBundle = FindAssetBundle(assetBundlePath);	
        if (assetBundle != null) return assetBundle;

        // When the given path is absent, the form returned by UtilFunc.ToLowerUnderResources is
        // tried instead. Registration below uses whichever path was actually read.
        if (!UtilFunc.DoesFileExist(assetBundlePath, false)) {
            assetBundlePath = UtilFunc.ToLowerUnderResources(assetBundlePath);
            if (!UtilFunc.DoesFileExist(assetBundlePath, false)) return null;
        }
        byte[] bytes = null;
        // Files under /resources/datatable/ are decrypted with the SecureDataManager key and IV.
        // Files whose name contains "string" are the exception and are read as plain bytes.
        if (assetBundlePath.ToLower().Contains("/resources/datatable/") && !System.IO.Path.GetFileName(assetBundlePath).ToLower().Contains("string")) {
            UtilFunc.DecryptFile(assetBundlePath, out bytes, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
        }
        else {
            bytes = System.IO.File.ReadAllBytes(assetBundlePath);
        }

        if (bytes == null || bytes.Length <= 0) 
            return null;

        assetBundle = AssetBundle.CreateFromMemoryImmediate(bytes);
            
        if (assetBundle == null) 
            return null;

        RegisterAssetBundle(assetBundlePath, assetBundle);
        
        return assetBundle;        
    }
    
    /// <summary>
    /// Unload all loaded asset bundles.
    /// </summary>
    public void UnloadAssetBundles(bool unloadAll = false) {
		for (int i=0; i<bundleNames.Count; ++i) {
			// Unload(false) frees the bundle data but leaves assets already loaded from it alive.
			// Clearing the lists afterwards makes the next LoadAssetBundle read the file again.
			bundles[i].Unload(false);
		}
		bundles.Clear();
        bundleNames.Clear();
	}

	
}
