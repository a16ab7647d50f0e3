/*
 * Singleton that encrypts and decrypts packet strings with AES (256-bit key, 128-bit block, CBC,
 * PKCS7) and formats MD5 hashes as hex. Key and IV strings come from SecureDataManager, chosen by
 * a flag. The default pair is used until MakeYelshoi sets up a session pair, and again after
 * SetDefaultYelshoi. Either call can force the default pair for one operation. Encryption returns
 * Base64 text, which decryption expects as its input.
 */
using System;
using System.Security.Cryptography;
using System.Text;


class NetworkYelshoi
{
	private bool isUserDefaultYelshoi = true;

	private NetworkYelshoi()
	{
	}

	private static readonly NetworkYelshoi _instance = new NetworkYelshoi();
	public static NetworkYelshoi instance
	{
		get
		{
			return _instance;
		}
	}

	public void SetDefaultYelshoi()
	{
		isUserDefaultYelshoi = true;
	}
	
	public void MakeYelshoi(string cYelshoi, string sYelshoi)
	{
		isUserDefaultYelshoi = false;
		SecureDataManager.GenerateYelshoi(cYelshoi, sYelshoi);
	}

	public string YelshoiString(string inputString, bool isForceDefaultYelshoi = false)
	{
		byte[] target = Encoding.UTF8.GetBytes(inputString);

        RijndaelManaged aes = new RijndaelManaged();

        aes.KeySize = 256;
        aes.BlockSize = 128;

		bool targetUserYelshoi = isUserDefaultYelshoi;

		if(isForceDefaultYelshoi)
		{
			targetUserYelshoi = true;
		}

        // Key and IV strings are turned into UTF-8 bytes, so their byte lengths must match the
        // 32-byte key and 16-byte IV sizes, or the assignment throws.
        aes.Key = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptKey(targetUserYelshoi));
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.IV = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptIV(targetUserYelshoi));

		ICryptoTransform transform = aes.CreateEncryptor();
		byte[] doned = transform.TransformFinalBlock(target, 0, target.Length);
		return Convert.ToBase64String(doned, 0, doned.Length);
	}

	public string BanderoYelshoiString(string inputString, bool isForceDefaultYelshoi = false)
	{
		// Invalid Base64 or a wrong key throws here or in TransformFinalBlock; PostAsync turns
		// that into error 5001.
		byte[] encryptedBytes = Convert.FromBase64String(inputString);

        RijndaelManaged aes = new RijndaelManaged();

		bool targetUserYelshoi = isUserDefaultYelshoi;

		if(isForceDefaultYelshoi)
		{
			targetUserYelshoi = true;
		}

        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Key = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptKey(targetUserYelshoi));
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.IV = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptIV(targetUserYelshoi));


		ICryptoTransform transform = aes.CreateDecryptor();
		byte[] doned = transform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);

		return Encoding.UTF8.GetString(doned);
	}

    public string GetMD5Hash(string originString)
    {
        StringBuilder hexCode = new StringBuilder();

        byte[] sourceBytes = Encoding.UTF8.GetBytes(originString);
        byte[] hashBytes = new MD5CryptoServiceProvider().ComputeHash(sourceBytes);

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, giving a 32-character string.
            hexCode.Append(hashBytes[i].ToString("x2").ToLower());
        }

        return hexCode.ToString();
    }
}
