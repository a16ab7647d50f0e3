/*
 * Holds the fixed and per-session encryption keys and IVs, and relays a cookie fetched from an
 * Android plugin into PlayerPrefs. GenerateYelshoi derives the dynamic network key and IV from two
 * strings via MD5, and GetNetworkCryptKey and GetNetworkCryptIV return null for the dynamic case
 * until it has run. The SaveXigncodeCookie methods post work to the Android UI thread, which
 * leaves the result in pendingXigncodeCookie. The next read of xigncodeCookie moves that value
 * into PlayerPrefs.
 */
using System;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using System.Threading;
using UnityEngine;

public sealed class SecureDataManager{
    private static string NetworkCryptKey_Dynamic;
    private static string NetworkCryptIV_Dynamic;
    private static string IDKey;
    private static string pendingXigncodeCookie;

    #region XIGNCODE Cookie
    //------------------------------------------------------------------------------
    // xigncodeCookie
    //------------------------------------------------------------------------------
    public static string xigncodeCookie
    {
        get
        {
            // Interlocked.Exchange takes and clears the pending value in one step, so a value
            // posted from the UI thread is persisted exactly once. The PlayerPrefs write happens
            // on whichever thread reads the property, not inside the Android callback.
            string pending = Interlocked.Exchange(ref pendingXigncodeCookie, null);
            if (pending != null)
            {
                xigncodeCookie = pending;
            }
            // Returns an empty string when no cookie has ever been stored.
            return (PlayerPrefs.HasKey(StringTable.Get(392))) 
                ? PlayerPrefs.GetString(StringTable.Get(392)) : string.Empty;
        }
        private set
        {
            PlayerPrefs.SetString(StringTable.Get(392), value);
        }
    }
    //------------------------------------------------------------------------------
    // xigncodeCookieSeed
    //------------------------------------------------------------------------------
    public static string xigncodeCookieSeed
    {
        // SaveXigncodeCookie2 reads this value, so set it before calling that method.
        get; set;
    }
    #endregion

    // 네트워크 암호화 Key는 동적 key
    // 게임 데이터 암호화 Key는 고정 값을 이용한 key
    public static string GetCryptKey()
	{
        return StringTable.Get(1);
	}
	
	public static string GetCryptIV()
	{        
        return StringTable.Get(66);
	}

    public static string GetIDKeyStart()
    {
        return StringTable.Get(99);
    }

    public static string GetIDKeyEnd()
    {
        return StringTable.Get(114);
    }

    public static string GetNetworkCryptKey(bool isDefault)
	{
        // When isDefault is false, this returns null until GenerateYelshoi has been called.
        return isDefault ? StringTable.Get(129) : NetworkCryptKey_Dynamic;
	}
	
	public static string GetNetworkCryptIV(bool isDefault)
	{
        return isDefault ? StringTable.Get(194) : NetworkCryptIV_Dynamic;
	}

	public static void GenerateYelshoi(string c, string s)
	{
        // An MD5 hex digest is always 32 characters, so the key is the whole digest of c + s. The
        // IV is the first 16 characters of the digest of s + c. Reversing the concatenation order
        // gives the key and IV different hashes.
        NetworkCryptKey_Dynamic = GetMD5(c + s).Substring(0, 32);
        NetworkCryptIV_Dynamic = GetMD5(s + c).Substring(0, 16);
	}

	private static string GetMD5(string str)
	{
		StringBuilder builder = new StringBuilder();
        // 암호화 문자열을 배열로 만든다.
        byte[] data = Encoding.UTF8.GetBytes(str);

        // MD5CryptoServiceProvider 를 통해 해시(data)를 계산 하여 byte[] 으로 반환 한다.
        byte[] MD5Data = new MD5CryptoServiceProvider().ComputeHash(data);
        foreach(byte b in MD5Data)
        {
            // "x2" already yields two lowercase hex digits per byte, padding where needed (byte 10
            // becomes "0a"), so 16 bytes give 32 characters.
            builder.Append(b.ToString("x2").ToLower());
        }
        return builder.ToString();
	}

    #region XIGNCODE Cookie
    public static void SaveXigncodeCookie()
    {
        try
        {
            AndroidJavaClass plugin = new AndroidJavaClass(StringTable.Get(232));
            AndroidJavaObject activity = plugin.GetStatic<AndroidJavaObject>("mCurrentActivity");

            // The runnable runs later on the UI thread, so this method returns before the cookie
            // exists. The cookie only becomes visible on a later read of xigncodeCookie.
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                using (AndroidJavaObject HelperPlugin =
                           new AndroidJavaObject(GameDefs.AndroidActivityName))
                {
                    if (HelperPlugin != null)
                    {
                        Interlocked.Exchange(ref pendingXigncodeCookie, HelperPlugin.Call<string>("getXigncodeCookie"));
                    }
                }
            }));
        }
        catch (Exception ex)
        {
            // Only failures while setting up the call land here. Exceptions thrown inside the
            // runnable occur later, outside this try.
            Debug.LogError(string.Format("Error got cookie by xigncode: {0}", ex.Message));
        }               
    }

    /// <summary>
    /// Same flow as SaveXigncodeCookie, except xigncodeCookieSeed is passed to getXigncodeCookie as
    /// an argument.
    /// </summary>
    public static void SaveXigncodeCookie2()
    {
        try
        {
            AndroidJavaClass plugin = new AndroidJavaClass(StringTable.Get(232));
            AndroidJavaObject activity = plugin.GetStatic<AndroidJavaObject>("mCurrentActivity");

            activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                using (AndroidJavaObject HelperPlugin =
                           new AndroidJavaObject(GameDefs.AndroidActivityName))
                {
                    if (HelperPlugin != null)
                    {
                        Interlocked.Exchange(ref pendingXigncodeCookie, HelperPlugin.Call<string>("getXigncodeCookie", 
                            xigncodeCookieSeed));
                    }
                }
            }));
        }
        catch (Exception ex)
        {
            Debug.LogError(string.Format("Error got cookie by xigncode: {0}", ex.Message));
        }
    }

    #endregion
    
}
