/*
 * Talks to the game server and to the chat server for one client. Every game request leaves
 * through SendPacket, which stamps the login fields and a packet number onto it. Every reply comes
 * back to an On... handler as the posted text plus the reply text, and ParseRecievePacket turns
 * that pair into a result whose ERROR picks the branch. A successful login fills _lordIdx and
 * _accessCode, which every later authenticated packet and the chat login carry; Clear drops them.
 * Handlers write the reply into the managers and then raise EventGenerator events, while battle
 * results are held as text until the game-over window asks for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NPA;
using UnityEngine;

/// <summary>
/// The part of NetworkManager that the other parts share: the instance, the login state, sending a
/// packet and reading its reply, the resend list and the replies of the requests sent from the other
/// parts.
/// </summary>
public partial class NetworkManager : MonoBehaviour
{
	#region Instance
	/// <summary>
	/// The single NetworkManager, set either by Awake or by the first read of instance; every
	/// handler and coroutine of this class runs on that one object.
	/// </summary>
	private static NetworkManager _instance = null;

	public static NetworkManager instance
	{
		get
		{
			// The first read looks for a NetworkManager already in the scene and, failing that,
			// builds a GameObject for one; every later read returns the cached reference without
			// searching again.
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType(typeof(NetworkManager)) as NetworkManager;

				if (_instance == null)
				{
					// Awake runs inside AddComponent, before the assignment below, and still sees
					// _instance as null, so it keeps this object and marks it to survive scene
					// loads.
					GameObject go = new GameObject("NetworkManager");
					_instance = go.AddComponent<NetworkManager>();
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		// A second NetworkManager destroys its own GameObject, so the login fields, the resend
		// list and the running request coroutines all stay with the first one.
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;
		// The object survives scene loads, so a request posted in one scene still gets its handler
		// called after the next scene has loaded, because the coroutines run on this object.
		DontDestroyOnLoad(gameObject);
	}
	#endregion

	#region Login State
	/// <summary>
	/// -1 and an empty access code mean no lord has logged in.
	/// </summary>
	private long _lordIdx = -1;
	/// <summary>
	/// Given by the login reply; SendPacket writes it into every PacketAuth together with _lordIdx,
	/// and OnChattingConnect sends it in the chat login.
	/// </summary>
	private string _accessCode = string.Empty;
	private string _siteID = string.Empty;
	/// <summary>
	/// The seed of the last GET_SERVER_INFO or LOGOUT reply; with the login code it makes the key of
	/// the session that the next login starts.
	/// </summary>
	private string _seed = string.Empty;
	/// <summary>
	/// Turned on by ProcessLoginResult once a login succeeds and turned off again by Clear.
	/// </summary>
	private bool _isEnableLivePacket = false;
	/// <summary>
	/// Counts up by one for every packet that passes through SendPacket, resends included, and
	/// Clear does not reset it, so packet numbers keep increasing across logins within one run.
	/// </summary>
	private int _packetNo = 0;
	/// <summary>
	/// Written by OnGetServerInfo: None after a failed or refused request, UpdateNeeded when the
	/// store holds a newer version, UpdateSkipped otherwise.
	/// </summary>
	private GameUpdateStatus _gameUpdateStatus = GameUpdateStatus.None;
	private string _dungeonPostString = string.Empty;
	private string _dungeonResponseString = string.Empty;
	/// <summary>
	/// Drives the login batch: each reply of the batch calls ProcessLogin on it once, whether or
	/// not that reply succeeded, and that is how the login moves on step by step.
	/// </summary>
	private NetworkContentHelper _networkContentHelper = new NetworkContentHelper();

	public long lordIdx { get { return _lordIdx; } }
	public string accessCode { get { return _accessCode; } }

	/// <summary>
	/// The site user id as it was sent at login (already encrypted).
	/// </summary>
	public string siteID { get { return _siteID; } set { _siteID = value; } }

	public bool isEnableLivePacket { get { return _isEnableLivePacket; } set { _isEnableLivePacket = value; } }

	public GameUpdateStatus gameUpdateStatus { get { return _gameUpdateStatus; } set { _gameUpdateStatus = value; } }

	/// <summary>
	/// The request and reply of the last battle result, kept until the result screen takes them.
	/// </summary>
	public string dungeonPostString { get { return _dungeonPostString; } set { _dungeonPostString = value; } }
	public string dungeonResponseString { get { return _dungeonResponseString; } set { _dungeonResponseString = value; } }

	public NetworkContentHelper networkContentHelper { get { return _networkContentHelper; } }

	/// <summary>
	/// Id of the account signed in to the account SDK.
	/// </summary>
	public string npaUserId { get { return NPAccount.Instance.UserId; } }
	public string npaUserCode { get { return NPAccount.Instance.UserId; } }

	/// <summary>
	/// Token of the SDK sign-in; a local account has none.
	/// </summary>
	public string npaUserToken { get { return NPAccount.Instance.UserToken; } }

	/// <summary>
	/// Drops the login and every packet waiting for a resend.
	/// </summary>
	public void Clear()
	{
		// Authenticated packets sent after this go out with lord -1 and an empty access code until
		// the next login fills them again; _seed and _packetNo are kept, because OnLogOut stores
		// the new seed only after it has called Clear.
		_lordIdx = -1;
		_accessCode = string.Empty;
		_siteID = string.Empty;
		_isEnableLivePacket = false;
		_dungeonPostString = string.Empty;
		_dungeonResponseString = string.Empty;
		// Resend entries belong to the dropped login; after this point, TryResendPacket finds no
		// entry and returns false.
		packetResends.Clear();
	}

	public VALRITOCountry GetCountry()
	{
		return GameConfig.instance.country;
	}

	public VALRITOLanguage GetLanguage()
	{
		return GameConfig.instance.language;
	}

	/// <summary>
	/// Platform number the server keeps for each way of signing in. 9 is the device account, the
	/// value the login and account packets send by default.
	/// </summary>
	public enum PlatformType
	{
		GooglePlus = 1,
		Facebook = 2,
		GameCenter = 3,
		Guest = 9,
	}

	public PlatformType ConvertValue(NPLoginType loginType)
	{
		// Any login type that is not listed here, for example a device login, maps to Guest (9),
		// the default the login and account packets send.
		switch (loginType)
		{
			case NPLoginType.NPLoginTypeGooglePlus:
				return PlatformType.GooglePlus;
			case NPLoginType.NPLoginTypeFacebook:
				return PlatformType.Facebook;
			case NPLoginType.NPLoginTypeGameCenter:
				return PlatformType.GameCenter;
			default:
				return PlatformType.Guest;
		}
	}

	public bool SendLogin(string accountType, string accountID)
	{
		// Forwards to the fuller overload with string.Empty as its third argument.
		return SendLogin(accountType, accountID, string.Empty);
	}

	/// <summary>
	/// Buys one of the shop item.
	/// </summary>
	public void SendShopBuy(string shop_code)
	{
		SendShopBuy(shop_code, 1);
	}
	#endregion

	#region Send
	/// <summary>
	/// Sends a packet. Every request goes out through this one entry (called as a method or through
	/// Invoke), so it is a property of the Send delegate type.
	/// </summary>
	private Send _Send
	{
		// Each read wraps the method group SendPacket as a new Send delegate. TryResendPacket
		// calls through it too, so a resend takes the same path as a first send, gets a new packet
		// number and carries the login fields as they are at that moment.
		get { return SendPacket; }
	}

	/// <summary>
	/// The lord's login is written into authenticated packets and each packet gets the next number.
	/// The packet is posted to the server named by the setting (see NetworkDefine); without a
	/// setting it fails as a lost network, as an unreachable server does. The reply text goes to
	/// onCompleteFunc together with the text that was sent.
	/// </summary>
	private bool SendPacket(string url, object packetObject, WWWOnPacket onCompleteFunc)
	{
		// Anything that is not a PacketCmd, or a packet with no command name, is refused with
		// false; nothing is then posted or locked, and no handler is called.
		PacketCmd packet = packetObject as PacketCmd;
		if (packet == null || string.IsNullOrEmpty(packet.CMD))
			return false;

		// Only PacketAuth packets carry the login. The values are copied from the fields at send
		// time, so a packet that is resent after a new login goes out with the new login.
		PacketAuth authPacket = packet as PacketAuth;
		if (authPacket != null)
		{
			authPacket.lord_idx = _lordIdx;
			authPacket.access_code = _accessCode;
		}

		// Pre-increment, so the first packet of a run gets 1. The number is written onto the
		// packet object itself, so sending the same object again replaces its old number.
		packet.packet_no = ++_packetNo;

		// Serialised after the stamps above, so the posted text, and the text that onCompleteFunc
		// later gets back, include the lord, the access code and the number; the handlers rebuild
		// their packet from this text.
		string postString = UtilFunc.JsonSerialize(packet);
		// An empty address means that no server is set for this url; the packet is then answered
		// locally with a network failure.
		string address = NetworkDefine.GetRequestAddress(url);

		if (string.IsNullOrEmpty(address))
		{
			// Returns true even though nothing is posted, because the caller's handler still runs
			// a frame later with a failure reply, just as it would after a real send.
			StartCoroutine(PostWithoutServer(packet, postString, onCompleteFunc));
			return true;
		}

		// A new requester for each packet; the post and its time-out run as two coroutines on this
		// object, both given the same handler, and they stop if this object is destroyed.
		NetworkRequester requester = new NetworkRequester(address);
		StartCoroutine(requester.PostAsync(_lordIdx, packet, postString, onCompleteFunc));
		StartCoroutine(requester.PostTimeOut(packet.CMD, postString, onCompleteFunc));

		return true;
	}

	/// <summary>
	/// No server is set: the packet is locked like a sent one and, a frame later, answered with the
	/// same network error a failed post gives.
	/// </summary>
	private IEnumerator PostWithoutServer(PacketCmd packet, string postString, WWWOnPacket onCompleteFunc)
	{
		// Locks the command just as a real send does, so the Unlock below keeps PacketLockManager
		// balanced and the command is not left locked.
		PacketLockManager.instance.Lock(packet.CMD);
		Debug.LogWarning(string.Format("[NetworkManager] {0} not sent: no server address is set ({1}): {2}", packet.CMD, NetworkDefine.ServerAddressSetting, postString));

		// Waiting one frame lets the caller finish whatever follows its send call before the
		// handler runs, the same order a real post gives.
		yield return null;

		// A reply built here that holds only the command and the post-failed code;
		// ParseRecievePacket turns that code into ERROR_NOT_CONNECTED_NETWORK, so the handlers
		// take their lost-network paths.
		string responseString = "{\"CMD\":\"" + packet.CMD + "\", \"ERROR\":" + NetworkErrorPostFailed + "}";
		ResultPacket result = ParseRecievePacket<ResultPacket>(packet, responseString);

		// Unlock gets the converted ERROR_NOT_CONNECTED_NETWORK, not the raw post-failed code.
		PacketLockManager.instance.Unlock(packet.CMD, result.ERROR);

		// The handler gets the raw reply text and parses it again itself, exactly as it does for a
		// reply from the server.
		if (onCompleteFunc != null)
			onCompleteFunc(postString, responseString);
	}

	/// <summary>
	/// Codes NetworkRequester writes into a reply it makes itself: the post failed, or no reply came
	/// in time.
	/// </summary>
	private const int NetworkErrorPostFailed = 20002;
	/// <summary>
	/// Both values have to match what NetworkRequester writes. If they drift apart,
	/// ParseRecievePacket stops converting them, and the handlers see the raw code instead of
	/// ERROR_NOT_CONNECTED_NETWORK, missing their resend and keep-save branches.
	/// </summary>
	private const int NetworkErrorTimeOut = 20003;

	/// <summary>
	/// Reads a reply into its result class. A reply that cannot be read comes back with
	/// ERROR_JSON_PARSING_ERROR; a post that failed or timed out comes back with
	/// ERROR_NOT_CONNECTED_NETWORK, which the handlers answer with their resend paths. A reply without
	/// a command gets the command of the packet sent.
	/// </summary>
	public static T ParseRecievePacket<T>(PacketCmd packet, string responseString, byte[] rawData = null) where T : ResultPacket, new()
	{
		T result = null;

		try
		{
			// Any exception thrown by the JSON reader is caught and logged here, so a handler
			// always gets a result object back and never has to catch a parse failure itself.
			result = UtilFunc.JsonDeserialize<T>(responseString);
		}
		catch (Exception e)
		{
			Debug.LogWarning(string.Format("[NetworkManager] reply of {0} not read: {1}", packet != null ? packet.CMD : string.Empty, e.Message));
			result = null;
		}

		// A null result, from an exception or from a reply that reads as nothing, becomes an empty
		// T carrying the parse error, so the caller's ERROR != SUCCESS branch runs.
		if (result == null)
		{
			result = new T();
			result.ERROR = ErrorCodes.ERROR_JSON_PARSING_ERROR;
		}

		// Handlers pass result.CMD to AlarmServerMessage; filling it in from the sent packet keeps
		// the message tied to the request even for a made-up or unreadable reply.
		if (string.IsNullOrEmpty(result.CMD) && packet != null)
			result.CMD = packet.CMD;

		// ERROR is cast to int so it can be compared with the raw codes. For example, a time-out
		// reply carrying 20003 leaves here as ERROR_NOT_CONNECTED_NETWORK, while any code from the
		// server itself passes through unchanged.
		int errorCode = (int)result.ERROR;
		if (errorCode == NetworkErrorPostFailed || errorCode == NetworkErrorTimeOut)
			result.ERROR = ErrorCodes.ERROR_NOT_CONNECTED_NETWORK;

		return result;
	}
	#endregion

	#region Packet Resend
	/// <summary>
	/// What a resend needs: the url, the packet object itself rather than its text, and the handler
	/// the reply should go to.
	/// </summary>
	private class PacketResendInfo
	{
		public string url;
		public PacketCmd packet;
		public WWWOnPacket handler;
	}

	/// <summary>
	/// Keyed by packet name, so there is at most one entry per command; Clear empties it.
	/// </summary>
	private Dictionary<string, PacketResendInfo> packetResends = new Dictionary<string, PacketResendInfo>();

	/// <summary>
	/// Keeps a sent packet under its command until its reply is handled, so that a network failure
	/// can send it again (AlarmManager's retry button). A later packet of the same command replaces
	/// it.
	/// </summary>
	public void AddPacketResend(string packetName, PacketCmd packet, WWWOnPacket handler)
	{
		// An empty name or a null packet is ignored, so nothing can be resent under it.
		if (string.IsNullOrEmpty(packetName) || packet == null)
			return;

		PacketResendInfo info = new PacketResendInfo();
		// The url is taken from urlGameServer at the time the entry is added, not from whatever
		// url the packet was first sent to.
		info.url = NetworkDefine.urlGameServer;
		info.packet = packet;
		info.handler = handler;

		// Writing through the indexer adds a new entry or overwrites the old one, so only the most
		// recent packet of a command can be resent.
		packetResends[packetName] = info;
	}

	public bool IsResendPacket(string packetName)
	{
		if (string.IsNullOrEmpty(packetName))
			return false;

		return packetResends.ContainsKey(packetName);
	}

	public void RemovePacketResend(string packetName)
	{
		if (string.IsNullOrEmpty(packetName))
			return;

		// Removing a name that has no entry does nothing.
		packetResends.Remove(packetName);
	}

	public bool TryResendPacket(string packetName)
	{
		// The result is false when there is no entry, otherwise whatever _Send returns. The entry
		// stays after a resend, so a second failure can be retried again; the handlers that
		// succeed remove it (OnStartGame, OnStartGame2nd, OnClearTutorial, OnGetMailInfoOnLogin).
		PacketResendInfo info = null;
		if (string.IsNullOrEmpty(packetName) || packetResends.TryGetValue(packetName, out info) == false)
			return false;

		return _Send(info.url, info.packet, info.handler);
	}
	#endregion

	#region Reply Handling
	/// <summary>
	/// Applies the lord data of a reply and tells the listeners what changed.
	/// </summary>
	private void ApplyLordInfo(LordInfo lordInfo)
	{
		// A reply without lord data skips both the update and the event.
		if (lordInfo == null)
			return;

		// UpdateServerData reports, as flags, the parts of the lord that changed, and only those
		// parts are announced to the listeners.
		LordFlag lordFlag = LordUserManager.instance.UpdateServerData(lordInfo);
		EventGenerator.instance.UpdateLordInfo(lordFlag);
	}

	/// <summary>
	/// Applies single lord values a reply carries (left gold, mana stone, ...): the other fields keep
	/// -1, which marks them as not sent.
	/// </summary>
	private void ApplyLordValue(Action<LordInfo> setValues)
	{
		// Each call builds a fresh LordInfo, and the setter fills only the fields the reply
		// carries, for example info => info.manastone = result.left_manastone in
		// OnUnlockPotential.
		LordInfo lordInfo = new LordInfo();
		setValues(lordInfo);
		ApplyLordInfo(lordInfo);
	}

	/// <summary>
	/// Queues the achievements a reply reports as reached and shows them once, after all are queued.
	/// </summary>
	private void NotifyAchievements(bool dailyAchieve, string dailyAchieveCode, List<PermanentAchieve> permanentAchieves)
	{
		// Notify should run once, after everything has been queued, and not at all when nothing
		// was reached; this flag records whether anything was queued.
		bool takeSystemNotification = false;

		// The daily achievement needs both the flag and a non-empty code; the code is text read by
		// ConvertHexU32.
		if (dailyAchieve == true && string.IsNullOrEmpty(dailyAchieveCode) == false)
		{
			SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(dailyAchieveCode)));
			takeSystemNotification = true;
		}

		if (permanentAchieves != null)
		{
			foreach (PermanentAchieve achieve in permanentAchieves)
			{
				// Entries whose permanent_achieve is false were not reached in this reply and are
				// skipped.
				if (achieve.permanent_achieve == true)
				{
					SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(achieve.acv_permanent_code)));
					takeSystemNotification = true;
				}
			}
		}

		if (takeSystemNotification == true)
			SystemNotificationManager.instance.Notify();
	}

	/// <summary>
	/// Each count is added as it comes. OnDailyDataUpdate resets the daily counts before calling
	/// this; the other callers do not.
	/// </summary>
	private void ApplyDailyCounts(List<DailyCountInfo> dailyCounts)
	{
		if (dailyCounts == null)
			return;

		foreach (DailyCountInfo dailyCountInfo in dailyCounts)
		{
			LimitCountManager.instance.AddLimitCount(dailyCountInfo);
		}
	}

	private void ApplyItems(List<ItemInfo> items)
	{
		if (items == null)
			return;

		// Null entries are skipped. Each item updates the inventory before its event is raised, so
		// the listeners already read the new count.
		for (int i = 0; i < items.Count; ++i)
		{
			if (items[i] == null)
				continue;

			InventoryItemManager.instance.UpdateItem(items[i]);
			EventGenerator.instance.UpdateItem(DataFunc.ConvertHexU32(items[i].item_code));
		}
	}

	/// <summary>
	/// No null check here; every caller checks the coin first (OnGradeUpEquipment,
	/// ExceuteDungeonReward, OnRewardExpedition).
	/// </summary>
	private void ApplyEventCoin(EventCoin eventCoin)
	{
		LordUserManager.instance.lordUser.SetEventCoin(eventCoin.ecoin_code, eventCoin.ecoin_count);
		EventGenerator.instance.UpdateLordInfo(LordFlag.EventCoin);
	}

	private void ApplyEquipBooks(List<EquipBook> equipBooks)
	{
		// A null or empty list does nothing, not even the save; otherwise every book is added
		// first, then the dictionary is saved once and one event is raised.
		if (equipBooks == null || equipBooks.Count <= 0)
			return;

		foreach (EquipBook book in equipBooks)
		{
			EquipmentDictionaryManager.instance.AddEquipmentDataID(book.equip_code, book.book_idx);
		}
		EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
		EventGenerator.instance.UpdateEquipmentDictionraty();
	}

	/// <summary>
	/// Replies that belong to the packets sent at login go on with the login whether they succeeded
	/// or not; a failed one has already been marked by PacketLockManager.
	/// </summary>
	private bool ProcessLoginReply(ResultPacket result)
	{
		// On failure the message is shown and the login still moves on one step; the caller gets
		// false back and skips applying the reply's data.
		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			networkContentHelper.ProcessLogin();
			return false;
		}
		return true;
	}
	#endregion

	#region Account
	private void OnLogin(string postString, string responseString)
	{
		// The packet is rebuilt from the posted text, so its site_user_id and login_code are
		// exactly the ones that were sent.
		Packet_LOGIN packet = UtilFunc.JsonDeserialize<Packet_LOGIN>(postString);
		Result_LOGIN result = ParseRecievePacket<Result_LOGIN>(packet, responseString);

		// An account the server does not know starts the way the create button does: the intro
		// plays and the nickname window makes the account.
		if (result.ERROR == ErrorCodes.ERROR_NOT_FOUND_ACCOUNT)
		{
			GUIManager.instance.CloseWindow(WindowType.Title);
			GUIManager.instance.CloseWindow(WindowType.Login);
			GUIMovieManager.Play(MovieType.IntroFirstPhase);
			return;
		}

		// An account on its way out is offered back; OK cancels the withdrawal of the account that
		// logged in.
		if (result.ERROR == ErrorCodes.ERROR_UNREGISTER)
		{
			MessageBoxData messageBoxData = new MessageBoxData();
			messageBoxData.messageText = StringTableManager.GetString(UIText.WithdrawRollback);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
			// The site user id travels with the box as its first expand parameter and comes back
			// to OnClickUnregisterRollback in result.expandParams[0].
			messageBoxData.AddExpandParam(packet.site_user_id);
			messageBoxData.OnResultHandler += OnClickUnregisterRollback;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			return;
		}

		// Every other result goes on, errors included; ProcessLoginResult shows the ordinary
		// failures.
		ProcessLoginResult(packet, result);
	}

	private void OnClickUnregisterRollback(MessageBoxResult result)
	{
		// Cancel or Close leaves the withdrawal as it is and sends nothing.
		if (result.resultType != MessageBoxResultType.OK)
			return;

		// The login sent the account id encrypted with the default key.
		SendUnregisterCancel(NetworkYelshoi.instance.BanderoYelshoiString((string)result.expandParams[0], true));
	}

	private void OnCreateAccount(string postString, string responseString)
	{
		Packet_CREATE_ACCOUNT packet = UtilFunc.JsonDeserialize<Packet_CREATE_ACCOUNT>(postString);
		Result_CREATE_ACCOUNT result = ParseRecievePacket<Result_CREATE_ACCOUNT>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// A new account's site id comes from its create packet. ProcessLoginResult is then given
		// no packet, so it neither overwrites the site id nor makes the session key.
		_siteID = packet.site_user_id;
		ProcessLoginResult(null, result);
	}

	/// <summary>
	/// A login (or a new account, which answers like one) keeps the lord's key and access code for
	/// every later packet, puts the time zone right and asks for the lord's data.
	/// </summary>
	private void ProcessLoginResult(Packet_LOGIN packet, Result_LOGIN result)
	{
		// OnLogin handles two errors itself and passes every other one on, so this check is where
		// an ordinary login failure gets shown.
		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// From here on, SendPacket writes this lord and access code into every authenticated
		// packet.
		_lordIdx = result.lord_idx;
		_accessCode = result.access_code;
		if (packet != null)
		{
			_siteID = packet.site_user_id;
			// The session key is made from the login code that was sent and from _seed as it
			// stands, which is the seed of the last GET_SERVER_INFO or LOGOUT reply.
			NetworkYelshoi.instance.MakeYelshoi(packet.login_code, _seed);
		}

		isEnableLivePacket = true;
		// The local time of this login, kept in UtilFunc for whatever timing reads it.
		UtilFunc.userLoginLocalTime = DateTime.Now;

		LordUser lordUser = LordUserManager.instance.lordUser;
		lordUser.attendanceCheckCount = result.attend_count;
		lordUser.attendanceTotalCount = result.attend_accum_count;
		// The login reply carries the attendance counts and the short-term attendance list, so the
		// lord has them before the lobby data arrives.
		lordUser.SetShortAttendance(result.attend_short_list);

		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, result.permanent_achieve_arr);

		// The server keeps the zone offset it last saw; when the device's offset, in the unit
		// GetUtcOffset uses, differs from it, the device's value is sent, and when the two are
		// equal nothing is sent.
		int utcOffset = UtilFunc.GetUtcOffset();
		if (result.zone_offset != utcOffset)
		{
			SendChangeTimeZone(utcOffset);
		}

		// The red dots keep their save tags from here, before the lord's inventories arrive.
		GUIManager.instance.menuNotifyManager.Create();

		// Starts the data loading; its reply, OnGetMyInfo, asks for the rest of the lord's data in
		// one batch.
		SendGetMyInfo();
	}

	private void OnChangeTimeZone(string postString, string responseString)
	{
		Packet_CHANGE_COUNTRY packet = UtilFunc.JsonDeserialize<Packet_CHANGE_COUNTRY>(postString);
		// A failure is only shown; nothing local waits for this reply.
		Result_CHANGE_COUNTRY result = ParseRecievePacket<Result_CHANGE_COUNTRY>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
		}
	}

	private void OnLogOut(string postString, string responseString)
	{
		Packet_LOGOUT packet = UtilFunc.JsonDeserialize<Packet_LOGOUT>(postString);
		Result_LOGOUT result = ParseRecievePacket<Result_LOGOUT>(packet, responseString);

		// The local login is dropped even when the server did not answer, so the next login starts
		// clean.
		Clear();

		// Only a successful logout replaces the seed; after any failure the old seed stays in
		// place for the next login.
		if (result.ERROR == ErrorCodes.SUCCESS)
			_seed = result.seed;

		// A lost network is not shown, because the login has already been dropped locally and
		// nothing is left to retry.
		if (result.ERROR != ErrorCodes.SUCCESS && result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
		}
	}

	private void OnUnregister(string postString, string responseString)
	{
		Packet_UNREGISTER packet = UtilFunc.JsonDeserialize<Packet_UNREGISTER>(postString);
		Result_UNREGISTER result = ParseRecievePacket<Result_UNREGISTER>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// After the withdrawal, the local login is dropped and the game starts over from its
		// beginning.
		Clear();
		GameApp.instance.InitializeGame();
	}

	private void OnUnregisterCancel(string postString, string responseString)
	{
		Packet_UNREGISTER_CANCEL packet = UtilFunc.JsonDeserialize<Packet_UNREGISTER_CANCEL>(postString);
		Result_UNREGISTER_CANCEL result = ParseRecievePacket<Result_UNREGISTER_CANCEL>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The account is back; the player logs in again from the login window.
		ShowLoginGUIWithNPA();
	}

	private void OnGetServerInfo(string postString, string responseString)
	{
		Packet_GET_SERVER_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_SERVER_INFO>(postString);
		Result_GET_SERVER_INFO result = ParseRecievePacket<Result_GET_SERVER_INFO>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// The status falls back to None, and the alarm gets ResendGetServerInfo as its button
			// handler, so the player can ask again.
			gameUpdateStatus = GameUpdateStatus.None;
			AlarmManager.instance.AlarmServerMessage(result.CMD, result, ResendGetServerInfo);
			return;
		}

		// The seed is stored before the server state check, so it is kept even while the server is
		// under construction.
		_seed = result.seed;

		if (result.s_state != ServerState.Success)
		{
			gameUpdateStatus = GameUpdateStatus.None;
			// A state other than Success shows the under-construction message; no retry handler is
			// attached.
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_UNDER_CONSTRUCTION, null);
			return;
		}

		// A store version newer than this build asks for an update; otherwise the title goes on.
		bool isUpdateNeeded = false;
		if (result.version_info != null)
		{
			// A single version newer than NetworkDefine.ClientVersion is enough to ask for an
			// update; entries with no version are skipped.
			foreach (VersionInfo versionInfo in result.version_info)
			{
				if (versionInfo == null || string.IsNullOrEmpty(versionInfo.version))
					continue;

				if (CompareVersion(versionInfo.version, NetworkDefine.ClientVersion) > 0)
					isUpdateNeeded = true;
			}
		}

		gameUpdateStatus = isUpdateNeeded ? GameUpdateStatus.UpdateNeeded : GameUpdateStatus.UpdateSkipped;
	}

	/// <summary>
	/// Compares dotted version numbers part by part: "1.48.10" is newer than "1.48.7".
	/// </summary>
	private static int CompareVersion(string lhs, string rhs)
	{
		// Parts are compared as numbers, not as text: "1.48.10" against "1.48.7" gets to 10
		// against 7 and returns 1, where a text comparison would put "7" after "10".
		string[] lhsParts = lhs.Split('.');
		string[] rhsParts = rhs.Split('.');
		// The loop runs over the longer version, and the missing parts of the shorter one count as
		// 0, so "1.2" equals "1.2.0".
		int count = Math.Max(lhsParts.Length, rhsParts.Length);

		for (int i = 0; i < count; ++i)
		{
			int l = 0;
			int r = 0;
			// A part that is not a number, such as "beta", reads as 0, because TryParse sets its
			// out value to 0 on failure; "1.2.beta" therefore equals "1.2.0".
			if (i < lhsParts.Length) int.TryParse(lhsParts[i], out l);
			if (i < rhsParts.Length) int.TryParse(rhsParts[i], out r);

			if (l != r)
				return l.CompareTo(r);
		}
		return 0;
	}

	private void OnLogExceptionErrors(string postString, string responseString)
	{
		// Exception logs are sent once; a failed one is not retried or shown.
	}
	#endregion

	#region Login Information
	private void OnGetMyInfo(string postString, string responseString)
	{
		Packet_GET_MY_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_INFO>(postString);
		Result_GET_MY_INFO result = ParseRecievePacket<Result_GET_MY_INFO>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// A failure stops the login here, before the batch is requested, so the lock over all
			// packets is lifted at this point.
			PacketLockManager.instance.isAllPacketLock = false;
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The full lord data of the login, given with true as the second argument, unlike the
		// one-argument call that ApplyLordInfo makes.
		LordUserManager.instance.UpdateServerData(result.my_info, true);
		lordLine = result.line;
		hiredSoldierIdx = result.hired_soldier_idx;

		// Both timers are taken from the reply in seconds: the time until the daily data turns
		// over and the time until midnight.
		GameScheduler.instance.leftTimeToUpdateDailyData = result.left_seconds;
		GameScheduler.instance.leftTimeToMidnightInULT = result.midnight_left_seconds;
		EventManager.instance.midnightOffsetMinute = result.midnight_add_minutes;

		if (result.gene_list != null)
		{
			foreach (GeneInfo geneInfo in result.gene_list)
			{
				GeneDataManager.instance.UpdateGene(geneInfo);
			}
		}

		ApplyDailyCounts(result.daily_count);

		LordUser lordUser = LordUserManager.instance.lordUser;
		if (result.event_coin != null)
			lordUser.SetEventCoin(result.event_coin.ecoin_code, result.event_coin.ecoin_count);

		if (result.levelup_bonus != null)
		{
			foreach (int level in result.levelup_bonus)
			{
				lordUser.SetLevelupPackageRewardReceived(level);
			}
		}

		// The rest of the lord's data is asked for in one batch; each reply moves the login on.
		RequestLobbyPacket();
	}

	private void OnGetMyMasteryInfo(string postString, string responseString)
	{
		Packet_GET_MY_MASTERY_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_MASTERY_INFO>(postString);
		Result_GET_MY_MASTERY_INFO result = ParseRecievePacket<Result_GET_MY_MASTERY_INFO>(packet, responseString);

		// The login-batch pattern: a failure goes through ProcessLoginReply, which still moves the
		// login on, and the data is skipped.
		if (ProcessLoginReply(result) == false)
			return;

		if (result.masteries != null)
		{
			foreach (MasteryInfo masteryInfo in result.masteries)
			{
				LordUserManager.instance.lordData.lordMasteryPower.UpdateActiveMastery(masteryInfo);
			}
		}

		// Asked again after a reset in the lobby: the mastery window starts over from the new levels.
		if (GameApp.instance.gameSceneType != GameSceneType.TITLE)
		{
			// Outside the title scene, this reply answers the re-request of OnResetMastery, so the
			// upgrade controller is rebuilt from the new levels.
			LordMasteryUpgradeController.instance.Init();
			EventGenerator.instance.UpdateMasteryController(LordSkillMsteryEventType.Init);
		}

		// Called on success as well, so each reply of the batch moves the login on exactly one
		// step whichever way it went.
		networkContentHelper.ProcessLogin();
	}

	private void OnGetMyCreatureInfo(string postString, string responseString)
	{
		Packet_GET_MY_CREATURE_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_CREATURE_INFO>(postString);
		Result_GET_MY_CREATURE_INFO result = ParseRecievePacket<Result_GET_MY_CREATURE_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.creatures != null)
		{
			foreach (CreatureInfo creatureInfo in result.creatures)
			{
				// A creature already held is updated in place and a new one is added, so asking
				// again does not make a second entry for the same crs_idx.
				if (InventoryCreatureManager.instance.GetItem(creatureInfo.crs_idx) != null)
					InventoryCreatureManager.instance.UpdateItem(creatureInfo.crs_idx, creatureInfo);
				else
					InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(creatureInfo, LordType.Game));
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetMyMonsterInfo(string postString, string responseString)
	{
		Packet_GET_MY_MONSTER_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_MONSTER_INFO>(postString);
		Result_GET_MY_MONSTER_INFO result = ParseRecievePacket<Result_GET_MY_MONSTER_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.monsters != null)
		{
			for (int i = 0; i < result.monsters.Count; ++i)
			{
				// Each monster in the reply is added as a new inventory entry.
				InventoryMonsterManager.instance.AddItem(new InventoryMonsterData(result.monsters[i]));
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetMyEquipmentInfo(string postString, string responseString)
	{
		Packet_GET_MY_EQUIPMENT_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_EQUIPMENT_INFO>(postString);
		Result_GET_MY_EQUIPMENT_INFO result = ParseRecievePacket<Result_GET_MY_EQUIPMENT_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.equipments != null)
		{
			foreach (EquipmentInfo equipmentInfo in result.equipments)
			{
				// Update when the equip_idx is already held, add otherwise, as with creatures.
				if (InventoryEquipmentManager.instance.GetItem(equipmentInfo.equip_idx) != null)
					InventoryEquipmentManager.instance.UpdateItem(equipmentInfo);
				else
					InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(equipmentInfo));
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetMyItemInfo(string postString, string responseString)
	{
		Packet_GET_MY_ITEM_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_ITEM_INFO>(postString);
		Result_GET_MY_ITEM_INFO result = ParseRecievePacket<Result_GET_MY_ITEM_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.items != null)
		{
			for (int i = 0; i < result.items.Count; ++i)
			{
				// Every item goes through UpdateItem, held or not; no separate add is made here.
				InventoryItemManager.instance.UpdateItem(result.items[i]);
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetMyCostumeInfo(string postString, string responseString)
	{
		Packet_GET_MY_COSTUME_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_COSTUME_INFO>(postString);
		Result_GET_MY_COSTUME_INFO result = ParseRecievePacket<Result_GET_MY_COSTUME_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.costumes != null)
		{
			foreach (CostumeInfo costumeInfo in result.costumes)
			{
				// Update when the costume_idx is already held, add otherwise.
				if (InventoryCostumeManager.instance.GetItem(costumeInfo.costume_idx) != null)
					InventoryCostumeManager.instance.UpdateItem(costumeInfo);
				else
					InventoryCostumeManager.instance.AddItem(new InventoryCostumeData(costumeInfo));
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetMySoulGearInfo(string postString, string responseString)
	{
		Packet_GET_MY_SOULGEAR_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_SOULGEAR_INFO>(postString);
		Result_GET_MY_SOULGEAR_INFO result = ParseRecievePacket<Result_GET_MY_SOULGEAR_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.soulgears != null)
		{
			foreach (SoulGearInfo soulGearInfo in result.soulgears)
			{
				// Soul gears always go through UpdateItem, whether or not they are held.
				InventorySoulGearManager.instance.UpdateItem(soulGearInfo);
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetAttackTeam(string postString, string responseString)
	{
		Packet_GET_ATTACK_TEAM packet = UtilFunc.JsonDeserialize<Packet_GET_ATTACK_TEAM>(postString);
		Result_GET_ATTACK_TEAM result = ParseRecievePacket<Result_GET_ATTACK_TEAM>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		// The slot in play comes from the reply's own type and is cast to int.
		AttackTeamManager.instance.playedTeamIndex = (int)result.active_slot;

		// attack_teams is a flat array of 5 members per team, as in OnSaveAttackTeam.
		if (result.attack_teams != null)
		{
			for (int attackTeam = 0; attackTeam < (int)AttackTeamType.MAX; attackTeam++)
			{
				for (int memberPos = 0; memberPos < 5; memberPos++)
				{
					// Team t, member m sits at index t*5+m; for example, team 1 member 2 is index
					// 7. A short array ends the current team at its end, and every later team
					// breaks at once, because its indexes are larger still.
					int index = (attackTeam * 5) + memberPos;
					if (index >= result.attack_teams.Length)
						break;

					AttackTeamManager.instance.SetMember(attackTeam, memberPos, result.attack_teams[index]);
				}
			}
		}

		if (result.attack_team_name != null)
		{
			// Team names arrive keyed by team position as short values.
			foreach (KeyValuePair<short, string> teamName in result.attack_team_name)
			{
				AttackTeamManager.instance.SetTeamName(teamName.Key, teamName.Value);
			}
		}

		EventGenerator.instance.UpdateAttackTeam();
		networkContentHelper.ProcessLogin();
	}

	private void OnSetAttackTeamName(string postString, string responseString)
	{
		Packet_SET_ATTACK_TEAM_NAME packet = UtilFunc.JsonDeserialize<Packet_SET_ATTACK_TEAM_NAME>(postString);
		Result_SET_ATTACK_TEAM_NAME result = ParseRecievePacket<Result_SET_ATTACK_TEAM_NAME>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The reply carries nothing; the name sent is the one kept.
		AttackTeamManager.instance.SetTeamName(packet.team_pos, packet.team_name);
		// The team windows redraw from AttackTeamManager, which now holds the name that was sent.
		EventGenerator.instance.UpdateAttackTeam();
	}

	private void OnUpdateStamina(string postString, string responseString)
	{
		Packet_UPDATE_STAMINA_TIME packet = UtilFunc.JsonDeserialize<Packet_UPDATE_STAMINA_TIME>(postString);
		Result_UPDATE_STAMINA_TIME result = ParseRecievePacket<Result_UPDATE_STAMINA_TIME>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		LordUser lordUser = LordUserManager.instance.lordUser;
		lordUser.SetStamina(result.left_stamina, result.max_stamina);
		// The refill timer is set only while stamina is below its maximum; at full stamina, the
		// timer keeps whatever value it had.
		if (result.left_stamina < result.max_stamina)
			lordUser.leftTimeUpdateStamina = result.left_seconds;
		EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina);

		networkContentHelper.ProcessLogin();
	}

	private void OnGetDungeonClear(string postString, string responseString)
	{
		Packet_GET_CLEAR_STAGE packet = UtilFunc.JsonDeserialize<Packet_GET_CLEAR_STAGE>(postString);
		Result_GET_CLEAR_STAGE result = ParseRecievePacket<Result_GET_CLEAR_STAGE>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		// The clear record is replaced by the reply's, and the clear counts are announced before
		// the login moves on.
		DungeonManager.instance.SetClearStageInfo(result.clear_stage_info);

		EventGenerator.instance.DungeonEvent(DungeonEvent.UpdateDungeonClearCount);
		networkContentHelper.ProcessLogin();
	}

	private void OnGetMyReadSubStory(string postString, string responseString)
	{
		Packet_GET_MY_READ_SUB_STORY_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_READ_SUB_STORY_INFO>(postString);
		Result_GET_MY_READ_SUB_STORY_INFO result = ParseRecievePacket<Result_GET_MY_READ_SUB_STORY_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.read_sub_stories != null)
		{
			foreach (ReadSubStoryInfo readInfo in result.read_sub_stories)
			{
				SubScenarioClearManager.instance.VerifyStoryListData(readInfo);
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetOnTimeEventTable(string postString, string responseString)
	{
		Packet_GET_EVENT_TABLE packet = UtilFunc.JsonDeserialize<Packet_GET_EVENT_TABLE>(postString);
		Result_GET_EVENT_TABLE result = ParseRecievePacket<Result_GET_EVENT_TABLE>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		// The event tables are set first and the next event time is built from them, so the order
		// of these two calls matters.
		EventManager.instance.SetGameEventTables(result.event_tables);
		EventManager.instance.BuildNextEventTime();

		networkContentHelper.ProcessLogin();
	}

	private void OnGetEventReward(string postString, string responseString)
	{
		Packet_GET_EVENT_REWARD packet = UtilFunc.JsonDeserialize<Packet_GET_EVENT_REWARD>(postString);
		Result_GET_EVENT_REWARD result = ParseRecievePacket<Result_GET_EVENT_REWARD>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		// Kept on this object for the event reward window, which reads isReceivedEventReward and
		// eventRewardLeftSeconds.
		isReceivedEventReward = result.received_reward;
		eventRewardLeftSeconds = result.left_time;

		networkContentHelper.ProcessLogin();
	}

	/// <summary>
	/// The event reward of the day: whether it was taken and the seconds until the next one.
	/// </summary>
	public bool isReceivedEventReward { get; private set; }
	public int eventRewardLeftSeconds { get; private set; }

	private void OnGetClearTutorial(string postString, string responseString)
	{
		Packet_GET_CLEAR_TUTORIAL packet = UtilFunc.JsonDeserialize<Packet_GET_CLEAR_TUTORIAL>(postString);
		Result_GET_CLEAR_TUTORIAL result = ParseRecievePacket<Result_GET_CLEAR_TUTORIAL>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.clear_tutorials != null)
		{
			foreach (string clearTutorial in result.clear_tutorials)
			{
				int tutorialCode;
				// Codes that are not numbers are skipped, and a tutorial already marked clear is
				// not set a second time.
				if (int.TryParse(clearTutorial, out tutorialCode) && TutorialManager.instance.IsGetTutorialClear((TutorialNumbering)tutorialCode) == false)
					TutorialManager.instance.SetTutorialClear((TutorialNumbering)tutorialCode);
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetMyExpeditionInfo(string postString, string responseString)
	{
		Packet_GET_MY_EXPEDITION_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MY_EXPEDITION_INFO>(postString);
		Result_GET_MY_EXPEDITION_INFO result = ParseRecievePacket<Result_GET_MY_EXPEDITION_INFO>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.expeditions != null)
		{
			foreach (ExpeditionGroupInfo expeditionGroupInfo in result.expeditions)
			{
				ExpeditionManager.instance.UpdateExpedition(expeditionGroupInfo);
			}
		}

		networkContentHelper.ProcessLogin();
	}

	private void OnGetFriendList(string postString, string responseString)
	{
		Packet_GET_FRIEND_LIST packet = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_LIST>(postString);
		Result_GET_FRIEND_LIST result = ParseRecievePacket<Result_GET_FRIEND_LIST>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		// The game friend list is emptied first, so the reply replaces it instead of adding to it.
		FriendManager.instance.Clear(FriendType.Game);
		if (result.friend_lists != null)
		{
			foreach (LordFriend lordFriend in result.friend_lists)
			{
				FriendManager.instance.AddFriend(FriendType.Game, new FriendInfo(lordFriend, FriendType.Game));
			}
		}

		// Only the permanent achievements are checked; this reply carries no daily one.
		NotifyAchievements(false, null, result.permanent_achieve_arr);

		EventGenerator.instance.UpdateFriend(FriendEventType.UpdateGameList);
		networkContentHelper.ProcessLogin();
	}

	private void OnGetFriendReqList(string postString, string responseString)
	{
		Packet_GET_FRIEND_REQ_LIST packet = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_REQ_LIST>(postString);
		Result_GET_FRIEND_REQ_LIST result = ParseRecievePacket<Result_GET_FRIEND_REQ_LIST>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		// The list of friend requests is emptied first and then refilled from the reply.
		FriendManager.instance.Clear(FriendType.MakeFriend);
		if (result.friend_req_lists != null)
		{
			foreach (LordFriend lordFriend in result.friend_req_lists)
			{
				FriendManager.instance.AddFriend(FriendType.MakeFriend, new FriendInfo(lordFriend, FriendType.MakeFriend));
			}
		}

		EventGenerator.instance.UpdateFriend(FriendEventType.UpdateMakeFriendList);
		networkContentHelper.ProcessLogin();
	}
	#endregion

	#region Mastery & Creature
	/// <summary>
	/// The ten results of the last ten-time potential draw, until one is chosen.
	/// </summary>
	public PotentialMultiInfo potentialMultiInfo { get; private set; }

	private void OnOpenMastery(string postString, string responseString)
	{
		Packet_OPEN_MASTERY packet = UtilFunc.JsonDeserialize<Packet_OPEN_MASTERY>(postString);
		Result_OPEN_MASTERY result = ParseRecievePacket<Result_OPEN_MASTERY>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The learn controller gets both the lord data and the learned mastery and applies them
		// itself; nothing else is written here.
		LordMasteryUpgradeController.instance.ExcuteLearnMastery(result.lord_info, result.mastery_info);
	}

	private void OnResetMastery(string postString, string responseString)
	{
		Packet_RESET_MASTERY packet = UtilFunc.JsonDeserialize<Packet_RESET_MASTERY>(postString);
		Result_RESET_MASTERY result = ParseRecievePacket<Result_RESET_MASTERY>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The cost of the reset arrives as the lord data and is applied before the masteries are
		// asked for again.
		ApplyLordInfo(result.lord_info);
		NotifyAchievements(false, null, result.permanent_achieve_arr);

		// The reply holds no mastery list, so the lord's masteries are asked for again.
		SendGetMyMasteryInfo(-1L);
	}

	/// <summary>
	/// A potential change only touches the creature it belongs to: its potential is replaced and
	/// the creature inventory is told.
	/// </summary>
	private void ApplyPotential(long creatureInstanceID, PotentialInfo potentialInfo, CreatureInventoryEventType eventType, bool isSuccess = true)
	{
		// A creature that is not held, or a null potential, skips the update, but the event is
		// still raised, with isSuccess as given.
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(creatureInstanceID);
		if (creature != null && potentialInfo != null)
		{
			creature.UpdatePotential(potentialInfo);
		}

		EventGenerator.instance.UpdateInventoryCreature(eventType, creatureInstanceID, isSuccess);
	}

	private void OnPotentialRenovate(string postString, string responseString)
	{
		Packet_GRADEUP_CREATURE packet = UtilFunc.JsonDeserialize<Packet_GRADEUP_CREATURE>(postString);
		Result_GRADEUP_CREATURE result = ParseRecievePacket<Result_GRADEUP_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			// The failure event names the creature of the request, so its listeners learn the
			// upgrade did not go through.
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialFailUpgrade, packet.origin_idx, false);
			return;
		}

		ApplyLordInfo(result.lord_info);
		if (result.potential_info != null)
			SetCreatureUpgradeResult(packet.origin_idx, -1, new List<PotentialInfo>() { result.potential_info });
		ApplyPotential(packet.origin_idx, result.potential_info, CreatureInventoryEventType.PotentialUpgrade);
		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, result.permanent_achieve_arr);
	}

	private void OnPotential10Renovate(string postString, string responseString)
	{
		Packet_GRADEUP_MULTI_CREATURE packet = UtilFunc.JsonDeserialize<Packet_GRADEUP_MULTI_CREATURE>(postString);
		Result_GRADEUP_MULTI_CREATURE result = ParseRecievePacket<Result_GRADEUP_MULTI_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialFailUpgrade, packet.origin_idx, false);
			return;
		}

		ApplyLordInfo(result.lord_info);

		// Ten results wait for the player's choice; the creature keeps its potential until then.
		potentialMultiInfo = result.potential_info;
		SetCreatureUpgradeResult(packet.origin_idx, result.potential_info);

		// The creature's own potential is not touched here; the event only tells the listeners
		// that ten results are waiting.
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgrade, packet.origin_idx, true);
		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, result.permanent_achieve_arr);
	}

	private void OnGetPotentialMultiListForRestore(string postString, string responseString)
	{
		Packet_GET_GRADEUP_MULTI_CREATURE packet = UtilFunc.JsonDeserialize<Packet_GET_GRADEUP_MULTI_CREATURE>(postString);
		Result_GET_GRADEUP_MULTI_CREATURE result = ParseRecievePacket<Result_GET_GRADEUP_MULTI_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			// The lobby waits for this reply before its next check.
			EventGenerator.instance.UpdatePotentialRestore(PotentialRestoreResultType.RestoreNonExist);
			return;
		}

		// A ten-result draw left without a choice is taken up again.
		potentialMultiInfo = result.potential_info;
		if (result.potential_info != null)
		{
			// The creature comes from the stored draw's crs_idx, because this request does not
			// name one.
			SetCreatureUpgradeResult(result.potential_info.crs_idx, result.potential_info);
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgrade, result.potential_info.crs_idx, true);
		}

		// The lobby learns whether a draw was waiting, whatever it turned out to be.
		EventGenerator.instance.UpdatePotentialRestore(result.potential_info != null ? PotentialRestoreResultType.RestoreExist : PotentialRestoreResultType.RestoreNonExist);
	}

	/// <summary>
	/// The ten candidates of a ten-times upgrade, each with the kind, phase and level of the draw.
	/// </summary>
	private void SetCreatureUpgradeResult(long creatureInstanceID, PotentialMultiInfo multiInfo)
	{
		// A null draw clears the kept result, so no earlier upgrade is shown by mistake.
		if (multiInfo == null)
		{
			ItemTransfromResultContainer.instance.creatureUpgradeResult.Clear();
			return;
		}

		// The ten code fields are read in order: position i of the list holds pt_code(i+1).
		int[] codes = new int[] { multiInfo.pt_code1, multiInfo.pt_code2, multiInfo.pt_code3, multiInfo.pt_code4, multiInfo.pt_code5,
			multiInfo.pt_code6, multiInfo.pt_code7, multiInfo.pt_code8, multiInfo.pt_code9, multiInfo.pt_code10 };

		List<PotentialInfo> afterInfos = new List<PotentialInfo>();
		foreach (int code in codes)
		{
			PotentialInfo info = new PotentialInfo();
			info.pt_no = multiInfo.pt_no;
			info.pt_code = code;
			info.pt_phase = multiInfo.pt_phase;
			info.pt_level = multiInfo.pt_level;
			afterInfos.Add(info);
		}

		// Every candidate shares the draw's pt_no, phase and level and differs only in pt_code;
		// the draw's idx is kept as the multi id.
		SetCreatureUpgradeResult(creatureInstanceID, multiInfo.idx, afterInfos);
	}

	/// <summary>
	/// Keeps a potential upgrade for its result window: the creature's potential of that kind as
	/// it is now, the potentials after (one, or ten to choose from) and the creature's combat power
	/// with each. Called before the creature takes a new potential.
	/// </summary>
	private void SetCreatureUpgradeResult(long creatureInstanceID, long potentialMultiID, List<PotentialInfo> afterInfos)
	{
		CreatureUpgradeResult upgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
		// Cleared first, so a creature that is not held, or an empty list, leaves an empty result
		// instead of the previous one.
		upgradeResult.Clear();

		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(creatureInstanceID);
		if (creature == null || afterInfos.Count == 0)
			return;

		// pt_no is 1-based: a pt_no of 1 is potentials[0].
		int potentialNo = afterInfos[0].pt_no - 1;
		PotentialData beforePotential = new PotentialData();
		// A pt_no outside the creature's potentials leaves beforePotential as a fresh
		// PotentialData, worth whatever GetCombatPowerOfPotential gives it.
		if (potentialNo >= 0 && potentialNo < creature.potentials.Length)
			beforePotential.DeepCopy(creature.potentials[potentialNo]);

		upgradeResult.SetBeforeBaseCreature(creature, beforePotential);
		upgradeResult.potentialMulitiID = potentialMultiID;

		// Computed once, before the loop, while the creature still has its current potential.
		int beforeCombatPower = GameRule.GetCombatPower(creature);
		int beforePotentialCombatPower = GameRule.GetCombatPowerOfPotential(beforePotential);
		upgradeResult.beforeCombatPower = beforeCombatPower;

		// One after-potential and one combat power per candidate, in the order of afterInfos. For
		// example, a power of 1000 with 150 from the old potential and a candidate worth 200 gives
		// 1000 - 150 + 200 = 1050.
		foreach (PotentialInfo info in afterInfos)
		{
			PotentialData afterPotential = new PotentialData();
			afterPotential.CopyPotential(info);
			upgradeResult.SetAfterBaseCreature(afterPotential);

			// The creature's power with this potential in place of the one before.
			upgradeResult.afterCombatPower.Add(beforeCombatPower - beforePotentialCombatPower + GameRule.GetCombatPowerOfPotential(afterPotential));
		}
	}

	private void OnSelectPotentailGradeUpCreature(string postString, string responseString)
	{
		Packet_SELECT_GRADEUP_CREATURE packet = UtilFunc.JsonDeserialize<Packet_SELECT_GRADEUP_CREATURE>(postString);
		Result_SELECT_GRADEUP_CREATURE result = ParseRecievePacket<Result_SELECT_GRADEUP_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The chosen single result replaces the creature's potential.
		ApplyPotential(packet.crs_idx, result.potential_info, CreatureInventoryEventType.PotentialUpgradeSelect);
	}

	private void OnSelectPotentailGradeUp10Creature(string postString, string responseString)
	{
		Packet_SELECT_GRADEUP_MULTI_CREATURE packet = UtilFunc.JsonDeserialize<Packet_SELECT_GRADEUP_MULTI_CREATURE>(postString);
		Result_SELECT_GRADEUP_MULTI_CREATURE result = ParseRecievePacket<Result_SELECT_GRADEUP_MULTI_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The ten-result draw is dropped once the server has accepted the choice.
		potentialMultiInfo = null;

		ApplyPotential(packet.crs_idx, result.potential_info, CreatureInventoryEventType.PotentialUpgradeSelect);
	}

	private void OnRollbackGradeUpCreature(string postString, string responseString)
	{
		Packet_ROLLBACK_GRADEUP_CREATURE packet = UtilFunc.JsonDeserialize<Packet_ROLLBACK_GRADEUP_CREATURE>(postString);
		Result_ROLLBACK_GRADEUP_CREATURE result = ParseRecievePacket<Result_ROLLBACK_GRADEUP_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The rollback reply's potential, in the field result.potential, replaces the current one.
		ApplyPotential(packet.crs_idx, result.potential, CreatureInventoryEventType.PotentialUpgradeRollback);
	}

	private void OnUnlockPotential(string postString, string responseString)
	{
		Packet_UNLOCK_POTENTIAL packet = UtilFunc.JsonDeserialize<Packet_UNLOCK_POTENTIAL>(postString);
		Result_UNLOCK_POTENTIAL result = ParseRecievePacket<Result_UNLOCK_POTENTIAL>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Only the mana stone is sent; every other lord field keeps its not-sent value.
		ApplyLordValue(info => info.manastone = result.left_manastone);

		ApplyPotential(packet.origin_idx, result.potential, CreatureInventoryEventType.UnlockPotentialSlot);
	}

	private void OnUpgradePotentialSlot(string postString, string responseString)
	{
		Packet_UPGRADE_POTENTIAL_SLOT packet = UtilFunc.JsonDeserialize<Packet_UPGRADE_POTENTIAL_SLOT>(postString);
		Result_UPGRADE_POTENTIAL_SLOT result = ParseRecievePacket<Result_UPGRADE_POTENTIAL_SLOT>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		ApplyLordValue(info => info.manastone = result.left_manastone);

		ApplyPotential(packet.origin_idx, result.potential, CreatureInventoryEventType.UpgradePotentialSlot);
	}

	private void OnSumExpCreature(string postString, string responseString)
	{
		Packet_SUMEXP_CREATURE packet = UtilFunc.JsonDeserialize<Packet_SUMEXP_CREATURE>(postString);
		Result_SUMEXP_CREATURE result = ParseRecievePacket<Result_SUMEXP_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.ComposeEXP, packet.origin_idx, false);
			return;
		}

		// The material monsters are used up.
		if (packet.stuff_idx_list != null)
		{
			foreach (long stuffIdx in packet.stuff_idx_list)
			{
				InventoryMonsterManager.instance.RemoveItem(stuffIdx);
			}
		}

		// The compose result (its grade and the hero before and after) is kept for its display.
		CreatureEXPResult expResult = ItemTransfromResultContainer.instance.creatureEXPResult;
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(packet.origin_idx);
		// The same creature object is passed before and after the UpdateItem below, so the
		// placement of the two calls around that update is what separates the "before" state from
		// the "after" state.
		expResult.SetPostBaseCreature(creature);
		// The compose grade arrives as a number and is cast to ResultType.
		expResult.resultType = (ResultType)result.s_result;

		if (result.creature != null)
			InventoryCreatureManager.instance.UpdateItem(result.creature.crs_idx, result.creature);
		expResult.SetCurrentBaseCreature(creature);

		// Both kinds of gold left are applied together in one lord update.
		ApplyLordValue(info => { info.gold = result.left_gold; info.cash_gold = result.left_cash_gold; });

		NotifyAchievements(false, null, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.ComposeEXP, packet.origin_idx, true);
	}

	private void OnSkillLevelupCreature(string postString, string responseString)
	{
		Packet_SKILL_LEVELUP_CREATURE packet = UtilFunc.JsonDeserialize<Packet_SKILL_LEVELUP_CREATURE>(postString);
		Result_SKILL_LEVELUP_CREATURE result = ParseRecievePacket<Result_SKILL_LEVELUP_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		if (result.creature != null)
			InventoryCreatureManager.instance.UpdateItem(result.creature.crs_idx, result.creature);

		if (result.gene_info != null)
			GeneDataManager.instance.UpdateGene(result.gene_info);

		if (result.item_info != null)
		{
			InventoryItemManager.instance.UpdateItem(result.item_info);
			EventGenerator.instance.UpdateItem(DataFunc.ConvertHexU32(result.item_info.item_code));
		}

		// -1 stands for "no creature" in the event when the reply carries none.
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.OpenFirstSkill, result.creature != null ? result.creature.crs_idx : -1, true);
		GuideQuestManager.instance.SkillLevelUpQuest(result.creature);
	}

	private void OnRebirthCreature(string postString, string responseString)
	{
		Packet_REBIRTH_CREATURE packet = UtilFunc.JsonDeserialize<Packet_REBIRTH_CREATURE>(postString);
		Result_REBIRTH_CREATURE result = ParseRecievePacket<Result_REBIRTH_CREATURE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.Rebirth, packet.crs_idx, false);
			return;
		}

		// Material monsters named in the reply, not in the packet, leave the monster inventory.
		if (result.stuff_idx != null)
		{
			foreach (long stuffIdx in result.stuff_idx)
			{
				InventoryMonsterManager.instance.RemoveItem(stuffIdx);
			}
		}

		if (result.rebirth_creature != null)
			ApplyRebirthCreature(result.rebirth_creature);

		ApplyLordInfo(result.lord_info);
		NotifyAchievements(false, null, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.Rebirth, packet.crs_idx, true);
	}

	private void OnInstantlyRebirthCreature(string postString, string responseString)
	{
		Packet_REBIRTH_CREATURE_USE_ITEM packet = UtilFunc.JsonDeserialize<Packet_REBIRTH_CREATURE_USE_ITEM>(postString);
		Result_REBIRTH_CREATURE_USE_ITEM result = ParseRecievePacket<Result_REBIRTH_CREATURE_USE_ITEM>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.Rebirth, packet.crs_idx, false);
			return;
		}

		if (result.creature != null)
			ApplyRebirthCreature(result.creature);

		ApplyItems(result.item_list);
		NotifyAchievements(false, null, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.Rebirth, packet.crs_idx, true);
	}

	/// <summary>
	/// Applies the reborn creature and keeps its stats before and after for the rebirth result
	/// popup. The last rebirth (the fourth) is announced in the chat.
	/// </summary>
	private void ApplyRebirthCreature(CreatureInfo creatureInfo)
	{
		// The "before" state is taken from the held creature, then the reply's values go in, then
		// the creature is read again for the "after" state; a creature that is not held gives null
		// to both calls and no announcement.
		CreatureRebirthResult rebirthResult = ItemTransfromResultContainer.instance.creatureRebirthResult;
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(creatureInfo.crs_idx);
		rebirthResult.SetBeforeCreature(creature);

		InventoryCreatureManager.instance.UpdateItem(creatureInfo.crs_idx, creatureInfo);

		creature = InventoryCreatureManager.instance.GetItem(creatureInfo.crs_idx);
		rebirthResult.SetAfterCreature(creature);

		if (creature != null && creature.rebirthCount == 4)
			EventGenerator.instance.UpdateRebirthMaxAlram(creature.dataId);
	}
	#endregion

	#region Equipment
	private void OnGradeUpEquipment(string postString, string responseString)
	{
		Packet_GRADEUP_EQUIPMENT packet = UtilFunc.JsonDeserialize<Packet_GRADEUP_EQUIPMENT>(postString);
		Result_GRADEUP_EQUIPMENT result = ParseRecievePacket<Result_GRADEUP_EQUIPMENT>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Upgrade, packet.base_idx, false);
			return;
		}

		// Both kinds of gold left are applied before the equipment is updated.
		ApplyLordValue(info => { info.gold = result.left_gold; info.cash_gold = result.left_cash_gold; });

		if (result.equipment != null)
			InventoryEquipmentManager.instance.UpdateItem(result.equipment);

		if (result.event_coin != null)
			ApplyEventCoin(result.event_coin);

		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, result.permanent_achieve_arr);
		// A reply without an error can still report a failed upgrade through is_success, which
		// this event passes on.
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Upgrade, packet.base_idx, result.is_success);
	}

	private void OnSmeltEquipment(string postString, string responseString)
	{
		Packet_SMELT_EQUIPMENT packet = UtilFunc.JsonDeserialize<Packet_SMELT_EQUIPMENT>(postString);
		Result_SMELT_EQUIPMENT result = ParseRecievePacket<Result_SMELT_EQUIPMENT>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Smelt, packet.base_idx, false);
			return;
		}

		ApplyLordInfo(result.lord_info);

		// The smelt direction shows the equipment as it was, the material spent and the
		// equipment as it is now.
		EquipmentSmeltResult smeltResult = ItemTransfromResultContainer.instance.equipmentSmeltResult;
		// Cleared before use, so fields this reply does not fill are not left over from an earlier
		// smelt.
		smeltResult.Clear();
		InventoryEquipmentData baseEquipment = InventoryEquipmentManager.instance.GetItem(packet.base_idx);
		// Takes the table data of the equipment as it is before the update below.
		if (baseEquipment != null)
			smeltResult.postEquipTable = baseEquipment.data;

		if (result.equipment != null)
			InventoryEquipmentManager.instance.UpdateItem(result.equipment);
		// Read again after the update, so baseEquipmentData holds the equipment as it is now.
		smeltResult.baseEquipmentData = InventoryEquipmentManager.instance.GetItem(packet.base_idx);

		if (result.metal_info != null)
		{
			int metalItemID = DataFunc.ConvertHexU32(result.metal_info.item_code);
			smeltResult.meterialItemDataID = metalItemID;
			// The material spent is the count held now minus the count left in the reply; for
			// example, holding 30 with 24 left gives 6. This must be read before UpdateItem below
			// sets the held count to 24.
			smeltResult.meterialItemCount = InventoryItemManager.instance.GetItemCount(metalItemID) - result.metal_info.item_count;

			InventoryItemManager.instance.UpdateItem(result.metal_info);
			EventGenerator.instance.UpdateItem(metalItemID);
		}

		ApplyEquipBooks(result.equip_books);
		NotifyAchievements(false, null, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Smelt, packet.base_idx, true);
	}

	private void OnSmeltMaterialCompose(string postString, string responseString)
	{
		Packet_METAL_PROCCESS packet = UtilFunc.JsonDeserialize<Packet_METAL_PROCCESS>(postString);
		Result_METAL_PROCCESS result = ParseRecievePacket<Result_METAL_PROCCESS>(packet, responseString);

		// One reply type serves both mixing and dismantling, and the posted flag picks which event
		// is raised.
		EquipInventoryEventType eventType = packet.is_decomposition ? EquipInventoryEventType.SmeltMaterialDismantle : EquipInventoryEventType.SmeltMaterialMix;

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			// -1 because this action belongs to no single piece of equipment.
			EventGenerator.instance.UpdateEquipInventory(eventType, -1, false);
			return;
		}

		ApplyLordInfo(result.lord_info);
		ApplyItems(result.metal_info);
		NotifyAchievements(false, null, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateEquipInventory(eventType, -1, true);
	}

	private void OnOptionChangeEquipment(string postString, string responseString)
	{
		Packet_EQUIPMENT_OPTION_CHANGE packet = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_OPTION_CHANGE>(postString);
		Result_EQUIPMENT_OPTION_CHANGE result = ParseRecievePacket<Result_EQUIPMENT_OPTION_CHANGE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OptionChange, packet.base_idx, false);
			return;
		}

		if (result.equipment != null)
			InventoryEquipmentManager.instance.UpdateItem(result.equipment);

		if (result.used_item != null)
		{
			InventoryItemManager.instance.UpdateItem(result.used_item);
			EventGenerator.instance.UpdateItem(DataFunc.ConvertHexU32(result.used_item.item_code));
		}

		NotifyAchievements(false, null, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OptionChange, packet.base_idx, true);
	}

	private void OnDisAssemblyEquipment(string postString, string responseString)
	{
		Packet_EQUIPMENT_DISASSEMBLE packet = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_DISASSEMBLE>(postString);
		Result_EQUIPMENT_DISASSEMBLE result = ParseRecievePacket<Result_EQUIPMENT_DISASSEMBLE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.DisAssembly, -1, false);
			return;
		}

		// The result popup shows each disassembled equipment with what it gave, so the equipment
		// is read before it leaves the inventory.
		EquipmentDisAssemblyResult disAssemblyResult = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
		// Every part of the shared result is reset, so a reply without alchemy shows no alchemy
		// pieces.
		disAssemblyResult.disassembles.Clear();
		disAssemblyResult.equipInstanceList.Clear();
		disAssemblyResult.rewardAlchemyCount = 0;
		disAssemblyResult.setModEquipInstanceID = -1;

		if (result.disassembles != null)
		{
			foreach (DisassembleReward reward in result.disassembles)
			{
				DisassemblyRewardResult rewardResult = new DisassemblyRewardResult();
				rewardResult.equip_instance_id = reward.equip_idx;
				rewardResult.reward_gold = reward.reward_gold;

				// Equipment that is not held leaves equip_id, the enchant count and the transcend
				// flag at their defaults.
				InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(reward.equip_idx);
				if (equipment != null)
				{
					rewardResult.equip_id = equipment.dataId;
					rewardResult.equip_enchant_count = equipment.enchantCount;
					rewardResult.isTranscend = equipment.IsTranscend();
				}

				// The smelt and convert rewards are filled only when they carry an item code.
				if (reward.reward_smelt_item != null && string.IsNullOrEmpty(reward.reward_smelt_item.item_code) == false)
				{
					rewardResult.smelt_item_id = DataFunc.ConvertHexU32(reward.reward_smelt_item.item_code);
					rewardResult.smelt_item_count = reward.reward_smelt_item.item_count;
				}

				if (reward.reward_convert_item != null && string.IsNullOrEmpty(reward.reward_convert_item.item_code) == false)
				{
					rewardResult.convert_item_id = DataFunc.ConvertHexU32(reward.reward_convert_item.item_code);
					rewardResult.convert_item_count = reward.reward_convert_item.item_count;
				}

				disAssemblyResult.disassembles.Add(rewardResult);
			}
		}

		// The disassembled equipment leaves the inventory; what it gave is in the items.
		if (packet.equip_list != null)
		{
			foreach (long equipIdx in packet.equip_list)
			{
				// The equipment removed is the list that was posted, not one taken from the reply.
				InventoryEquipmentManager.instance.RemoveItem(equipIdx);
			}
		}

		if (result.items != null)
		{
			// items is a map, and only its values are used.
			foreach (ItemInfo itemInfo in result.items.Values)
			{
				InventoryItemManager.instance.UpdateItem(itemInfo);
				EventGenerator.instance.UpdateItem(DataFunc.ConvertHexU32(itemInfo.item_code));
			}
		}

		// A full alchemy gauge turns into equipment, shown as stones in the result popup.
		if (result.alchemy != null)
		{
			if (result.alchemy.item != null)
				InventoryItemManager.instance.UpdateItem(result.alchemy.item);

			if (result.alchemy.set_equipments_count != null)
				LordUserManager.instance.lordUser.SetAlcemySetCount(result.alchemy.set_equipments_count.grade, result.alchemy.set_equipments_count.current_count);

			if (result.alchemy.equipments != null)
			{
				foreach (EquipmentInfo equipmentInfo in result.alchemy.equipments)
				{
					InventoryEquipmentData equipment = new InventoryEquipmentData(equipmentInfo);
					InventoryEquipmentManager.instance.AddItem(equipment);
					// Each alchemy piece is added, marked as newly obtained and listed by instance
					// id for the popup.
					InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipment.instanceId);
					disAssemblyResult.equipInstanceList.Add(equipment.instanceId);
				}
				// Set only when the list is present; otherwise it stays 0 from the reset above.
				disAssemblyResult.rewardAlchemyCount = disAssemblyResult.equipInstanceList.Count;
			}

			disAssemblyResult.setModEquipInstanceID = result.alchemy.set_equipment_index;
		}

		// The lord data and the equipment books come after the inventories have been settled.
		ApplyLordInfo(result.lord_info);
		ApplyEquipBooks(result.equip_books);
		NotifyAchievements(false, null, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.DisAssembly, -1, true);
	}

	private void OnEquipmentDivert(string postString, string responseString)
	{
		Packet_EQUIPMENT_DIVERT packet = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_DIVERT>(postString);
		Result_EQUIPMENT_DIVERT result = ParseRecievePacket<Result_EQUIPMENT_DIVERT>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Divert, packet.base_idx, false);
			return;
		}

		if (result.item_used != null)
		{
			InventoryItemManager.instance.UpdateItem(result.item_used);
			EventGenerator.instance.UpdateItem(DataFunc.ConvertHexU32(result.item_used.item_code));
		}

		// Both kinds of divert end in ApplyDivertedEquipment, which raises the one Divert event.
		ApplyDivertedEquipment(result.equip_divert, result.equip_books);
	}

	private void OnEquipmentJPDivert(string postString, string responseString)
	{
		Packet_EQUIPMENT_DIVERT_JP packet = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_DIVERT_JP>(postString);
		Result_EQUIPMENT_DIVERT_JP result = ParseRecievePacket<Result_EQUIPMENT_DIVERT_JP>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Divert, -1, false);
			return;
		}

		// The pieces put together are used up, and the piece made from them is added.
		List<long> usedEquipments = result.base_idxs ?? packet.base_idxs;
		if (usedEquipments != null)
		{
			foreach (long equipIdx in usedEquipments)
			{
				InventoryEquipmentManager.instance.RemoveItem(equipIdx);
			}
		}

		ApplyDivertedEquipment(result.equip_divert, result.equip_books);
	}

	private void ApplyDivertedEquipment(EquipmentInfo divertedEquipment, List<EquipBook> equipBooks)
	{
		// -1 goes out in the event when the reply names no equipment.
		long instanceID = -1;

		if (divertedEquipment != null)
		{
			instanceID = divertedEquipment.equip_idx;

			// Update when the equip_idx is held, add otherwise.
			if (InventoryEquipmentManager.instance.GetItem(divertedEquipment.equip_idx) != null)
				InventoryEquipmentManager.instance.UpdateItem(divertedEquipment);
			else
				InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(divertedEquipment));
		}

		ApplyEquipBooks(equipBooks);
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Divert, instanceID, true);
	}

	/// <summary>
	/// Announces a soul gear in the chat channel.
	/// </summary>
	public void ChattingSendSoulGear(SoulGearGoodsGetType getType, InventorySoulGearData soulGear)
	{
		// A null soul gear, or a chat that is not ready, sends nothing.
		if (soulGear == null || isReadyChatting() == false)
			return;

		SendChatSoulGear(getType, soulGear);
	}
	#endregion

	#region Dungeon
	private void OnStartGame(string postString, string responseString)
	{
		Packet_START_GAME packet = UtilFunc.JsonDeserialize<Packet_START_GAME>(postString);
		Result_START_GAME result = ParseRecievePacket<Result_START_GAME>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// The refused start gives up its key and stops repeat play, so no repeat waits on a
			// start that will not come.
			LordUserManager.instance.lordUser.dungeonKey = 0;
			RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);

			if (FriendManager.instance.isTutorialDungeonList)
				AlarmManager.instance.AlarmServerMessage(result.CMD, result, OnMessageResultStartGameNotConnectServer);
			else
				AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The start was answered, so its resend entry is dropped.
		instance.RemovePacketResend(packet.CMD);
		// The replay setting from the reply is kept on the lord before the mercenary step.
		LordUserManager.instance.lordUser.replay = result.replay;

		OnStartGameWithFriend(packet, result);
	}

	/// <summary>
	/// The first start reply hands out the dungeon key and the mercenaries offered for this dungeon;
	/// the mercenary window then lets the player pick one before the second start.
	/// </summary>
	private void OnStartGameWithFriend(Packet_START_GAME packet, Result_START_GAME result)
	{
		// The key is kept on the lord for the second start and for the battle result.
		LordUserManager.instance.lordUser.dungeonKey = result.dungeon_key;

		// Mercenaries offered for an earlier start are dropped before this list goes in.
		FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
		if (result.recommend_list != null)
		{
			foreach (LordFriend lordFriend in result.recommend_list)
			{
				FriendManager.instance.AddFriend(FriendType.DungeonRecommendMercenary, new FriendInfo(lordFriend, FriendType.DungeonRecommendMercenary));
			}
		}

		// The window is created through the event first and then fetched; if it is still not
		// there, nothing opens.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreatureSmall);

		InventoryCreatureSmallGUI mercenaryWindow = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;
		if (mercenaryWindow != null)
		{
			mercenaryWindow.SetInventoryType(SmallInventoryType.DungeonMercenary);
			mercenaryWindow.OpenWindow();
		}
	}

	private void OnMessageResultStartGameNotConnectServer(MessageBoxResult result)
	{
		// The tutorial dungeon list gives up the start and shows the dungeon list again.
		FriendManager.instance.isTutorialDungeonList = false;
		// The key of the abandoned start is dropped along with the mercenary window.
		LordUserManager.instance.lordUser.dungeonKey = 0;
		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
	}

	private void OnStartGame2nd(string postString, string responseString)
	{
		Packet_START_GAME_2ND packet = UtilFunc.JsonDeserialize<Packet_START_GAME_2ND>(postString);
		Result_START_GAME_2ND result = ParseRecievePacket<Result_START_GAME_2ND>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			LordUserManager.instance.lordUser.dungeonKey = 0;
			RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);

			// A full equipment or monster inventory asks the player to expand it instead of
			// showing the raw error.
			if (result.ERROR == ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL)
				ShopManager.instance.ProcessAskExpandEquipmentInven();
			else if (result.ERROR == ErrorCodes.ERROR_MONSTER_INVEN_FULL)
				ShopManager.instance.ProcessAskExpandMonsterInven();
			else
				AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		instance.RemovePacketResend(packet.CMD);
		OnStartGame2ndWithFriend(packet, result);
	}

	/// <summary>
	/// The second start reply spends the stamina, names the hired mercenary and the rewards the
	/// dungeon can give; the battle then starts.
	/// </summary>
	private void OnStartGame2ndWithFriend(Packet_START_GAME_2ND packet, Result_START_GAME_2ND result)
	{
		LordUser lordUser = LordUserManager.instance.lordUser;
		// Only the stamina left comes back; the maximum stays the lord's own.
		lordUser.SetStamina(result.left_stamina, lordUser.maxStamina);
		EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina);

		// The chosen friend's hero joins the battle as the mercenary.
		BattleManager.instance.tagManager.SetFriendInfoForMercenary(FriendManager.instance.GetFriend(FriendType.DungeonRecommendMercenary, packet.friend_idx));

		// A mercenary used once is not offered again today.
		if (Global.IsValidValue(packet.friend_idx) && packet.friend_idx > 0)
			FriendManager.instance.RemoveFriend(FriendType.DungeonRecommendMercenary, packet.friend_idx);

		// The rewards this dungeon can give, and whether a win box is offered, are set up before
		// the battle.
		LordUserManager.instance.dungeonClientReward.DungeonStart(result.game_reward, result.is_win_box);

		// The loading screen goes off and the start-completed event is raised; StartGameStage
		// comes last, once everything else is in place.
		GameApp.instance.LoadingGUI(false);
		EventGenerator.instance.UpdateNormalStartGameCompleted();
		GameApp.instance.StartGameStage(true);
	}

	private void OnCheckDungeonKey(string postString, string responseString)
	{
		Packet_CHECK_DUNGEON_KEY packet = UtilFunc.JsonDeserialize<Packet_CHECK_DUNGEON_KEY>(postString);
		Result_CHECK_DUNGEON_KEY result = ParseRecievePacket<Result_CHECK_DUNGEON_KEY>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// A key the server rejected cannot restore the saved battle.
			GameSnapShotSystem.instance.DestroySnapShot();
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The battle is restored with the use_reborn flag from the reply.
		GameApp.instance.RestoreGameStage(result.use_reborn);
	}

	private void OnGameResult(string postString, string responseString)
	{
		Packet_GAME_RESULT packet = UtilFunc.JsonDeserialize<Packet_GAME_RESULT>(postString);
		Result_GAME_RESULT result = ParseRecievePacket<Result_GAME_RESULT>(packet, responseString);

		// Kept for ExcuteDungeonResult, which the game-over window calls when it is ready.
		dungeonPostString = postString;
		dungeonResponseString = responseString;

		// A network failure keeps the saved game so the result can be sent again.
		if (result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			// Any answer other than a lost network, success or server error alike, deletes the ES2
			// save under Global.tagSave and the snapshot.
			ES2.Delete(Global.tagSave);
			GameSnapShotSystem.instance.DestroySnapShot();
		}

		GameOverGUI gameOverWindow = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
		// isExpectRefreshPacket marks a game-over window that is already waiting for this reply.
		if (gameOverWindow != null && gameOverWindow.isExpectRefreshPacket)
		{
			ExcuteDungeonResult();
		}
	}

	/// <summary>
	/// Returns true when the stored result was handled (rewarded, or failed for good) and false
	/// when it waits for a resend after a network failure.
	/// </summary>
	public bool ExcuteDungeonResult()
	{
		// Works only from the stored texts, so it gives the same outcome whenever it runs after
		// OnGameResult has kept them.
		Packet_GAME_RESULT packet = UtilFunc.JsonDeserialize<Packet_GAME_RESULT>(dungeonPostString);
		Result_GAME_RESULT result = ParseRecievePacket<Result_GAME_RESULT>(packet, dungeonResponseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
			{
				// The alarm's button sends the result again through FallbackSendGameResult; the
				// stored texts stay until a new reply replaces them.
				AlarmManager.instance.AlarmServerMessage(result.CMD, result, FallbackSendGameResult);
				return false;
			}

			AlarmManager.instance.AlarmServerMessage(result.CMD, result);

			// A refused result gives nothing: the key is dropped, the server reward is readied as
			// a failure and the failure event is raised.
			LordUserManager.instance.lordUser.dungeonKey = 0;
			LordUserManager.instance.dungeonServerReward.ReadyInfoOnRewardFail();
			EventGenerator.instance.DungeonEvent(DungeonEvent.FailDungeonResultData);

			// Clearing the texts marks the result as handled.
			dungeonPostString = string.Empty;
			dungeonResponseString = string.Empty;
			return true;
		}

		ExceuteDungeonReward(packet, result);

		// Statistics record only a result that was accepted and rewarded.
		GameStatistics.instance.DungeonClear();

		dungeonPostString = string.Empty;
		dungeonResponseString = string.Empty;
		return true;
	}

	/// <summary>
	/// Applies a battle result: the lord's data, the first-clear reward, creature experience, the
	/// monsters, equipment, items and genes won, the daily counts and the clear record, then the
	/// achievements; the result screen reads what was won from the dungeon server reward.
	/// isDefence and isClear mark the defence results (a cancelled defence, isClear false, gives its
	/// rewards the same way but is not recorded as a clear).
	/// </summary>
	private void ExceuteDungeonReward(Packet_GAME_RESULT_BASE packet, Result_GAME_RESULT result, bool isDefence = false, bool isClear = true)
	{
		DungeonServerReward reward = LordUserManager.instance.dungeonServerReward;
		LordUser lordUser = LordUserManager.instance.lordUser;

		// The key belonged to the finished battle and is dropped first.
		lordUser.dungeonKey = 0;

		// Gold and mana stone are read before the lord update, so the gains can be logged at the
		// end.
		int prevGold = lordUser.gold;
		int prevManaStone = lordUser.manaStone;

		ApplyLordInfo(result.lord_info);

		if (result.first_clear_reward != null)
			ApplyFirstClearReward(result.first_clear_reward);

		if (result.crs_exp_result != null)
		{
			foreach (GetCreatureExp creatureExp in result.crs_exp_result)
			{
				InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(creatureExp.crs_idx);
				if (creature == null)
					continue;

				// The status keeps the values before the battle with the experience gained; the
				// creature then takes the server's level and experience.
				int gainedExp = creatureExp.now_exp - creature.exp;
				if (creatureExp.now_level != creature.level)
					gainedExp = creatureExp.now_exp;

				// The status is recorded from the creature's pre-battle grade, experience and
				// level; only then does the creature take the server's values.
				reward.RewardCreatureStatus(creatureExp.crs_idx, creature.grade, creature.exp, creature.level, gainedExp);
				creature.level = creatureExp.now_level;
				creature.exp = creatureExp.now_exp;
			}
		}

		if (result.mon_reward_result != null)
		{
			foreach (MonsterInfo monsterInfo in result.mon_reward_result)
			{
				InventoryMonsterData monster = new InventoryMonsterData(monsterInfo);
				InventoryMonsterManager.instance.AddItem(monster);
				// Each new monster is marked as newly obtained and added to the reward record.
				InventoryMonsterManager.instance.SaveNewCreatureOptain(monster.instanceId);
				reward.RewardNewCreature(monster);
			}
		}

		if (result.equip_reward_result != null)
		{
			foreach (EquipmentInfo equipmentInfo in result.equip_reward_result)
			{
				InventoryEquipmentData equipment = new InventoryEquipmentData(equipmentInfo);
				InventoryEquipmentManager.instance.AddItem(equipment);
				InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipment.instanceId);
				reward.RewardNewEquipment(equipment);
			}
		}

		if (result.item_reward_result != null)
		{
			foreach (ItemInfo itemInfo in result.item_reward_result)
			{
				// The gain is the reply's new total minus the count held before; for example, 7
				// held and 10 in the reply records 3. This must be read before UpdateItem.
				int countBefore = InventoryItemManager.instance.GetItemCount(DataFunc.ConvertHexU32(itemInfo.item_code));
				InventoryItemData item = InventoryItemManager.instance.UpdateItem(itemInfo);
				reward.RewardNewItem(item, itemInfo.item_count - countBefore);
				EventGenerator.instance.UpdateItem(DataFunc.ConvertHexU32(itemInfo.item_code));
			}
		}

		if (result.gene_reward_result != null)
		{
			foreach (GeneInfo geneInfo in result.gene_reward_result)
			{
				// Each gene is handed to the reward record.
				reward.RewardGene(geneInfo);
			}
		}

		if (result.gene_reward_creature != null)
		{
			foreach (CreatureInfo creatureInfo in result.gene_reward_creature)
			{
				// Creatures made from genes are added to the inventory and to the reward record.
				InventoryCreatureData creature = new InventoryCreatureData(creatureInfo, LordType.Game);
				InventoryCreatureManager.instance.AddItem(creature);
				reward.RewardGeneCreature(creature);
			}
		}

		if (result.event_coin_result != null)
			ApplyEventCoin(result.event_coin_result);

		ApplyDailyCounts(result.daily_count);
		ApplyEquipBooks(result.equip_books);

		// isClear false, a cancelled defence, skips the clear record; so does a clear_stage
		// without a dungeon code.
		if (isClear && result.clear_stage != null && string.IsNullOrEmpty(result.clear_stage.dg_code) == false)
		{
			DungeonManager.instance.UpdateClearStage(result.clear_stage);
			EventGenerator.instance.DungeonEvent(DungeonEvent.UpdateDungeonClearCount);

			// The clear is recorded first: the listeners look it up.
			int clearDungeonID = DataFunc.ConvertHexU32(result.clear_stage.dg_code);
			// First-clear status comes from the first-clear reward, and is false when there is
			// none.
			bool isFirstClear = result.first_clear_reward != null && result.first_clear_reward.is_first_clear;
			EventGenerator.instance.UpdateDungeonClear(clearDungeonID, isFirstClear);

			DungeonData clearDungeonData = DungeonDataManager.GetData(clearDungeonID);
			// The alarm is raised only when the cleared dungeon is found in the table.
			if (clearDungeonData != null)
				EventGenerator.instance.UpdateDungeonClearAlram((DungeonType)clearDungeonData.dgType);
		}

		// Only increases are logged, as the difference from the values read before: 500 before and
		// 800 after logs 300.
		if (lordUser.gold > prevGold)
			GameStatistics.instance.Gold("던전", lordUser.gold - prevGold);
		if (lordUser.manaStone > prevManaStone)
			GameStatistics.instance.Manastone("던전", lordUser.manaStone - prevManaStone);

		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, result.permanent_achieve_arr);

		// The auto-used flag is reset for the next battle.
		GameConfig.instance.isUsedAuto = false;
		// Raised last, once everything has been applied, so the result screen finds the record
		// complete.
		EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);
	}

	private void ApplyFirstClearReward(FirstClearReward_forResult firstClear)
	{
		// The reward record is filled whether or not this was a first clear; only a first clear
		// goes on to add the rewards to the inventories.
		LordUserManager.instance.dungeonServerReward.RewardFirstClear(firstClear.is_first_clear,
			firstClear.reward_gold, firstClear.reward_jewelry, firstClear.reward_manastone, firstClear.reward_lord_exp, 0, (RecruitType)firstClear.recruit_type,
			firstClear.reward_creature, firstClear.reward_equipment, firstClear.reward_monster, firstClear.reward_item,
			firstClear.reward_gacha, firstClear.reward_gacha_set, firstClear.reward_gene);

		if (firstClear.is_first_clear == false)
			return;

		// Each reward is added only when it carries a valid instance id or a non-empty item code.
		if (firstClear.reward_creature != null && Global.IsValidValue(firstClear.reward_creature.crs_idx))
			InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(firstClear.reward_creature, LordType.Game));
		if (firstClear.reward_equipment != null && Global.IsValidValue(firstClear.reward_equipment.equip_idx))
			InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(firstClear.reward_equipment));
		if (firstClear.reward_monster != null && Global.IsValidValue(firstClear.reward_monster.mon_idx))
			InventoryMonsterManager.instance.AddItem(new InventoryMonsterData(firstClear.reward_monster));
		if (firstClear.reward_item != null && string.IsNullOrEmpty(firstClear.reward_item.item_code) == false)
			InventoryItemManager.instance.UpdateItem(firstClear.reward_item);
		if (firstClear.reward_gene != null)
			GeneDataManager.instance.UpdateGene(firstClear.reward_gene);
	}

	private void OnDailyDataUpdate(string postString, string responseString)
	{
		Packet_UPDATE_DAILY_DATA packet = UtilFunc.JsonDeserialize<Packet_UPDATE_DAILY_DATA>(postString);
		Result_UPDATE_DAILY_DATA result = ParseRecievePacket<Result_UPDATE_DAILY_DATA>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// A new day starts the daily counts over before the server's counts are applied.
		LimitCountManager.instance.ResetDaliyData(LimitCountPeriodType.Daily);
		ApplyDailyCounts(result.daily_counts);
		// Both the clear counts and the daily data are announced after the reset and the new
		// counts.
		EventGenerator.instance.DungeonEvent(DungeonEvent.UpdateDungeonClearCount);
		EventGenerator.instance.UpdateDailyData();
	}

	private void OnClearTutorial(string postString, string responseString)
	{
		Packet_CLEAR_TUTORIAL packet = UtilFunc.JsonDeserialize<Packet_CLEAR_TUTORIAL>(postString);
		Result_CLEAR_TUTORIAL result = ParseRecievePacket<Result_CLEAR_TUTORIAL>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The tutorial step was answered, so its resend entry is dropped.
		instance.RemovePacketResend(packet.CMD);

		ApplyLordInfo(result.lord_info);

		// The creature, potential and equipment of a step are applied by ResultTutorial and the
		// step's directing, which read them from serverReward.
		if (result.add_equip != null && Global.IsValidValue(result.add_equip.equip_idx))
			InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(result.add_equip));

		if (result.mastery_info != null)
		{
			foreach (MasteryInfo masteryInfo in result.mastery_info)
			{
				LordUserManager.instance.lordData.lordMasteryPower.UpdateActiveMastery(masteryInfo);
			}
		}

		if (result.soulgear != null)
			InventorySoulGearManager.instance.UpdateItem(result.soulgear);

		ApplyEquipBooks(result.equip_books);
		NotifyAchievements(false, null, result.permanent_achieve_arr);

		// ResultTutorial runs last, after the lord data, equipment, masteries, soul gear and books
		// are in place.
		TutorialManager.instance.ResultTutorial(packet, result);
	}

	private void ReClearGuideQuestSub(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		// OK resends the kept CLEAR_LOBBY_QUEST packet; without that entry, TryResendPacket
		// returns false and nothing is sent.
		TryResendPacket("CLEAR_LOBBY_QUEST");
	}
	#endregion

	#region Infinity Dungeon
	private void OnInfinityDungeonList(string postString, string responseString)
	{
		Packet_GET_INFINITY_LIST packet = UtilFunc.JsonDeserialize<Packet_GET_INFINITY_LIST>(postString);
		Result_GET_INFINITY_LIST result = ParseRecievePacket<Result_GET_INFINITY_LIST>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The month of the schedule; OnCheckInfinityDungeonKey and ExcuteInfinityDungeonGameResult
		// compare and record against it.
		DungeonInfinityManager.instance.yymm = result.yymm;

		// A new schedule comes with the reply and is kept on the device; otherwise the kept one
		// is used.
		if (result.is_update)
		{
			ApplyInfinitySchedule(result.system_infinity_data, result.system_infinity_stage);
			// The version of the schedule is kept beside the data saved on the device.
			DungeonInfinityManager.instance.infinityDungeonSystemListVersion = result.system_infinity_update_idx;
			EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.UpdateScheduleData, false);
		}
		else if (InfinityDungeonScheduleManager.instance.IsHaveDataCache())
		{
			InfinityDungeonScheduleManager.instance.LoadDataCacheFast();
		}

		// The schedule is loaded from whichever source was taken above.
		DungeonInfinityManager.instance.LoadInfinityDungeonSchedule();

		// Entry is allowed only when the schedule checks out; otherwise the event marks entry as
		// blocked until an update.
		if (DungeonInfinityManager.instance.VerificationInfinityDungeon())
			EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.UpdateInifnityData, true);
		else
			EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterPreventByNotUpdate, true);
	}

	/// <summary>
	/// The month's stages (map, minimap) go onto the stage table by position, as the kept copy is
	/// read back; the schedule rows (month, dungeon, stage, turns and extra levels) replace the
	/// schedule table. Both are kept on the device.
	/// </summary>
	private void ApplyInfinitySchedule(List<InfinityData> infinityDatas, List<InfinityStage> infinityStages)
	{
		if (infinityDatas != null)
		{
			InfinityDungeonData[] stageTable = InfinityDungeonDataManager.instance.data;
			// Rows are matched by position: entry i of the reply overwrites table row i, and the
			// shorter side sets the count. For example, 12 rows and 10 entries leave the last 2
			// rows unchanged.
			for (int i = 0; i < stageTable.Length && i < infinityDatas.Count; i++)
			{
				stageTable[i].stageId = DataFunc.ConvertHexU32(infinityDatas[i].stage_id);
				stageTable[i].mapPrefeb = infinityDatas[i].map_prefeb;
				stageTable[i].miNo = (byte)infinityDatas[i].mi_no;
			}
			DungeonInfinityManager.instance.SaveInfinityDungeonData();
		}

		if (infinityStages != null)
		{
			// Built fresh, one schedule per stage, and handed over whole to replace the old
			// schedule.
			InfinityDungeonSchedule[] schedules = new InfinityDungeonSchedule[infinityStages.Count];
			for (int i = 0; i < schedules.Length; i++)
			{
				InfinityStage stage = infinityStages[i];
				InfinityDungeonSchedule schedule = new InfinityDungeonSchedule();
				schedule.stageMonth = (byte)stage.stage_month;
				schedule.dgId = DataFunc.ConvertHexU32(stage.dg_code);
				schedule.stageId = DataFunc.ConvertHexU32(stage.stage_id);
				schedule.endTurn = (byte)stage.end_turn;
				schedule.extraLevel = stage.extra_level;
				schedule.extraSkillLevel = (byte)stage.extra_skill_level;
				schedule.monsterFirstTurn = (byte)stage.monster_first_turn;
				schedules[i] = schedule;
			}
			InfinityDungeonScheduleManager.instance.SetScheduleData(schedules);
			InfinityDungeonScheduleManager.instance.SaveDataCache();
		}
	}

	private void OnGetInfinityDungeonClear(string postString, string responseString)
	{
		Packet_INFINITY_CLEAR_LIST packet = UtilFunc.JsonDeserialize<Packet_INFINITY_CLEAR_LIST>(postString);
		Result_INFINITY_CLEAR_LIST result = ParseRecievePacket<Result_INFINITY_CLEAR_LIST>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		// The clear record is emptied first, so the reply replaces it.
		DungeonInfinityManager.instance.ClearInfinityClearRecord();
		if (result.clear_list != null)
		{
			foreach (InfinityClear infinityClear in result.clear_list)
			{
				DungeonInfinityManager.instance.AddDungeonClear(infinityClear);
			}
		}

		// Outside the login the list was asked for by the infinity dungeon, which enters once it
		// has the list.
		if (GameApp.instance.gameSceneType != GameSceneType.TITLE)
			EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.UpdateClearList, true);

		networkContentHelper.ProcessLogin();
	}

	private void OnInfinityDungeonRanking(string postString, string responseString)
	{
		Packet_INFINITY_RANK_LIST packet = UtilFunc.JsonDeserialize<Packet_INFINITY_RANK_LIST>(postString);
		Result_INFINITY_RANK_LIST result = ParseRecievePacket<Result_INFINITY_RANK_LIST>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Rankings are filed under the level type chosen now, not under one taken from the reply.
		DungeonInfinityLevelType levelType = DungeonInfinityManager.instance.currentInfinityLevelType;
		if (result.rank_user_list != null)
		{
			foreach (InfinityRankInfo rankInfo in result.rank_user_list)
			{
				DungeonInfinityRankingManager.instance.AddUserRankInfo(levelType, new DungeonInfinityRankInfo(rankInfo));
			}
		}

		EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.RankingRequest, false);
	}

	private void OnInfinityDungeonMyRanking(string postString, string responseString)
	{
		Packet_INFINITY_GET_MY_RANK packet = UtilFunc.JsonDeserialize<Packet_INFINITY_GET_MY_RANK>(postString);
		Result_INFINITY_GET_MY_RANK result = ParseRecievePacket<Result_INFINITY_GET_MY_RANK>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Only the rank number is kept.
		DungeonInfinityManager.instance.infinityMyRank = result.rank;
	}

	private void OnInfinityDungeonStartGame(string postString, string responseString)
	{
		Packet_INFINITY_START_GAME packet = UtilFunc.JsonDeserialize<Packet_INFINITY_START_GAME>(postString);
		Result_INFINITY_START_GAME result = ParseRecievePacket<Result_INFINITY_START_GAME>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			LordUserManager.instance.lordUser.dungeonKey = 0;
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The infinity start reply goes through the same mercenary step as a normal start.
		LordUserManager.instance.lordUser.replay = result.replay;
		OnStartGameWithFriend(packet, result);
	}

	private void OnInfinityDungeonStartGame2nd(string postString, string responseString)
	{
		Packet_INFINITY_START_GAME_2ND packet = UtilFunc.JsonDeserialize<Packet_INFINITY_START_GAME_2ND>(postString);
		Result_INFINITY_START_GAME_2ND result = ParseRecievePacket<Result_INFINITY_START_GAME_2ND>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			LordUserManager.instance.lordUser.dungeonKey = 0;
			if (result.ERROR == ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL)
				ShopManager.instance.ProcessAskExpandEquipmentInven();
			else if (result.ERROR == ErrorCodes.ERROR_MONSTER_INVEN_FULL)
				ShopManager.instance.ProcessAskExpandMonsterInven();
			else
				AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The second start then follows the normal path: stamina, mercenary, rewards, then the
		// stage starts.
		OnStartGame2ndWithFriend(packet, result);
	}

	private void OnCheckInfinityDungeonKey(string postString, string responseString)
	{
		Packet_INFINITY_CHECK_DUNGEON_KEY packet = UtilFunc.JsonDeserialize<Packet_INFINITY_CHECK_DUNGEON_KEY>(postString);
		Result_INFINITY_CHECK_DUNGEON_KEY result = ParseRecievePacket<Result_INFINITY_CHECK_DUNGEON_KEY>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			GameSnapShotSystem.instance.DestroySnapShot();
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// A battle of another month's schedule cannot be restored.
		if (result.yymm != DungeonInfinityManager.instance.yymm)
		{
			GameSnapShotSystem.instance.DestroySnapShot();
			return;
		}

		// Restored without the use_reborn argument that the normal restore passes.
		GameApp.instance.RestoreGameStage();
	}

	private void OnInfinityDungeonGameReulst(string postString, string responseString)
	{
		Packet_INFINITY_RESULT_GAME packet = UtilFunc.JsonDeserialize<Packet_INFINITY_RESULT_GAME>(postString);
		Result_GAME_RESULT result = ParseRecievePacket<Result_GAME_RESULT>(packet, responseString);

		// Stored for ExcuteInfinityDungeonGameResult in the same way OnGameResult stores a normal
		// result.
		dungeonPostString = postString;
		dungeonResponseString = responseString;

		if (result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			ES2.Delete(Global.tagSave);
			GameSnapShotSystem.instance.DestroySnapShot();
		}

		GameOverGUI gameOverWindow = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
		if (gameOverWindow != null && gameOverWindow.isExpectRefreshPacket)
		{
			ExcuteInfinityDungeonGameResult();
		}
	}

	public bool ExcuteInfinityDungeonGameResult()
	{
		Packet_INFINITY_RESULT_GAME packet = UtilFunc.JsonDeserialize<Packet_INFINITY_RESULT_GAME>(dungeonPostString);
		Result_GAME_RESULT result = ParseRecievePacket<Result_GAME_RESULT>(packet, dungeonResponseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
			{
				// The alarm's button resends the infinity result through
				// FallbackSendReqInfinityDungeonResult.
				AlarmManager.instance.AlarmServerMessage(result.CMD, result, FallbackSendReqInfinityDungeonResult);
				return false;
			}

			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			LordUserManager.instance.lordUser.dungeonKey = 0;
			EventGenerator.instance.DungeonEvent(DungeonEvent.FailDungeonResultData);

			dungeonPostString = string.Empty;
			dungeonResponseString = string.Empty;
			return true;
		}

		ExceuteDungeonReward(packet, result);

		// The clear is also added to the infinity record under the current yymm, beside the normal
		// clear record.
		if (result.clear_stage != null && string.IsNullOrEmpty(result.clear_stage.dg_code) == false)
		{
			InfinityClear infinityClear = new InfinityClear();
			infinityClear.yymm = DungeonInfinityManager.instance.yymm;
			infinityClear.dg_code = result.clear_stage.dg_code;
			DungeonInfinityManager.instance.AddDungeonClear(infinityClear);
		}

		dungeonPostString = string.Empty;
		dungeonResponseString = string.Empty;
		return true;
	}
	#endregion

	#region PVP
	private void OnGetMyPVPRankingInfo(string postString, string responseString)
	{
		Packet_GET_MY_RANKING_INFO_PVP packet = UtilFunc.JsonDeserialize<Packet_GET_MY_RANKING_INFO_PVP>(postString);
		Result_GET_MY_RANKING_INFO_PVP result = ParseRecievePacket<Result_GET_MY_RANKING_INFO_PVP>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// Both success and failure raise a PVP network event; a failure carries its error
			// code.
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRankingInfoFailed, result.ERROR);
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Rank and PVP stamina come from one reply.
		PVPManager.instance.SetMyRankInfoWithPVPStaminaInfo(result);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRankingInfoSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnUpdatePVPStaminaInfo(string postString, string responseString)
	{
		Packet_UPDATE_STAMINA_TIME_PVP packet = UtilFunc.JsonDeserialize<Packet_UPDATE_STAMINA_TIME_PVP>(postString);
		Result_UPDATE_STAMINA_TIME_PVP result = ParseRecievePacket<Result_UPDATE_STAMINA_TIME_PVP>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.UpdatePVPStaminaFailed, result.ERROR);
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		PVPManager.instance.SetMyPVPStaminaInfo(result);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.UpdatePVPStaminaSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnGetPVPTeam(string postString, string responseString)
	{
		Packet_GET_ATTACK_TEAM_PVP packet = UtilFunc.JsonDeserialize<Packet_GET_ATTACK_TEAM_PVP>(postString);
		Result_GET_ATTACK_TEAM_PVP result = ParseRecievePacket<Result_GET_ATTACK_TEAM_PVP>(packet, responseString);

		if (ProcessLoginReply(result) == false)
			return;

		if (result.pvp_attack_teams != null)
			PVPManager.instance.SetMyPVPTeam(result.pvp_attack_teams);

		networkContentHelper.ProcessLogin();
	}

	private void OnReqRegisterPVP(string postString, string responseString)
	{
		Packet_REQ_REGISTER_PVP packet = UtilFunc.JsonDeserialize<Packet_REQ_REGISTER_PVP>(postString);
		Result_REQ_REGISTER_PVP result = ParseRecievePacket<Result_REQ_REGISTER_PVP>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPTeamFailed, result.ERROR);
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The team kept is the one that was posted; the reply carries none.
		PVPManager.instance.SetMyPVPTeam(packet.pvp_attack_teams);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPTeamSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnReqPVPMatching(string postString, string responseString)
	{
		Packet_REQ_MATCHING_PVP packet = UtilFunc.JsonDeserialize<Packet_REQ_MATCHING_PVP>(postString);
		Result_REQ_MATCHING_PVP result = ParseRecievePacket<Result_REQ_MATCHING_PVP>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMatchingFailed, result.ERROR);
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The matching list and its sort order are kept together.
		PVPManager.instance.SetMyMatchingPVPTeams(result.pvp_matching_list, result.sort_type);
		// The matching can be reset again once the rematch time has come.
		double remainSeconds = (result.rematch_time - UtilFunc.GetUtcNow()).TotalSeconds;
		// A rematch time still ahead makes the reset free and passes the seconds left; a time
		// already past sets COST_PER_RESET_MATCHING. E.g. 90 seconds left gives cost 0, while -5
		// gives the full cost.
		PVPManager.instance.SetMyPVPResetMatchingInfo(remainSeconds > 0 ? 0 : PVPManager.COST_PER_RESET_MATCHING, remainSeconds);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMatchingSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnGetPVPWholeRanking(string postString, string responseString)
	{
		Packet_GET_WHOLE_RANKING_PVP packet = UtilFunc.JsonDeserialize<Packet_GET_WHOLE_RANKING_PVP>(postString);
		Result_GET_WHOLE_RANKING_PVP result = ParseRecievePacket<Result_GET_WHOLE_RANKING_PVP>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingFailed, result.ERROR);
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		if (result.ranking_list != null)
		{
			foreach (RankingList rankingList in result.ranking_list)
			{
				// Each rank is raised by one before it is stored, so a 0 in the reply is kept as
				// 1.
				rankingList.ranking_num++;
				PVPUserRankInfo userData = PVPUserRankManager.instance.GetUserRankInfo(PVPRankType.WholeRanking, rankingList.lord_idx);

				// Update when the lord is already listed, add otherwise; sorting follows once the
				// whole list is in.
				if (userData != null)
					userData.Update(rankingList);
				else
					PVPUserRankManager.instance.AddUserRankInfo(PVPRankType.WholeRanking, new PVPUserRankInfo(rankingList));
			}
		}
		PVPUserRankManager.instance.SortAndSCR(PVPRankType.WholeRanking);

		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnReqFriendlyMatch(string postString, string responseString)
	{
		Packet_REQ_START_FRIENDLYPVP packet = UtilFunc.JsonDeserialize<Packet_REQ_START_FRIENDLYPVP>(postString);
		Result_REQ_START_FRIENDLYPVP result = ParseRecievePacket<Result_REQ_START_FRIENDLYPVP>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// A failed friendly match goes to PVPManager without an alarm here.
			PVPManager.instance.OnStartGameFailed(result.CMD, result.ERROR);
			return;
		}

		LordUserManager.instance.lordUser.replay = result.replay;
		PVPManager.instance.SetOppPVPTeam(result.oppenent_lordinfo);
		PVPManager.instance.OnStartGameCompleted();
	}
	#endregion

	#region Mail
	private void OnGetMailInfo(string postString, string responseString)
	{
		Packet_GET_MAIL_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MAIL_INFO>(postString);
		Result_GET_MAIL_INFO result = ParseRecievePacket<Result_GET_MAIL_INFO>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The counts light the lobby's mail marks.
		ApplyMailCount(result);
	}

	private void OnGetMailInfoOnLogin(string postString, string responseString)
	{
		Packet_GET_MAIL_INFO packet = UtilFunc.JsonDeserialize<Packet_GET_MAIL_INFO>(postString);
		Result_GET_MAIL_INFO result = ParseRecievePacket<Result_GET_MAIL_INFO>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// The resend entry made at login stays for the retry button.
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Answered at last, so the login's resend entry is dropped.
		instance.RemovePacketResend(packet.CMD);
		ApplyMailCount(result);
	}

	/// <summary>
	/// The mail counts by kind light the mail marks of the lobby menu.
	/// </summary>
	private void ApplyMailCount(Result_GET_MAIL_INFO result)
	{
		if (result.mail_count_list == null)
			return;

		foreach (MailCount mailCount in result.mail_count_list)
		{
			// A kind with any mail is new. The expired mark needs both a new box and an expire
			// count above zero; the reply's single expire count is shared by every kind.
			bool isNew = mailCount.mail_count > 0;
			MailManager.MailBox mailBox = MailManager.instance.GetMailBox(mailCount.m_kind);
			mailBox.isShowNewMailMark = isNew;
			mailBox.isShowExpiredMail = isNew && result.mail_expire_count > 0;

			switch (mailCount.m_kind)
			{
				case MailKind.Friendpoint:
					EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewFriendPointGet, isNew);
					break;
				case MailKind.Event:
					EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewEventGet, isNew);
					break;
				case MailKind.Rward:
					EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, isNew);
					break;
				// Kinds other than those three light the normal mail mark.
				default:
					EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewNormalGet, isNew);
					break;
			}
		}
	}

	private void OnGetMailList(string postString, string responseString)
	{
		Packet_GET_MAIL_LIST packet = UtilFunc.JsonDeserialize<Packet_GET_MAIL_LIST>(postString);
		Result_GET_MAIL_LIST result = ParseRecievePacket<Result_GET_MAIL_LIST>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The first page (no mail index yet) starts the asked box over; a later page adds to it.
		if (packet.mail_idx == -1)
			MailManager.instance.GetMailBox(packet.m_kind).mails.Clear();
		if (result.mails != null)
		{
			foreach (Mail mail in result.mails)
			{
				// Each mail goes to the box of its own m_kind, which can differ from the kind that
				// was asked for.
				MailManager.instance.GetMailBox(mail.m_kind).mails.Add(mail);
			}
		}

		EventGenerator.instance.UpdateMailEvent(MailEventType.UpdateList);
	}

	private void OnReadMail(string postString, string responseString)
	{
		Packet_READ_MAIL packet = UtilFunc.JsonDeserialize<Packet_READ_MAIL>(postString);
		Result_READ_MAIL result = ParseRecievePacket<Result_READ_MAIL>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// What the mail carried is given the way a shop reply gives goods; no shop row is involved.
		OnUpdateShopBuy("0", result);
		// Once its contents are given, the mail is removed from every box.
		RemoveMail(packet.read_idx);
		EventGenerator.instance.UpdateMailEvent(MailEventType.GetMail);
	}

	private void OnReadMailAll(string postString, string responseString)
	{
		Packet_READ_MAIL_ALL packet = UtilFunc.JsonDeserialize<Packet_READ_MAIL_ALL>(postString);
		Result_READ_MAIL_ALL result = ParseRecievePacket<Result_READ_MAIL_ALL>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Everything read is given through the same shop path as a single mail.
		OnUpdateShopBuy("0", result);

		// Mails listed with an error stay in the box; the others were read.
		if (packet.read_list != null)
		{
			foreach (long mailIdx in packet.read_list)
			{
				// The error list is searched once per mail, and a mail named there stays in its
				// box.
				bool isFailed = false;
				if (result.error_list != null)
				{
					foreach (Result_READ_MAIL_ALL.ErrorMail errorMail in result.error_list)
					{
						if (errorMail.mail_idx == mailIdx)
						{
							isFailed = true;
							break;
						}
					}
				}

				if (isFailed == false)
					RemoveMail(mailIdx);
			}
		}

		EventGenerator.instance.UpdateMailEvent(MailEventType.GetAllMail);
	}

	private void RemoveMail(long mailIdx)
	{
		// Every kind's box is searched, because the mail index alone does not tell its kind.
		for (int kind = 0; kind < (int)MailKind.Count; ++kind)
		{
			MailManager.instance.GetMailBox((MailKind)kind).mails.RemoveAll(mail => mail.mail_idx == mailIdx);
		}
	}
	#endregion

	#region Attendance
	private void OnResponseAttendanceList(string postString, string responseString)
	{
		Packet_GET_ATTENDANCE_LIST packet = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_LIST>(postString);
		Result_GET_ATTENDANCE_LIST result = ParseRecievePacket<Result_GET_ATTENDANCE_LIST>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			// The attendance chain goes on even after a failure.
			EventGenerator.instance.UpdatePostAttendanceEvent();
			return;
		}

		// Data is saved only when the reply says it is new and setting it succeeded.
		if (result.is_update && AttendanceDataManager.instance.SetAttendanceData(result.attendance_list))
		{
			AttendanceDataManager.SaveData(result.attendance_time_idx);
		}

		OpenAttendanceWindow(WindowType.AttendanceCheckPopupGUI, WindowType.AttendanceCheckPopupJPGUI);
	}

	private void OnResponseShortTermAttendanceList(string postString, string responseString)
	{
		if (ApplyShortTermAttendance(postString, responseString))
			OpenAttendanceWindow(WindowType.ShorTermAttendancePopupGUI, WindowType.ShorTermAttendancePopupJPGUI);
	}

	private void OnResponseShortTermDormantAttendanceList(string postString, string responseString)
	{
		// The dormant window is the same in every country.
		if (ApplyShortTermAttendance(postString, responseString))
			OpenAttendanceWindow(WindowType.ShortTermDormantAttendancePopupGUI, WindowType.ShortTermDormantAttendancePopupGUI);
	}

	private void OnResponseNewUserAttendanceList(string postString, string responseString)
	{
		if (ApplyShortTermAttendance(postString, responseString))
			OpenAttendanceWindow(WindowType.ShorTermAttendancePopupGUI, WindowType.ShorTermAttendancePopupJPGUI);
	}

	/// <summary>
	/// Only brings the new-user attendance data up to date; no window opens.
	/// </summary>
	private void OnResponseReleaseNewUserAttendanceList(string postString, string responseString)
	{
		// Passing false means a failure here does not move the attendance chain on.
		ApplyShortTermAttendance(postString, responseString, false);

		// The attendance page waits for this reply before its button takes a press again.
		EventGenerator.instance.UpdateNewUserAttendanceButton();
	}

	private bool ApplyShortTermAttendance(string postString, string responseString, bool isContinueOnError = true)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST packet = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_SHORT_LIST>(postString);
		Result_GET_ATTENDANCE_SHORT_LIST result = ParseRecievePacket<Result_GET_ATTENDANCE_SHORT_LIST>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			// The lobby waits for the attendance chain; a failed step lets it go on.
			if (isContinueOnError)
				EventGenerator.instance.UpdatePostAttendanceEvent();
			return false;
		}

		if (result.is_update)
		{
			// Both are set before either is saved; each is saved under the reply's version only if
			// it was set.
			bool isPopupSet = ShortAttendPopupManager.instance.SetShortTermAttendanceData(result.system_attendance_short_popup);
			bool isDataSet = ShortAttendDataManager.instance.SetShortTermAttendanceData(result.system_attendance_short_reward);

			if (isPopupSet)
				ShortAttendPopupManager.SaveData(result.system_attendance_short_update_idx);
			if (isDataSet)
				ShortAttendDataManager.SaveData(result.system_attendance_short_update_idx);
		}

		return true;
	}

	private void OpenAttendanceWindow(WindowType windowType, WindowType japanWindowType)
	{
		// Japan opens its own window type; every other country opens the common one.
		WindowType openType = (GameConfig.instance.GetCountryOnGUI() == VALRITOCountry.Japan) ? japanWindowType : windowType;

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, openType);
		if (GUIManager.instance.GetWindow(openType) == null)
		{
			// No window to show: the attendance chain goes on.
			EventGenerator.instance.UpdatePostAttendanceEvent();
			return;
		}
		// Opened only once the window is known to exist.
		GUIManager.instance.OpenWindow(openType);
	}

	private void OnResponseMonthlyDelivery(string postString, string responseString)
	{
		Packet_REQ_MONTHLY_DELIVERY packet = UtilFunc.JsonDeserialize<Packet_REQ_MONTHLY_DELIVERY>(postString);
		Result_REQ_MONTHLY_DELIVERY result = ParseRecievePacket<Result_REQ_MONTHLY_DELIVERY>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		LordUser lordUser = LordUserManager.instance.lordUser;
		lordUser.monthlyDeliveryRemainCount = result.remain_count;
		DateTime startDate;
		// A start date that does not parse leaves the old one in place.
		if (DateTime.TryParse(result.monthly_start_date, out startDate))
			lordUser.monthlyDeliveryStartDate = startDate;

		// The day's delivery went to the mail box.
		if (result.rev_mail)
			SendGetMailInfo();
	}
	#endregion

	#region Expedition & Friends
	/// <summary>
	/// The lord's greeting line and the creature lent to friends as a mercenary.
	/// </summary>
	public string lordLine { get; private set; }
	public long hiredSoldierIdx { get; private set; }

	private void OnStartExpedition(string postString, string responseString)
	{
		Packet_START_EXPEDITION packet = UtilFunc.JsonDeserialize<Packet_START_EXPEDITION>(postString);
		Result_START_EXPEDITION result = ParseRecievePacket<Result_START_EXPEDITION>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Only the friendship points left are sent with the start.
		ApplyLordValue(info => info.friendship_point = result.left_fp);

		if (result.expedition != null)
		{
			ExpeditionManager.instance.UpdateExpedition(result.expedition);
			EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.Start, result.expedition.ex_slot);
		}

		// Starting an expedition turns off its new mark.
		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ExpeditionNew, false);
	}

	private void OnRewardExpedition(string postString, string responseString)
	{
		Packet_EXPEDITION_RESULT packet = UtilFunc.JsonDeserialize<Packet_EXPEDITION_RESULT>(postString);
		Result_EXPEDITION_RESULT result = ParseRecievePacket<Result_EXPEDITION_RESULT>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The reward window reads what the reward brought, counted against the lord and hero before
		// the reply's values replace them.
		int eventCoin = result.event_coin_info != null ? result.event_coin_info.ecoin_count - LordUserManager.instance.lordUser.eventCoin : 0;
		// Jewels count toward the reward only when it was bought with cash.
		ExpeditionManager.instance.expeditionServerReward.ProcessReward(ExpeditionManager.instance.GetExpedition(packet.ex_idx), result.ex_slot,
			packet.use_cash ? result.price_jewelry : 0, result.lord_info, result.creature_info, eventCoin, result.gene, result.gene_creature, result.item);

		if (result.creature_info != null)
			InventoryCreatureManager.instance.UpdateItem(result.creature_info.crs_idx, result.creature_info);

		if (result.gene != null)
			GeneDataManager.instance.UpdateGene(result.gene);

		// A gene creature is added only when it carries a valid id.
		if (result.gene_creature != null && Global.IsValidValue(result.gene_creature.crs_idx))
			InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(result.gene_creature, LordType.Game));

		if (result.item != null && string.IsNullOrEmpty(result.item.item_code) == false)
		{
			InventoryItemManager.instance.UpdateItem(result.item);
			EventGenerator.instance.UpdateItem(DataFunc.ConvertHexU32(result.item.item_code));
		}

		if (result.event_coin_info != null)
			ApplyEventCoin(result.event_coin_info);

		// Removed only after ProcessReward has read it through GetExpedition above.
		ExpeditionManager.instance.RemoveExpedition(packet.ex_idx);

		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, result.permanent_achieve_arr);
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.ExpeditionReward, result.creature_info != null ? result.creature_info.crs_idx : -1, true);
	}

	private void OnSetLine(string postString, string responseString)
	{
		Packet_SET_LINE packet = UtilFunc.JsonDeserialize<Packet_SET_LINE>(postString);
		Result_SET_LINE result = ParseRecievePacket<Result_SET_LINE>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The reply carries nothing, so the line that was sent is the one kept.
		lordLine = packet.line;
	}

	private void OnSetHiredSoldier(string postString, string responseString)
	{
		Packet_SET_HIRED_SOLDIER packet = UtilFunc.JsonDeserialize<Packet_SET_HIRED_SOLDIER>(postString);
		Result_SET_HIRED_SOLDIER result = ParseRecievePacket<Result_SET_HIRED_SOLDIER>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// The lent creature is taken from the packet that was sent.
		hiredSoldierIdx = packet.crs_idx;
		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, null);
		EventGenerator.instance.UpdateFriend(FriendEventType.UpdateGameList);
	}

	private void OnUpdateFriendMercenary(string postString, string responseString)
	{
		Packet_SET_HIRED_SOLDIER packet = UtilFunc.JsonDeserialize<Packet_SET_HIRED_SOLDIER>(postString);
		Result_SET_HIRED_SOLDIER result = ParseRecievePacket<Result_SET_HIRED_SOLDIER>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// Only a positive creature id replaces the lent creature; 0 or below keeps the current
		// one.
		if (packet.crs_idx > 0)
			hiredSoldierIdx = packet.crs_idx;
		NotifyAchievements(result.daily_achieve, result.daily_achieve_code, null);
		EventGenerator.instance.UpdateFriend(FriendEventType.UpdateGameList);
	}

	private void OnVisitFriend(string postString, string responseString)
	{
		Packet_VISIT_FRIEND packet = UtilFunc.JsonDeserialize<Packet_VISIT_FRIEND>(postString);
		Result_VISIT_FRIEND result = ParseRecievePacket<Result_VISIT_FRIEND>(packet, responseString);

		if (result.ERROR != ErrorCodes.SUCCESS)
		{
			// The reserved visit is given up.
			GUIManager.instance.visitReserveMode = VisitMode.None;
			AlarmManager.instance.AlarmServerMessage(result.CMD, result);
			return;
		}

		// As with a PVP visit, the lord's guild is asked for first; its reply opens the visit with
		// the data kept here.
		if (GUIManager.instance.visitReserveMode != VisitMode.VisitGuildMember)
		{
			// The reply is parked with GuildSystemManager under the visited lord's id until the
			// guild reply comes back.
			GuildSystemManager.instance.SetGuildVisitInfo(result, null, packet.req_lord_idx);
			SendRequestUnknownUserGuildInfo(packet.req_lord_idx, 0);
		}
		else
		{
			ProcessVisitUser(GUIManager.instance.visitReserveMode, packet.req_lord_idx, result.f_lord_info, result.creatures, result.equipments,
				result.attack_teams, result.lord_mastery, result.costumes, result.all_costumes, result.soulgears, result.all_soulgears);
			// The reservation is used up by this visit.
			GUIManager.instance.visitReserveMode = VisitMode.None;
		}
	}

	/// <summary>
	/// Switches the managers to the visited lord (GUIManager.SetVisitMode) and fills that lord's
	/// caches: lord data, creatures, equipment, costumes, soul gears, masteries and attack teams.
	/// Each attack team comes as one text of member ids separated by commas.
	/// </summary>
	public void ProcessVisitUser(VisitMode visitMode, long lordIdx, LordInfo lordInfo, List<CreatureInfo> creatures, List<EquipmentInfo_forFriend> equipments,
		string[] attackTeams, List<MasteryInfo> lordMastery, List<CostumeInfo_forFriend> costumes, List<CostumeInfo_forFriend> allCostumes,
		List<SoulGearInfo> soulgears, List<SoulGearInfo> allSoulgears)
	{
		// Switched before any data goes in, so the caches filled below are the visited lord's.
		GUIManager.instance.SetVisitMode(visitMode, lordIdx);

		if (lordInfo != null)
			LordUserManager.instance.UpdateServerData(lordInfo);

		if (creatures != null)
		{
			foreach (CreatureInfo creatureInfo in creatures)
			{
				if (InventoryCreatureManager.instance.GetItem(creatureInfo.crs_idx) == null)
					InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(creatureInfo, LordType.Game));
				else
					InventoryCreatureManager.instance.UpdateItem(creatureInfo.crs_idx, creatureInfo);
			}
		}

		if (equipments != null)
		{
			foreach (EquipmentInfo_forFriend equipmentInfo in equipments)
			{
				if (InventoryEquipmentManager.instance.GetItem(equipmentInfo.equip_idx) == null)
					InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(equipmentInfo));
				else
					InventoryEquipmentManager.instance.UpdateItem(equipmentInfo);
			}
		}

		// The full costume list is preferred when the reply has it; costumes already held are not
		// updated.
		List<CostumeInfo_forFriend> costumeList = allCostumes ?? costumes;
		if (costumeList != null)
		{
			foreach (CostumeInfo_forFriend costumeInfo in costumeList)
			{
				if (InventoryCostumeManager.instance.GetItem(costumeInfo.costume_idx) == null)
					InventoryCostumeManager.instance.AddItem(new InventoryCostumeData(costumeInfo));
			}
		}

		// The full soul gear list is preferred; each one goes through UpdateItem.
		List<SoulGearInfo> soulGearList = allSoulgears ?? soulgears;
		if (soulGearList != null)
		{
			foreach (SoulGearInfo soulGearInfo in soulGearList)
			{
				InventorySoulGearManager.instance.UpdateItem(soulGearInfo);
			}
		}

		if (lordMastery != null)
		{
			foreach (MasteryInfo masteryInfo in lordMastery)
			{
				LordUserManager.instance.lordData.lordMasteryPower.UpdateActiveMastery(masteryInfo);
			}
		}

		if (attackTeams != null)
		{
			for (int teamIndex = 0; teamIndex < attackTeams.Length; ++teamIndex)
			{
				if (string.IsNullOrEmpty(attackTeams[teamIndex]))
					continue;

				// For example "11, 12,x" sets members 0 and 1 to 11 and 12 after Trim; "x" does
				// not parse, so member 2 keeps whatever it held.
				string[] memberIds = attackTeams[teamIndex].Split(',');
				for (int memberIndex = 0; memberIndex < memberIds.Length; ++memberIndex)
				{
					long memberId;
					if (long.TryParse(memberIds[memberIndex].Trim(), out memberId))
						AttackTeamManager.instance.SetMember(teamIndex, memberIndex, memberId);
				}
			}
		}

		// The event names the visited lord.
		EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, lordIdx);
	}
	#endregion

	#region Login Flow
	/// <summary>
	/// Signs in to the account SDK and logs in to the game server with that account. Without a
	/// signed-in account the login window opens.
	/// </summary>
	public void TryAutoLogin()
	{
		NPAccount.Instance.Login(OnNPALoginResult);
	}

	private void OnNPALoginResult(NPResult result)
	{
		// A failed or missing result, or a missing user id, opens the login window.
		if (result == null || result.isSuccess == false || string.IsNullOrEmpty(npaUserId))
		{
			ShowLoginGUIWithNPA();
			return;
		}

		// A local account has no SDK token to hand on.
		SendLoginWithNPA(npaUserId, string.Empty);
	}

	public void ShowLoginGUIWithNPA()
	{
		GUIManager.instance.OpenWindow(WindowType.Login);
	}

	/// <summary>
	/// The nickname window makes the account of the signed-in SDK user.
	/// </summary>
	public void OnCreateNicknameGUIWithNPAButtonPressed(string nickName)
	{
		SendCreateAccount(nickName, npaUserId, string.Empty, true);
	}

	/// <summary>
	/// Moves to another server: the node is kept, the address is taken from it and the lord logs
	/// out, so the next login goes to the new server.
	/// </summary>
	public void SelectServerNode(VALRITOServerNode serverNode, LogOutType logoutType)
	{
		// The node is saved, and both the game and the shop urls point at its address.
		GameConfig.instance.SetServerNode(serverNode, true);
		NetworkDefine.urlGameServer = NetworkDefine.GetServerAddress(serverNode);
		NetworkDefine.urlShopServer = NetworkDefine.urlGameServer;

		// SendLogout is called before Clear drops the login fields, and the game then starts over.
		SendLogout();
		Clear();
		GameApp.instance.InitializeGame();
	}

	/// <summary>
	/// The notice of the payment law is a page of the account SDK; it reports closed at once and the
	/// purchase goes on to its confirmation window.
	/// </summary>
	public void ShowSettlementFund(string shopItemName, string price)
	{
		Debug.Log(string.Format("[NetworkManager] settlement notice for {0} ({1}) closed", shopItemName, price));
		// The purchase goes straight on to ShowShopItem.
		InAppPurchaseManager.instance.ShowShopItem();
	}

	public void ShowPlate()
	{
		// The SDK's notice plate is not shown; it reports closed.
		Debug.Log("[NetworkManager] notice plate closed");
	}

	private bool _isEnableRemotePush = true;
	public bool isEnableRemotePush { get { return _isEnableRemotePush; } }

	public void NPASetPushOnOff(bool isOn)
	{
		// Only kept here, in _isEnableRemotePush.
		_isEnableRemotePush = isOn;
	}

	/// <summary>
	/// The push option as the option window stores it: 0 is off, 1 is on.
	/// </summary>
	public void NPASetPushOnOff(int option)
	{
		// 1 turns push on and any other value turns it off.
		NPASetPushOnOff(option == 1);
	}
	#endregion

	#region Local Push
	/// <summary>
	/// A reserved notice: when it is due and what it says. Notices are kept by id until they are
	/// cancelled; the id is what the callers keep to cancel them.
	/// </summary>
	public class LocalPushInfo
	{
		public LocalPushType pushType;
		public DateTime dueTime;
		public string text;
	}

	/// <summary>
	/// Ids count up from 1 and are never reused within a run, so a cancelled id is never handed out
	/// again.
	/// </summary>
	private int _lastLocalPushID = 0;
	private Dictionary<int, LocalPushInfo> localPushes = new Dictionary<int, LocalPushInfo>();

	/// <summary>
	/// The dictionary itself, not a copy: callers see every later reserve and cancel.
	/// </summary>
	public Dictionary<int, LocalPushInfo> reservedLocalPushes { get { return localPushes; } }

	private int ReserveLocalPush(LocalPushType pushType, int minutes, string text)
	{
		LocalPushInfo info = new LocalPushInfo();
		info.pushType = pushType;
		// Due at local time now plus the minutes: 90 at 10:00 gives 11:30.
		info.dueTime = DateTime.Now.AddMinutes(minutes);
		info.text = text;

		int pushID = ++_lastLocalPushID;
		localPushes[pushID] = info;
		return pushID;
	}

	/// <summary>
	/// A notice the player turned off in the options is not reserved: -1 is the id of no notice.
	/// </summary>
	public int ReserveLocalPushForExpedition(LocalPushType pushType, int minutes, string regionName)
	{
		// -1 when the option is off; nothing is reserved.
		if (GameConfig.instance.nativePlatformOption.isPushExpeditionOn == false)
			return -1;

		// The region name is placed into the push type's text.
		return ReserveLocalPush(pushType, minutes, string.Format(StringTableManager.GetString(pushType), regionName));
	}

	public int ReserveLocalPushForReceiptStamina(int minutes)
	{
		if (GameConfig.instance.nativePlatformOption.isPushLabOn == false)
			return -1;

		return ReserveLocalPush(LocalPushType.EnableReceiptStamina, minutes, StringTableManager.GetString(LocalPushType.EnableReceiptStamina));
	}

	public void CancelLocalPush(int pushID)
	{
		// Removing an id that is not held, -1 included, does nothing.
		localPushes.Remove(pushID);
	}
	#endregion

	#region Game Platform
	/// <summary>
	/// Links the game platform to the account through the sign-in SDK; PlayServiceManager's Connect
	/// and Disconnect come here, so these never call it back.
	/// </summary>
	public void ConnectGamePlatform()
	{
		NPAccount.Instance.ConnectGamePlatform(OnConnectGamePlatformResult);
	}

	private void OnConnectGamePlatformResult(NPResult result)
	{
		// A failed link is only logged, together with its error text.
		if (result.isSuccess == false)
			Debug.Log("[NetworkManager] game platform not linked: " + result.errorText);
	}

	public void DisconnectGamePlatform()
	{
		NPAccount.Instance.DisconnectGamePlatform();
	}

	public void ShowAchievement()
	{
		PlayServiceManager.instance.ShowAchievement();
	}

	public void ShowLeaderBoards()
	{
		PlayServiceManager.instance.ShowLeaderBoard();
	}

	public void ShowGoogleRecording()
	{
		// Screen recording belongs to the game platform, which is not linked.
		Debug.Log("[NetworkManager] game platform recording is not available");
	}

	/// <summary>
	/// Platform achievements and leaderboard scores sent through the account SDK. No game platform
	/// is linked to the account, so they are kept here only.
	/// </summary>
	private HashSet<string> completedPlatformAchievements = new HashSet<string>();
	private Dictionary<string, long> platformLeaderboardScores = new Dictionary<string, long>();

	public void CompleteAchievment(string achievementID)
	{
		if (string.IsNullOrEmpty(achievementID))
			return;

		// Adding an id twice keeps one entry.
		completedPlatformAchievements.Add(achievementID);
	}

	public void SubmitLeaderboardScore(string leaderboardID, long score)
	{
		if (string.IsNullOrEmpty(leaderboardID))
			return;

		// A new score replaces the one kept.
		platformLeaderboardScores[leaderboardID] = score;
	}

	public void UpdateLeaderboard(string leaderboardID, long score, bool isAddValue)
	{
		if (string.IsNullOrEmpty(leaderboardID))
			return;

		// isAddValue adds to the kept score, or to 0 when there is none: kept 40 plus 15 stores
		// 55. Otherwise the 15 replaces the kept score.
		long current = 0;
		platformLeaderboardScores.TryGetValue(leaderboardID, out current);
		SubmitLeaderboardScore(leaderboardID, isAddValue ? current + score : score);
	}
	#endregion

	#region Chatting
	/// <summary>
	/// Chat runs on its own Socket.IO server (NetworkDefine.urlChatServer, set from
	/// NetworkDefine.ChatServerAddressSetting); with no server set it stays unconnected and the chat
	/// windows show it as not ready. Each packet class travels under the event named after it, and
	/// the server answers a request under the same name with the ChatResult_ class of that name.
	/// </summary>
	private const string ChatEventLogin = "login";				// ChatPacket_Login -> ChatResult_Login
	private const string ChatEventJoinRoom = "join_room";		// ChatPacket_JoinRoom -> ChatResult_JoinRoom
	private const string ChatEventLeaveRoom = "leave_room";		// ChatPacket_LeaveRoom -> ChatResult_LeaveRoom
	private const string ChatEventChat = "chat";				// ChatPacket_Chat, both ways
	private const string ChatEventAlert = "alert";				// ChatPacket_Alert, from the server
	private const string ChatEventError = "chat_error";			// ChatResult_Error, from the server ("error" is the connection's own)

	/// <summary>
	/// The delay in seconds before OnChattingDisconnect tries ChattingConnect again.
	/// </summary>
	private const float chattingReconnectSeconds = 10f;

	/// <summary>
	/// Null while there is no connection; ChattingConnect makes it and ChattingClose drops it.
	/// </summary>
	private BestHTTP.SocketIO.SocketManager chattingSocketManager = null;
	private bool _isChattingConnected = false;
	/// <summary>
	/// The room joined for each tab, filled by join_room answers and emptied by ChattingClose.
	/// </summary>
	private Dictionary<ChatTabType, int> chattingChannels = new Dictionary<ChatTabType, int>();

	/// <summary>
	/// Rooms asked for and not yet answered; the server answers join_room in the order asked.
	/// </summary>
	private Queue<KeyValuePair<ChatTabType, int>> chattingJoinRequests = new Queue<KeyValuePair<ChatTabType, int>>();

	public bool isReadyChatting()
	{
		// All three must hold: logged in to chat, a manager present and its socket open.
		return _isChattingConnected && chattingSocketManager != null && chattingSocketManager.Socket.IsOpen;
	}

	/// <summary>
	/// Connects to the chat server and logs in; the rooms are joined when the login is answered.
	/// </summary>
	public void ChattingConnect()
	{
		// A pending reconnect is cancelled first and the old connection closed, so only one socket
		// listens at a time.
		CancelInvoke("ChattingConnect");
		ChattingClose();

		if (NetworkDefine.SetChatServerAddress() == false)
		{
			Debug.Log("[NetworkManager] chat not connected: no chat server set (" + NetworkDefine.ChatServerAddressSetting + ")");
			return;
		}

		Uri address;
		// A chat url that is not absolute is logged and nothing connects.
		if (Uri.TryCreate(NetworkDefine.urlChatServer, UriKind.Absolute, out address) == false)
		{
			Debug.LogError("[NetworkManager] chat server address is not valid: " + NetworkDefine.urlChatServer);
			return;
		}

		chattingSocketManager = new BestHTTP.SocketIO.SocketManager(address);

		BestHTTP.SocketIO.Socket socket = chattingSocketManager.Socket;
		socket.On(BestHTTP.SocketIO.SocketManager.EventConnect, OnChattingConnect);
		socket.On(BestHTTP.SocketIO.SocketManager.EventDisconnect, OnChattingDisconnect);
		// An error goes to the disconnect handler, so it also closes the connection and schedules
		// a reconnect.
		socket.On(BestHTTP.SocketIO.SocketManager.EventError, OnChattingDisconnect);
		socket.On(ChatEventLogin, OnChattingLogin);
		socket.On(ChatEventJoinRoom, OnChattingJoinRoom);
		socket.On(ChatEventLeaveRoom, OnChattingLeaveRoom);
		socket.On(ChatEventChat, OnChattingChat);
		socket.On(ChatEventAlert, OnChattingAlert);
		socket.On(ChatEventError, OnChattingError);

		chattingSocketManager.Open();
	}

	/// <summary>
	/// Leaves the chat server; nothing more arrives from it.
	/// </summary>
	private void ChattingClose()
	{
		// The flags and room lists are reset even when there is no socket.
		_isChattingConnected = false;
		chattingChannels.Clear();
		chattingJoinRequests.Clear();

		if (chattingSocketManager == null)
			return;

		chattingSocketManager.Socket.Disconnect();
		chattingSocketManager = null;
	}

	public void ChattingChannelJoin(int channel, ChatTabType tabType)
	{
		if (isReadyChatting() == false)
			return;

		ChatPacket_JoinRoom packet = new ChatPacket_JoinRoom();
		packet.room_no = channel;
		packet.lrd = lordIdx;

		// Queued before the emit, so the answer finds its request whenever it arrives.
		chattingJoinRequests.Enqueue(new KeyValuePair<ChatTabType, int>(tabType, channel));
		chattingSocketManager.Socket.Emit(ChatEventJoinRoom, packet);
	}

	public void ChattingChannelLevae(ChatTabType tabType)
	{
		// The tab is dropped locally first, so a tab that was not joined sends nothing, and a chat
		// that is not ready still loses the tab.
		if (chattingChannels.Remove(tabType) == false || isReadyChatting() == false)
			return;

		chattingSocketManager.Socket.Emit(ChatEventLeaveRoom, new ChatPacket_LeaveRoom());
	}

	#region Chatting Send
	/// <summary>
	/// Sends one chat line: the ChatPacket_ChatInfo (type, tab, link data) travels as the chat_msg of
	/// a ChatPacket_Chat. False when chat is not connected.
	/// </summary>
	private bool SendChat(ChatPacket_ChatInfo info)
	{
		if (isReadyChatting() == false)
			return false;

		// The guild id goes onto every line.
		info.guild_idx = GuildSystemManager.instance.guildID;

		ChatPacket_Chat chat = new ChatPacket_Chat();
		chat.from_who = GetChattingNickName();
		chat.chat_msg = UtilFunc.JsonSerialize(info);
		// The time is sent as UTC text in a fixed invariant form, which OnChattingChat reads back
		// as universal time.
		chat.chat_time = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

		// The line is queued in ChattingManager before it is sent; OnChattingChat dequeues it when
		// the line comes back from the server.
		ChattingManager.instance.EnqueueMessage(chat);
		chattingSocketManager.Socket.Emit(ChatEventChat, chat);
		return true;
	}

	/// <summary>
	/// A chat line about this lord: the lord's id is its link, ChatPacket_Lord its data.
	/// </summary>
	private bool SendChatAsLord(ChatType chatType, ChatTabType tabType, string content)
	{
		ChatPacket_Lord lord = new ChatPacket_Lord();
		lord.lord_nick = GetChattingNickName();
		// -1 when there is no lord data.
		lord.lord_level = LordUserManager.instance.lordData != null ? LordUserManager.instance.lordData.lordLevel : -1;

		ChatPacket_ChatInfo info = new ChatPacket_ChatInfo();
		info.type = chatType;
		info.tab_type = tabType;
		info.instanceId = GetChattingLordID();
		info.json_data = UtilFunc.JsonSerialize(lord);
		info.chat_msg = content;
		return SendChat(info);
	}

	private string GetChattingNickName()
	{
		LordUser lordUser = LordUserManager.instance.lordUser;
		return (lordUser != null && lordUser.nickName != null) ? lordUser.nickName : string.Empty;
	}

	private long GetChattingLordID()
	{
		// lordData's id when there is lord data, otherwise the login's lord index.
		return LordUserManager.instance.lordData != null ? LordUserManager.instance.lordData.lordID : lordIdx;
	}

	/// <summary>
	/// The key that tells apart links to the same item.
	/// </summary>
	private static string NewChattingLinkKey()
	{
		// The first 8 of the 32 hex digits of a new GUID in "N" form, which has no dashes.
		return Guid.NewGuid().ToString("N").Substring(0, 8);
	}

	/// <summary>
	/// An item's data goes with its link when it serialises; without it the link opens nothing.
	/// </summary>
	private static string SerializeChattingData(object data)
	{
		try
		{
			return UtilFunc.JsonSerialize(data);
		}
		catch (Exception e)
		{
			Debug.LogWarning("[NetworkManager] chat link data not sent: " + e.Message);
			return string.Empty;
		}
	}

	public void ChattingSendText(string text, ChatTabType tabType)
	{
		if (string.IsNullOrEmpty(text))
			return;

		// A chat that is not connected reports a chatting failure; empty text sends nothing.
		if (SendChatAsLord(ChatType.Normal, tabType, text) == false)
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
	}

	public void ChattingSendEquipment(InventoryEquipmentData equipment, EquipGoodsGetType getType, int shopDataID)
	{
		if (equipment == null || isReadyChatting() == false)
			return;

		ChatPacket_Equipment packet = new ChatPacket_Equipment();
		packet.equipData = equipment;
		packet.getType = getType;
		packet.shopDataID = shopDataID;
		packet.instanceID = equipment.instanceId;

		ChatPacket_ChatInfo info = new ChatPacket_ChatInfo();
		info.type = ChatType.Equipment;
		info.tab_type = ChatTabType.Common;
		info.instanceId = GetChattingLordID();
		info.random = NewChattingLinkKey();
		info.chat_msg = equipment.name;
		// A link whose data fails to serialise still goes out, with empty data.
		info.json_data = SerializeChattingData(packet);
		SendChat(info);
	}

	private void SendChatSoulGear(SoulGearGoodsGetType getType, InventorySoulGearData soulGear)
	{
		ChatPacket_SoulGear packet = new ChatPacket_SoulGear();
		packet.soulGearData = soulGear;
		packet.getType = getType;
		packet.instanceID = soulGear.instanceId;
		packet.dataID = soulGear.dataId;

		ChatPacket_ChatInfo info = new ChatPacket_ChatInfo();
		info.type = ChatType.SoulGear;
		info.tab_type = ChatTabType.Common;
		info.instanceId = GetChattingLordID();
		info.random = NewChattingLinkKey();
		info.chat_msg = soulGear.name;
		info.json_data = SerializeChattingData(packet);
		SendChat(info);
	}

	public void ChattingSendRebirth(int heroDataID)
	{
		// The hero id goes as text, and GetChattingCreatureName reads it back.
		SendChatAsLord(ChatType.Rebirth, ChatTabType.Common, heroDataID.ToString());
	}

	public void ChattingSendDungeonClear(DungeonType dungeonType)
	{
		// The dungeon type goes as its number in text, and GetChattingDungeonName reads it back.
		SendChatAsLord(ChatType.DungeonClear, ChatTabType.Common, ((int)dungeonType).ToString());
	}

	public void ChattingSendCreatureLevelUP(int creatureID)
	{
		SendChatAsLord(ChatType.CreatureLevelUP, ChatTabType.Common, creatureID.ToString());
	}

	/// <summary>
	/// Only the lord level of one hundred and above is announced (the message names level 100).
	/// </summary>
	public void ChattingSendLordLevelup(int lordLevel)
	{
		if (lordLevel < 100)
			return;

		SendChatAsLord(ChatType.LordLevelUP, ChatTabType.Common, lordLevel.ToString());
	}

	public void ChattingSendGuildEvent(GuildEvent guildEvent, string targetName)
	{
		ChatPacket_ChatInfo info = new ChatPacket_ChatInfo();
		info.type = ChatType.GuildEvent;
		info.tab_type = ChatTabType.Guild;
		info.instanceId = GetChattingLordID();
		info.guild_event = guildEvent;
		// A null target becomes empty text.
		info.chat_msg = targetName ?? string.Empty;
		SendChat(info);
	}
	#endregion

	#region Chatting Receive
	/// <summary>
	/// The first argument of a received event as the given packet class (null when there is none).
	/// </summary>
	private static T ReadChatPacket<T>(object[] args) where T : class
	{
		if (args == null || args.Length == 0 || args[0] == null)
			return null;

		try
		{
			// A string argument is read as JSON; any other object is first written to JSON and
			// then read back as T.
			string json = args[0] as string;
			return UtilFunc.JsonDeserialize<T>(json ?? UtilFunc.JsonSerialize(args[0]));
		}
		catch (Exception e)
		{
			Debug.LogWarning(string.Format("[NetworkManager] chat packet {0} not read: {1}", typeof(T).Name, e.Message));
			return null;
		}
	}

	private void OnChattingConnect(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		ChatPacket_Login login = new ChatPacket_Login();
		// The chat login reuses the game login's access code and lord index.
		login.access_code = accessCode ?? string.Empty;
		login.lord_idx = lordIdx;
		socket.Emit(ChatEventLogin, login);
	}

	/// <summary>
	/// A lost connection (or one never made) is tried again after a while.
	/// </summary>
	private void OnChattingDisconnect(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		Debug.Log("[NetworkManager] chat disconnected" + (args != null && args.Length > 0 ? ": " + args[0] : string.Empty));

		ChattingClose();
		// Schedules ChattingConnect in chattingReconnectSeconds; ChattingConnect cancels any other
		// pending call before it starts.
		Invoke("ChattingConnect", chattingReconnectSeconds);
		ChattingManager.instance.ResponseError(ChattingErrorType.ServerConnectFail);
	}

	private void OnChattingLogin(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		ChatResult_Login result = ReadChatPacket<ChatResult_Login>(args);
		// ERROR 0 is success; any other value, or no reply, closes chat and reports a connect
		// failure.
		if (result == null || result.ERROR != 0)
		{
			Debug.LogWarning("[NetworkManager] chat login failed: " + (result != null ? result.ERROR + " " + result.ERROR_MSG : "no reply"));
			ChattingClose();
			ChattingManager.instance.ResponseError(ChattingErrorType.ServerConnectFail);
			return;
		}

		_isChattingConnected = true;

		// The common channel is joined first, and the guild room is joined only for a valid guild
		// id.
		ChattingChannelJoin(GameConfig.instance.chattingChannel, ChatTabType.Common);

		long guildID = GuildSystemManager.instance.guildID;
		if (Global.IsValidValue(guildID))
			ChattingChannelJoin((int)guildID, ChatTabType.Guild);
	}

	private void OnChattingJoinRoom(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		// An answer that arrives with no request waiting is ignored.
		if (chattingJoinRequests.Count == 0)
			return;

		// Dequeued before the error check, so a failed join still uses up its request and the next
		// answer matches the next request.
		KeyValuePair<ChatTabType, int> request = chattingJoinRequests.Dequeue();
		ChatResult_JoinRoom result = ReadChatPacket<ChatResult_JoinRoom>(args);
		if (result == null || result.ERROR != 0)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChannelJoinFail);
			return;
		}

		chattingChannels[request.Key] = request.Value;

		// A joined common channel is stored as the configured channel.
		if (request.Key == ChatTabType.Common && request.Value >= 0)
			GameConfig.instance.chattingChannel = request.Value;

		EventGenerator.instance.UpdateChattingChanelChange(request.Key);

		if (request.Key == ChatTabType.Guild)
			EventGenerator.instance.UpdateChattingJoinWhenGuildJoin();
	}

	private void OnChattingLeaveRoom(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		ChatResult_LeaveRoom result = ReadChatPacket<ChatResult_LeaveRoom>(args);
		if (result != null && result.ERROR != 0)
			Debug.LogWarning("[NetworkManager] chat leave room failed: " + result.ERROR + " " + result.ERROR_MSG);
	}

	/// <summary>
	/// A chat line of the rooms joined, this lord's own lines among them. A chat_msg that is not a
	/// ChatPacket_ChatInfo is a plain line of the common tab.
	/// </summary>
	private void OnChattingChat(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		ChatPacket_Chat chat = ReadChatPacket<ChatPacket_Chat>(args);
		if (chat == null)
			return;

		// A missing name becomes empty text.
		if (chat.from_who == null)
			chat.from_who = string.Empty;

		// DequeueMessage is called only while a lord is held.
		if (LordUserManager.instance.lordUser != null)
			ChattingManager.instance.DequeueMessage(chat);

		ChatPacket_ChatInfo info = null;
		try
		{
			info = UtilFunc.JsonDeserialize<ChatPacket_ChatInfo>(chat.chat_msg);
		}
		catch (Exception)
		{
			info = null;
		}

		if (info == null)
		{
			info = new ChatPacket_ChatInfo();
			info.type = ChatType.Normal;
			info.tab_type = ChatTabType.Common;
			info.chat_msg = chat.chat_msg;
		}

		// Any permission above 0 marks the line as GM.
		info.isGM = chat.user_permission > 0;

		// Blocked users are filtered only for normal lines.
		if (info.type == ChatType.Normal && ChattingManager.instance.IsContainBlockUser(info.instanceId))
			return;

		long chatIdx;
		// The highest chat index seen is kept as the last one read.
		if (long.TryParse(chat.chat_idx, out chatIdx) && chatIdx > ChattingManager.instance.last_chat_read_idx)
			ChattingManager.instance.last_chat_read_idx = chatIdx;

		DateTime time;
		DateTime? chatTime = null;
		// Parsed as universal time; a time that does not parse passes null.
		if (DateTime.TryParse(chat.chat_time, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out time))
			chatTime = time;

		ChattingManager.instance.UpdateChattingText(GetChattingLine(chat.from_who, info), info, info.tab_type, chatTime);
	}

	private void OnChattingAlert(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		ChatPacket_Alert alert = ReadChatPacket<ChatPacket_Alert>(args);
		if (alert == null || string.IsNullOrEmpty(alert.message))
			return;

		// An alert meant for another lord is ignored; a lord_idx of 0 or below goes to everyone.
		if (alert.lord_idx > 0 && alert.lord_idx != lordIdx)
			return;

		// Only System and Notice alerts are shown, in the common tab.
		if (alert.cmd == (int)ChattingAlertCMD.System || alert.cmd == (int)ChattingAlertCMD.Notice)
			ChattingManager.instance.UpdateChattingText(alert.message, null, ChatTabType.Common);
	}

	private void OnChattingError(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args)
	{
		ChatResult_Error result = ReadChatPacket<ChatResult_Error>(args);
		Debug.LogWarning("[NetworkManager] chat error: " + (result != null ? result.ERROR + " " + result.ERROR_MSG : string.Empty));
		ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
	}
	#endregion

	#region Chatting Text
	/// <summary>
	/// The text of a received line: a plain line is "name : message" with the name linked to the
	/// sender; the announcements fill their message of the tab (%s/%d in order), their item linked.
	/// </summary>
	private string GetChattingLine(string nickName, ChatPacket_ChatInfo info)
	{
		// The sender's name, linked to the sender's lord id.
		string lordLink = GetChattingLink(ChatType.Message, info.instanceId, string.Empty, nickName);
		bool isGuild = info.tab_type == ChatTabType.Guild;

		switch (info.type)
		{
		case ChatType.Normal:
			// A GM line starts with "[GM] ".
			return string.Format("{0}{1} : {2}", info.isGM ? "[GM] " : string.Empty, lordLink, info.chat_msg);

		case ChatType.Equipment:
		{
			ChatPacket_Equipment equipment = UtilFunc.JsonDeserialize<ChatPacket_Equipment>(info.json_data) ?? new ChatPacket_Equipment();
			string itemLink = GetChattingLink(ChatType.Equipment, equipment.instanceID, info.random, info.chat_msg);
			switch (equipment.getType)
			{
			case EquipGoodsGetType.Gacha:
				return FillChattingMessage(isGuild ? ClientMessage.ChatGuildGetEquipInGacha : ClientMessage.ChatGetEquipInGacha, nickName, itemLink);
			case EquipGoodsGetType.GachaCash:
				return FillChattingMessage(isGuild ? ClientMessage.ChatGuildGetEquipInGachaCash : ClientMessage.ChatGetEquipInGachaCash, nickName, itemLink);
			case EquipGoodsGetType.Transcend:
				return FillChattingMessage(ClientMessage.ChatGetEquipmentInTranscend, nickName, itemLink);
			default:
				// The drop message gets an empty second value and the item link third.
				return FillChattingMessage(isGuild ? ClientMessage.ChatGuildGetEquipInDrop : ClientMessage.ChatGetEquipInDrop, nickName, string.Empty, itemLink);
			}
		}

		case ChatType.SoulGear:
		{
			ChatPacket_SoulGear soulGear = UtilFunc.JsonDeserialize<ChatPacket_SoulGear>(info.json_data) ?? new ChatPacket_SoulGear();
			ClientMessage message = ClientMessage.ChatSoulGearGetCommon;
			if (soulGear.getType == SoulGearGoodsGetType.Package)
				message = ClientMessage.ChatSoulGearGetSummonItemCommon;
			else if (soulGear.getType == SoulGearGoodsGetType.GradeUpSoulGear)
				message = ClientMessage.ChatSoulGearGetGradeCommon;
			// each Guild message is its Common message plus one
			if (isGuild)
				message = message + 1;
			return FillChattingMessage(message, nickName, info.chat_msg);
		}

		case ChatType.Rebirth:
			return FillChattingMessage(isGuild ? ClientMessage.ChatGuildRebith : ClientMessage.ChatRebith, lordLink, GetChattingCreatureName(info.chat_msg));

		case ChatType.DungeonClear:
			return FillChattingMessage(isGuild ? ClientMessage.ChatGuildClearInfinityDungeon : ClientMessage.ChatClearInfinityDungeon, lordLink, GetChattingDungeonName(info.chat_msg));

		case ChatType.CreatureLevelUP:
			// The message's last value is the maximum level after four rebirths.
			return FillChattingMessage(isGuild ? ClientMessage.ChatGuildCretureLevelup : ClientMessage.ChatCretureLevelup, lordLink, GetChattingCreatureName(info.chat_msg), GameRule.GetMaxLevelAsRebirth(4).ToString());

		case ChatType.LordLevelUP:
			return FillChattingMessage(isGuild ? ClientMessage.ChatGuildLordLevelOverHundred : ClientMessage.ChatLordLevelOverHundred, lordLink);

		case ChatType.GuildEvent:
			switch (info.guild_event)
			{
			case GuildEvent.Create:
				return FillChattingMessage(ClientMessage.ChatGuildBuilt, nickName, info.chat_msg);
			case GuildEvent.GuildJoinning:
				return FillChattingMessage(ClientMessage.ChatGuildJoining, nickName, info.chat_msg);
			case GuildEvent.GuildJoined:
				return FillChattingMessage(ClientMessage.ChatGuildJoined, info.chat_msg);
			case GuildEvent.GuildMasterAccept:
				return FillChattingMessage(ClientMessage.ChatGuildJoinedByMaster, info.chat_msg, string.Empty);
			case GuildEvent.GuildOut:
				return FillChattingMessage(ClientMessage.ChatGuildOutted, nickName, info.chat_msg);
			case GuildEvent.GuildMasterTakeover:
				return FillChattingMessage(ClientMessage.ChatGuildTakeover, string.Empty, info.chat_msg);
			case GuildEvent.GuildMemberEliminating:
				return FillChattingMessage(ClientMessage.ChatGuildEliminating, string.Empty, info.chat_msg);
			default:
				return info.chat_msg;
			}

		default:
			return info.chat_msg;
		}
	}

	/// <summary>
	/// An NGUI link that ChattingLinkManager reads back: "type,hex id[,key]".
	/// </summary>
	private static string GetChattingLink(ChatType chatType, long instanceID, string random, string text)
	{
		// For example, Equipment with id 255 and key "ab12cd34" gives "Equipment,FF,ab12cd34". The
		// id is cast to uint, so only its low 32 bits go into the link.
		string link = string.Format("{0},{1:X}", chatType, (uint)instanceID);
		if (string.IsNullOrEmpty(random) == false)
			link += "," + random;

		return string.Format("[url={0}]{1}[/url]", link, text);
	}

	/// <summary>
	/// Fills the %s/%d of a message in order; a message without text shows the values.
	/// </summary>
	private static string FillChattingMessage(ClientMessage message, params string[] values)
	{
		string format = StringTableManager.GetString(message);
		// A message without text shows its values joined by spaces.
		if (string.IsNullOrEmpty(format))
			return string.Join(" ", values);

		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		int next = 0;
		for (int i = 0; i < format.Length; ++i)
		{
			// %s and %d both take the next value as text: "%s has %s" with "X" and "Y" gives "X
			// has Y". A value that runs out becomes empty, and a lone % stays as it is.
			if (format[i] == '%' && i + 1 < format.Length && (format[i + 1] == 's' || format[i + 1] == 'd'))
			{
				builder.Append(next < values.Length ? values[next] : string.Empty);
				++next;
				++i;
				continue;
			}
			builder.Append(format[i]);
		}
		return builder.ToString();
	}

	private static string GetChattingCreatureName(string dataID)
	{
		int id;
		// Text that is not a number is shown as it is, and an id missing from the table shows as
		// the id.
		if (int.TryParse(dataID, out id) == false)
			return dataID;

		CreatureData data = CreatureDataManager.GetData(id);
		return (data != null && string.IsNullOrEmpty(data.name) == false) ? data.name : dataID;
	}

	private static string GetChattingDungeonName(string dungeonType)
	{
		int type;
		if (int.TryParse(dungeonType, out type) == false)
			return dungeonType;

		// The enum's name, or the number itself when no member has that value.
		return ((DungeonType)type).ToString();
	}
	#endregion
	#endregion
}
