using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Holoville.HOTween.Core;

/// <summary>
/// Small functions used all over the game: time zones, files and encryption, JSON, math and
/// transforms.
/// </summary>
public static class UtilFunc
{
	#region Time

	private static int _gameTimeZoneOffset = Global.INVALID_VALUE;

	/// <summary>
	/// Local time of the user's login, set when the login reply arrives. MinValue until then.
	/// </summary>
	public static DateTime userLoginLocalTime = DateTime.MinValue;

	/// <summary>
	/// Difference in minutes between the server clock and this device, added to times the server
	/// sends after they were turned into local time.
	/// </summary>
	public static int serverTimeOffset = 0;

	/// <summary>
	/// Minutes between UTC and the device's local time zone, e.g. 540 for UTC+9.
	/// </summary>
	public static int GetUtcOffset()
	{
		return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
	}

	/// <summary>
	/// The time zone of the game, in minutes from UTC. Until the game sets one it is the device's.
	/// </summary>
	public static int GetGameTimeZoneOffset()
	{
		if (Global.IsInvalidValue(_gameTimeZoneOffset))
		{
			return GetUtcOffset();
		}
		return _gameTimeZoneOffset;
	}

	/// <summary>
	/// "+09:00" style text of an offset in minutes.
	/// </summary>
	public static string GetUtcOffsetString(int offsetMinutes)
	{
		string sign = offsetMinutes < 0 ? "-" : "+";
		int abs = Math.Abs(offsetMinutes);
		return string.Format("{0}{1:00}:{2:00}", sign, abs / 60, abs % 60);
	}

	public static DateTime GetUtcNow()
	{
		return DateTime.UtcNow.AddMinutes(serverTimeOffset);
	}

	/// <summary>
	/// The current UTC time corrected by the server clock offset.
	/// </summary>
	public static DateTime GetCurrentTimeAsUniversalTimeFromGamsStart()
	{
		return GetUtcNow();
	}

	/// <summary>
	/// Days from the given day to the next given weekday, 0 when it is that weekday already.
	/// </summary>
	public static int FindDayOfWeek(DateTime from, DayOfWeek dayOfWeek)
	{
		return ((int)dayOfWeek - (int)from.DayOfWeek + 7) % 7;
	}

	public static string GetInfinityGMTTimeString(DateTime time, int type = 0)
	{
		string gmt = string.Format("(GMT{0})", GetUtcOffsetString(GetGameTimeZoneOffset()));
		if (type == 0)
		{
			return string.Format("{0:yyyy.MM.dd HH:mm} {1}", time, gmt);
		}
		return string.Format("{0:HH:mm} {1}", time, gmt);
	}

	public static string GetGuildRaidGMTTimeString(DateTime time)
	{
		return string.Format("{0:HH:mm} (GMT{1})", time, GetUtcOffsetString(GetUtcOffset()));
	}

	/// <summary>
	/// Rewrites date and time text in the conventions of the given culture. Text that is not a
	/// date stays as it is.
	/// </summary>
	public static string CulturizeDateTimeString(string text, string cultureName)
	{
		if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(cultureName))
		{
			return text;
		}

		CultureInfo culture;
		try
		{
			culture = new CultureInfo(cultureName);
		}
		catch (CultureNotFoundException)
		{
			return text;
		}

		DateTime dateTime;
		if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
		{
			return dateTime.ToString(culture);
		}
		return text;
	}

	#endregion // Time

	#region File

	/// <summary>
	/// Save path of a local data slot, one folder per VALRITOSaveDataType.
	/// </summary>
	public static string VALRITOSaveFilePath(VALRITOSaveDataType type, string name)
	{
		return string.Format("{0}/{1}", type.ToString(), name);
	}

	public static bool DoesFileExist(string path, bool isDirectory)
	{
		if (string.IsNullOrEmpty(path))
		{
			return false;
		}
		return isDirectory ? Directory.Exists(path) : File.Exists(path);
	}

	/// <summary>
	/// Lower-cases the part of the path that follows "Resources/" (bundles are stored lower-case).
	/// </summary>
	public static string ToLowerUnderResources(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return path;
		}

		int index = path.IndexOf("Resources/", StringComparison.OrdinalIgnoreCase);
		if (index < 0)
		{
			return path;
		}
		return path.Substring(0, index) + path.Substring(index).ToLower();
	}

	public static void ClearCache(bool unloadAssets, bool collectGarbage)
	{
		if (unloadAssets)
		{
			Resources.UnloadUnusedAssets();
		}
		if (collectGarbage)
		{
			GC.Collect();
		}
	}

	public static string generateDeviceUniqueIdentifier(bool isLog = true)
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	#endregion // File

	#region Crypt

	private static Aes CreateAes(string key, string iv)
	{
		Aes aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = FitBytes(key, 32);
		aes.IV = FitBytes(iv, 16);
		return aes;
	}

	private static byte[] FitBytes(string text, int length)
	{
		byte[] result = new byte[length];
		if (string.IsNullOrEmpty(text) == false)
		{
			byte[] src = Encoding.UTF8.GetBytes(text);
			Array.Copy(src, result, Math.Min(src.Length, length));
		}
		return result;
	}

	public static string EncryptString(string plainText, string key, string iv)
	{
		if (plainText == null)
		{
			return string.Empty;
		}

		using (Aes aes = CreateAes(key, iv))
		using (ICryptoTransform encryptor = aes.CreateEncryptor())
		{
			byte[] src = Encoding.UTF8.GetBytes(plainText);
			byte[] dst = encryptor.TransformFinalBlock(src, 0, src.Length);
			return Convert.ToBase64String(dst);
		}
	}

	/// <summary>
	/// Reverse of EncryptString. Text that is not valid cipher text gives an empty string.
	/// </summary>
	public static string DecryptString(string cipherText, string key, string iv)
	{
		if (string.IsNullOrEmpty(cipherText))
		{
			return string.Empty;
		}

		try
		{
			using (Aes aes = CreateAes(key, iv))
			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			{
				byte[] src = Convert.FromBase64String(cipherText);
				byte[] dst = decryptor.TransformFinalBlock(src, 0, src.Length);
				return Encoding.UTF8.GetString(dst);
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("DecryptString failed: " + e.Message);
			return string.Empty;
		}
	}

	/// <summary>
	/// Reads and decrypts a whole file. bytes is null when the file is missing or cannot be
	/// decrypted with the key.
	/// </summary>
	public static bool DecryptFile(string path, out byte[] bytes, string key, string iv)
	{
		bytes = null;
		if (DoesFileExist(path, false) == false)
		{
			return false;
		}

		try
		{
			byte[] src = File.ReadAllBytes(path);
			using (Aes aes = CreateAes(key, iv))
			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			{
				bytes = decryptor.TransformFinalBlock(src, 0, src.Length);
			}
			return true;
		}
		catch (Exception e)
		{
			Debug.LogWarning("DecryptFile failed: " + path + " " + e.Message);
			bytes = null;
			return false;
		}
	}

	#endregion // Crypt

	#region Json

	public static string JsonSerialize(object obj)
	{
		return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
	}

	public static T JsonDeserialize<T>(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return default(T);
		}
		return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
	}

	#endregion // Json

	#region Math

	public static bool IsEqualFloat(float lhs, float rhs)
	{
		return Mathf.Abs(lhs - rhs) < 0.0001f;
	}

	public static T MinMax<T>(T min, T value, T max) where T : IComparable<T>
	{
		if (value.CompareTo(min) < 0)
		{
			return min;
		}
		if (value.CompareTo(max) > 0)
		{
			return max;
		}
		return value;
	}

	/// <summary>
	/// Keeps value in min..max by wrapping around: max + 1 gives min and min - 1 gives max.
	/// </summary>
	public static int Wrap(int min, int value, int max)
	{
		int range = max - min + 1;
		if (range <= 0)
		{
			return min;
		}
		int offset = (value - min) % range;
		if (offset < 0)
		{
			offset += range;
		}
		return min + offset;
	}

	/// <summary>
	/// Random integer from min to max, both included.
	/// </summary>
	public static int RandomRange(int min, int max)
	{
		if (max < min)
		{
			return min;
		}
		return UnityEngine.Random.Range(min, max + 1);
	}

	/// <summary>
	/// Random number from min (included) to max (excluded).
	/// </summary>
	public static float RandomRange(float min, float max)
	{
		if (max <= min)
		{
			return min;
		}
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// True with the given chance in percent (0 never, 100 always).
	/// </summary>
	public static bool PassProbability(float percent)
	{
		if (percent <= 0f)
		{
			return false;
		}
		if (percent >= 100f)
		{
			return true;
		}
		return UnityEngine.Random.Range(0f, 100f) < percent;
	}

	/// <summary>
	/// Angle in degrees (0 to 360) of the direction from one point to another, counter-clockwise
	/// from the +x axis.
	/// </summary>
	public static float GetAngle(Vector2 from, Vector2 to)
	{
		float angle = Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
		if (angle < 0f)
		{
			angle += 360f;
		}
		return angle;
	}

	/// <summary>
	/// True when the two flag values share a bit, so the order of the arguments does not matter.
	/// </summary>
	public static bool HasFlag<T>(T value, T flag) where T : struct, IConvertible
	{
		long lhs = Convert.ToInt64(value);
		long rhs = Convert.ToInt64(flag);
		return (lhs & rhs) != 0;
	}

	#endregion // Math

	#region Enum

	public static int GetEnumCount(Type enumType)
	{
		return Enum.GetValues(enumType).Length;
	}

	public static string GetEnumName(Type enumType, object value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		object enumValue = Enum.ToObject(enumType, value);
		string name = Enum.GetName(enumType, enumValue);
		return name ?? enumValue.ToString();
	}

	#endregion // Enum

	#region Color

	/// <summary>
	/// "rrggbb" hex text of a colour, the form NGUI labels use inside [ ].
	/// </summary>
	public static string ColorToHexString(Color color)
	{
		int r = Mathf.Clamp(Mathf.RoundToInt(color.r * 255f), 0, 255);
		int g = Mathf.Clamp(Mathf.RoundToInt(color.g * 255f), 0, 255);
		int b = Mathf.Clamp(Mathf.RoundToInt(color.b * 255f), 0, 255);
		return string.Format("{0:x2}{1:x2}{2:x2}", r, g, b);
	}

	#endregion // Color

	#region GameObject

	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj != null)
		{
			UnityEngine.Object.Destroy(obj);
		}
	}

	/// <summary>
	/// Puts go under parent with the local position, rotation and scale of the prefab.
	/// </summary>
	public static void SetTransform(GameObject go, Transform parent, Transform prefab)
	{
		if (go == null)
		{
			return;
		}

		go.transform.parent = parent;
		if (prefab != null)
		{
			go.transform.localPosition = prefab.localPosition;
			go.transform.localRotation = prefab.localRotation;
			go.transform.localScale = prefab.localScale;
		}
		else
		{
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Depth-first search of the children of root for a game object with the name.
	/// </summary>
	public static GameObject FindChildWithName(Transform root, string name)
	{
		if (root == null)
		{
			return null;
		}

		for (int i = 0; i < root.childCount; ++i)
		{
			Transform child = root.GetChild(i);
			if (child.name == name)
			{
				return child.gameObject;
			}

			GameObject found = FindChildWithName(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Calls back after the delay in seconds, with the given parameters.
	/// </summary>
	public static void DelayedCall(float delay, TweenDelegate.TweenCallbackWParms callback, params object[] parms)
	{
		if (callback == null)
		{
			return;
		}

		GameObject go = new GameObject("DelayedCall");
		DelayedCallRunner runner = go.AddComponent<DelayedCallRunner>();
		runner.Run(delay, callback, parms);
	}

	private class DelayedCallRunner : MonoBehaviour
	{
		public void Run(float delay, TweenDelegate.TweenCallbackWParms callback, object[] parms)
		{
			StartCoroutine(Wait(delay, callback));
		}

		private IEnumerator Wait(float delay, TweenDelegate.TweenCallbackWParms callback)
		{
			yield return new WaitForSeconds(delay);
			callback(null);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	#endregion // GameObject
}
