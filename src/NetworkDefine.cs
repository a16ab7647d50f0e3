public static class NetworkDefine
{
	public const string ClientVersionGlobal = "1.35.7";
	public const string ClientVersionJAPAN = "1.48.7";
	public const string ClientVersionCHINA = "1.34.7";

	// 최대 대기시간 120초
	public static float PacketTimeOutSecond = 120f;
	public static float DummyServerDelayTime = 0.01f;

	public static string urlGameServer = "https://game-server.example";

	#region 다중서버
	private static string _urlChatServer;

	public static string urlChatServer
	{
		get
		{
			return _urlChatServer;
		}
		set
		{
			_urlChatServer = string.Format("{0}/socket.io/", value);
		}
	}
	#endregion
	public static string urlExceptionServer = "http://10.61.220.221:8044";
	public static string urlShopServer = urlGameServer;
	public static string urlPatchServer = "http://patch-cdn.example/liveJapan";

	public const string PatchURL = "http://patch-cdn.example/liveJapan";

	public const string urlJapanDevGameServer = "http://10.61.220.221:8017";
	public const string urlJapanDevGameServer2 = "http://10.61.120.13:8017";
	public const string urlJapanDevGameServer3 = "http://10.61.120.13:8011";
	public const string urlJapanGameServer = "https://game-server.example";

	public const string TapjoySDKKeyGlobalIOS = "YOUR_TAPJOY_SDK_KEY_GLOBAL_IOS";
	public const string TapjoySDKKeyGlobalAOS = "YOUR_TAPJOY_SDK_KEY_GLOBAL_AOS";

	public const string TapjoySDKKeyJapanIOS = "YOUR_TAPJOY_SDK_KEY_JAPAN_IOS";
	public const string TapjoySDKKeyJapanAOS = "YOUR_TAPJOY_SDK_KEY_JAPAN_AOS";

	public const string TapjoySDKKeyTestIOS = "YOUR_TAPJOY_SDK_KEY_TEST_IOS";
	public const string TapjoySDKKeyTestAOS = "YOUR_TAPJOY_SDK_KEY_TEST_AOS";

	public const string TapjoyGCMKeyGlobal = "YOUR_GCM_SENDER_ID_GLOBAL";
	public const string TapjoyGCMKeyJapan = "YOUR_GCM_SENDER_ID_JAPAN";

	/// <summary>
	/// Always the Japan version; the global and China constants are not read here.
	/// </summary>
	public static string ClientVersion
	{
		get
		{
			return ClientVersionJAPAN;
		}
	}

	// 다중서버를 위한 필드
	public static string[] serverAddresses = null;

	/// <summary>
	/// No addresses gives urlGameServer; None or an index past the end gives the first address.
	/// With the single address SetServerAddresses stores, every node maps to index 0.
	/// </summary>
	public static string GetServerAddress(VALRITOServerNode serverNode)
	{
		if (serverAddresses == null || serverAddresses.Length <= 0)
			return urlGameServer;

		if (serverAddresses.Length <= (int)serverNode || serverNode == VALRITOServerNode.None)
			return serverAddresses[0];

		return serverAddresses[(int)serverNode];
	}

	public static bool IsNeedPatchServerNodeAddresses()
	{
		return true;
	}

	public static void SetServerAddresses()
	{
		serverAddresses = new string[1];
		serverAddresses[0] = urlJapanGameServer;
	}

	#region 서버 주소 설정
	/// <summary>
	/// Requests are posted to the server named by these settings (environment variables), never to
	/// the addresses written above. Exception logs have their own setting. With no setting a request
	/// fails as a network error. Chat connects to the server of its own setting, or stays
	/// unconnected without one.
	/// </summary>
	public const string ServerAddressSetting = "GAME_SERVER_URL";
	public const string ExceptionServerAddressSetting = "GAME_EXCEPTION_SERVER_URL";
	public const string ChatServerAddressSetting = "GAME_CHAT_SERVER_URL";

	public static string GetRequestAddress(string url)
	{
		// Only a url equal to urlExceptionServer reads the exception setting; every other url
		// reads the game server setting. A missing or empty setting returns null.
		string setting = (url == urlExceptionServer) ? ExceptionServerAddressSetting : ServerAddressSetting;
		string address = System.Environment.GetEnvironmentVariable(setting);

		if (string.IsNullOrEmpty(address))
			return null;

		return address.Trim();
	}

	/// <summary>
	/// Sets urlChatServer from its setting; false (and no chat server) when there is none.
	/// </summary>
	public static bool SetChatServerAddress()
	{
		string address = System.Environment.GetEnvironmentVariable(ChatServerAddressSetting);

		// A whitespace-only setting counts as absent and clears the chat server.
		if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(address.Trim()))
		{
			_urlChatServer = null;
			return false;
		}

		// Trailing slashes are removed first because the setter appends "/socket.io/"; "host/"
		// becomes "host/socket.io/", not "host//socket.io/".
		urlChatServer = address.Trim().TrimEnd('/');
		return true;
	}
	#endregion
}
