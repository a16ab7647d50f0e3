/*
 * Tracks pending requests by packet name and gates UI input while any are pending. Lock adds a
 * name unless it is exempt, and Unlock removes it. On every frame, Update decides whether the UI
 * camera is enabled and, once requests have been pending for waitingServerTime seconds of unscaled
 * time, opens the server-waiting window. While isProceedToLogin is set, locked names are also
 * recorded in expectLoginPacket. IsHaveAllLobbyInformation then reports true only after all of
 * them are unlocked, and isErrorLoginPacket records whether any came back with a code other than
 * OK.
 */
using UnityEngine;
using System.Collections.Generic;

public class PacketLockManager : MonoBehaviour
{
	[SerializeField]   UICamera                _uiCamera;
	ServerWaitingGUI                           _serverWaitingGUI;
	
	bool                                      _isErrorLoginPacket;
	bool                                      _isAllPacketLock;
	/// <summary>
	/// Static and exposed through isUserInputLock; each ProcessPacketLockEffect call rewrites it as
	/// the inverse of the camera state chosen there.
	/// </summary>
	static bool                               _isUserInputLock;
	bool                                      _isWaitforLobbyEnter;
	bool                                      _isProceedToLogin;
	
	float _waitingServerTime = 3f;
	float elapsedWaitingServerTime;
	
	/// <summary>
	/// A list, so locking the same name twice needs two Unlock calls to clear it, because Remove
	/// drops only one occurrence.
	/// </summary>
	List<string>                              lockPackets               = new List<string>();
	List<string>                              expectLoginPacket         = new List<string>();
	
	PacketLockManager()
	{
	}

	/////////////////////////////////////////////////////////////
	// properties
	
	public UICamera uiCamera
	{
		get { return _uiCamera; }
		set { _uiCamera = value; }
	}
	
	public ServerWaitingGUI serverWaitingGUI
	{
		get { return _serverWaitingGUI; }
	}
	
	public float waitingServerTime
	{
		get
		{
			// Returns 0 when there is no GameApp or the scene is INIT, so the waiting window shows
			// on the first pending frame there instead of after the delay.
			if (GameApp.instance == null)
			{
				return 0.0f;
			}
			if (GameApp.instance.gameSceneType == SceneType.INIT)
			{
				return 0.0f;
			}
			
			return _waitingServerTime;
		}
		set { _waitingServerTime = value; }
	}
	
	public bool isErrorLoginPacket
	{
		get { return _isErrorLoginPacket; }
	}
	
	public bool isAllPacketLock
	{
		get { return _isAllPacketLock; }
		set { _isAllPacketLock = value; }
	}
	
	public static bool isUserInputLock
	{
		get { return _isUserInputLock; }
	}
	
	public bool isWaitforLobbyEnter
	{
		get { return _isWaitforLobbyEnter; }
		set { _isWaitforLobbyEnter = value; }
	}
	
	public bool isProceedToLogin
	{
		get { return _isProceedToLogin; }
		set { _isProceedToLogin = value; }
	}
	
	
	/////////////////////////////////////////////////////////////
	// member functions
	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(gameObject);
		Clear();
	}

	void Update()
	{
		ProcessPacketLockEffect();
	}
	
	void ProcessPacketLockEffect()
	{
		bool isShowServerWaitImage = false;
		bool isOpenUserCamera = false;
		
		if (lockPackets.Count > 0 || _isAllPacketLock == true)
		{
			isOpenUserCamera = false;
			
			// Example: with waitingServerTime at 3, the window opens on the first frame after
			// about 3 seconds of pending requests; unscaled time keeps counting while
			// Time.timeScale is 0.
			if (elapsedWaitingServerTime < waitingServerTime)
			{
				elapsedWaitingServerTime += Time.unscaledDeltaTime;
				isShowServerWaitImage = false;
			}
			else
			{
				isShowServerWaitImage = true;
			}
		}
		else
		{
			elapsedWaitingServerTime = 0.0f;
			isShowServerWaitImage = false;
			isOpenUserCamera = true;
		}

		// An open quit box overrides the wait, hiding the window and restoring input even while
		// requests are pending.
		if (isShowServerWaitImage == true &&
		    InputController.instance != null &&
			InputController.instance.uiQuitBox.isOpened == true)
		{
			isShowServerWaitImage = false;
			isOpenUserCamera = true;
		}

		// Checked last, so an in-progress purchase disables the UI camera even when the quit box
		// is open.
		if (InAppPurchaseManager.instance.IABTransaction)
		{
			isOpenUserCamera = false;
		}
		
		if (isOpenUserCamera != _uiCamera.enabled)
		{
			_uiCamera.enabled = isOpenUserCamera;
		}
		
		_isUserInputLock = !isOpenUserCamera;
		
		
		if (_serverWaitingGUI == null)
		{
			return;
		}
		
		// isWaitforLobbyEnter forces the window open regardless of pending requests; the isOpened
		// checks limit open and close calls to actual state changes.
		if (isShowServerWaitImage == true || _isWaitforLobbyEnter == true)
		{
			if (_serverWaitingGUI.isOpened == true)
			{
				return;
			}
			
			ShowServerWaitImage(true);
		}
		else
		{
			if (_serverWaitingGUI.isOpened == false)
			{
				return;
			}
			
			ShowServerWaitImage(false);
		}
	}
	
	
	/////////////////////////////////////////////////////////////
	// static functions
	
	static PacketLockManager _instance;
	public static PacketLockManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PacketLockManager)) as PacketLockManager;
			}
			
			return _instance;
		}
	}
	
	public void Clear()
	{
		lockPackets.Clear();
		_isErrorLoginPacket = false;
		_isProceedToLogin = false;
		_waitingServerTime = 3f;
		expectLoginPacket.Clear();
	}

	public void Lock(string packetName)
	{
		// During login every name is tracked, including the names that IsNotLockPacket exempts.
		if (_isProceedToLogin == true)
		{
			expectLoginPacket.Add(packetName);
		}
		else
		{
			if (IsNotLockPacket(packetName) == true)
			{
				return;
			}
		}
		
		lockPackets.Add(packetName);
		ProcessPacketLockEffect();
	}
	
	public void Unlock(string packetName, ErrorCodes errorCode)
	{
		if (errorCode != ErrorCodes.OK)
		{
			// A failure flags the login as errored only if the name was expected; the flag stays
			// set until Clear.
			if (expectLoginPacket.Find(o => o.CompareTo(packetName) == 0) != null)
			{
				_isErrorLoginPacket = true;
			}
		}
		
		lockPackets.Remove(packetName);
		expectLoginPacket.Remove(packetName);
	}

	public bool IsLock(string packetName)
	{
		// isAllPacketLock reports every packet as locked, exempt names included.
		if (_isAllPacketLock == true)
		{
			return true;
		}
		
		if (IsNotLockPacket(packetName) == true)
		{
			return false;
		}
		
		foreach (string each in lockPackets)
		{
			if (each.CompareTo(packetName) == 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool IsHaveAllLobbyInformation()
	{
		if (expectLoginPacket.Count > 0)
		{
			return false;
		}
		return true;
	}
	
	public void LoadServerWaitImage(GameObject goParent)
	{
		if (_serverWaitingGUI != null)
		{
			return;
		}
		
		GameObject goServerWaitingGUI = ResourceManager.CreateGUIPrefab("CommonGroup/ServerWaitingGUI", goParent);
		_serverWaitingGUI = goServerWaitingGUI.GetComponent<ServerWaitingGUI>();
	}
	
	public void ShowServerWaitImage(bool isShow)
	{
		if (_serverWaitingGUI == null)
		{
			return;
		}
		
		if (isShow == true)
		{
			_serverWaitingGUI.OpenWindow();
		}
		else
		{
			_serverWaitingGUI.CloseWindow();
		}
	}
	
	/// <summary>
	/// Exempt names are ignored by Lock outside login, and IsLock returns false for them unless
	/// isAllPacketLock is set.
	/// </summary>
	bool IsNotLockPacket(string packetName)
	{
		if ("LOG_EXCEPTION_ERRORS" == packetName) return true;
		if ("UPDATE_DAILY_DATA" == packetName) return true;
		if ("GET_EVENT_TABLE" == packetName) return true;
		if ("LIVE" == packetName) return true;
		if ("SET_SAVE_FORCE" == packetName) return true;
		if ("LOG_LATENCY" == packetName) return true;
		if ("CHEAT" == packetName) return true;
		if ("REQ_MY_SETTINGS" == packetName) return true;
		
		return false;
	}
}
