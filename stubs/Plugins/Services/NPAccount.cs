// Stand-in for the sign-in and account SDK (NPA): a local account on this device, signed in as a guest.
// The account id and the locale are kept in a file under persistentDataPath, so each start signs in
// the same account in the same language.
// Web pages, sharing and banners are not shown; they report closed at once. Linking the game platform
// (Google Play games) fails, as Google Play services are missing.
using System;
using System.IO;

namespace NPA
{
	public class NPAccount
	{
		static readonly NPAccount _instance = new NPAccount();
		public static NPAccount Instance { get { return _instance; } }

		NPLoginType loginType = NPLoginType.NPLoginTypeNotLogined;
		NPLocale locale = NPLocale.JA_JP;

		/// <summary>
		/// Id of the local account, made when it first signs in. A local account has no token.
		/// </summary>
		public string UserId { get; private set; }
		public string UserToken { get { return string.Empty; } }

		static string SavePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "NPAccount.txt"); } }

		public NPAccount()
		{
			string[] saved = File.Exists(SavePath) ? File.ReadAllLines(SavePath) : new string[0];
			UserId = saved.Length > 0 ? saved[0] : string.Empty;
			if (saved.Length > 1)
				Enum.TryParse(saved[1], out locale);
			Login(null);
		}

		void Save()
		{
			File.WriteAllLines(SavePath, new[] { UserId, locale.ToString() });
		}

		/// <summary>
		/// Signs in the local account as a guest and reports the result, as the SDK does when its
		/// sign-in ends.
		/// </summary>
		public void Login(Action<NPResult> onResult)
		{
			if (string.IsNullOrEmpty(UserId))
			{
				UserId = Guid.NewGuid().ToString("N");
				Save();
			}
			loginType = NPLoginType.NPLoginTypeGuest;
			if (onResult != null)
				onResult(new NPResult(0, string.Empty));
		}

		public void Logout()
		{
			loginType = NPLoginType.NPLoginTypeNotLogined;
		}

		public NPLoginType GetLoginType()
		{
			return loginType;
		}

		bool gamePlatformEnabled = false;

		/// <summary>
		/// Links the game platform (Google Play games) to the account and reports the result. Google
		/// Play services are missing here, so the link fails and nothing is linked.
		/// </summary>
		public void ConnectGamePlatform(Action<NPResult> onResult)
		{
			NPResult result = new NPResult((int)GP_ConnectionResultCode.SERVICE_MISSING, "Google Play services are missing");
			gamePlatformEnabled = result.isSuccess;
			if (onResult != null)
				onResult(result);
		}

		public void DisconnectGamePlatform()
		{
			gamePlatformEnabled = false;
		}

		public bool IsEnableGamePlatform()
		{
			return gamePlatformEnabled;
		}

		public NPLocale getLocale()
		{
			return locale;
		}

		public void setLocale(NPLocale npLocale)
		{
			locale = npLocale;
			Save();
		}

		public NPCountry getCountry()
		{
			return NPCountry.Japan;
		}

		public void ShowWeb(string title, string url)
		{
			UnityEngine.Debug.Log("[NPAccount] web view not shown: " + url);
		}

		public void Share(string title, string content, string url)
		{
			UnityEngine.Debug.Log("[NPAccount] share not shown: " + title);
		}

		public void ShowEndingBanner(INPEndingBannerListener listener)
		{
			if (listener != null)
				listener.OnEndingBannerDismiss();
		}

		public void DismissEndingBanner()
		{
		}
	}
}
