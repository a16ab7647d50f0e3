using System;
using System.Text;
using System.Collections;
using UnityEngine;

public class PatchGUI : WindowGUI
{
	public delegate void OnCompletePatchHandler();
	public event OnCompletePatchHandler OnCompletePatchEvent;

	public enum PatchMode
	{
		None,
		QueryInternetConnection,
		Prepare,
		Start,
		Download, 
		Install,
		Finish,
	}

	[SerializeField]
	private CartoonGUI					uiCartoon;
	[SerializeField]
	private GameObject					uiScene;
	[SerializeField]
	private UISprite uiLogo;
	[SerializeField]
	private UISlider _uiPatchProgressPrepare;
	private UISlider uiPatchProgressPrepare { get { return _uiPatchProgressPrepare; } }
	[SerializeField]
	private UISlider _uiPatchProgressCurrent;
	private UISlider uiPatchProgressCurrent { get { return _uiPatchProgressCurrent; } }
	[SerializeField]
	private UISlider _uiPatchProgressWhole;
	private UISlider uiPatchProgressWhole { get { return _uiPatchProgressWhole; } }
	[SerializeField]
	private UILabel		_uiPatchPercentWhole;
	private UILabel		uiPatchPercentWhole { get { return _uiPatchPercentWhole; } }
	[SerializeField]
	private UILabel		_uiPatchMessage;
	private UILabel uiPatchMessage { get { return _uiPatchMessage; } }

	private NPatch.LauncherHandler			patchHandler = new PatchHanlder();

	private PatchMode						mode;
	private float							lastPatchTime;
	private float							preparingPatchPercentage = -1f;
	private bool							isShowedPatchRetryMessageBox = false;
	private bool							isShowedInternetConnectionMessageBox = false;

	private bool							isCheckingInternetConnection = false;
	private bool							isConnectedInternet = false;

	private bool 							isReceivedCountryCode = false;
	private bool 							isUsePrepareProgressBar = true;

	private float 							elapsedTimeCountryCode = 0f;

	private bool							isProgress30Percent = false;
	private bool							isProgress70Percent = false;

	private const float						PatchTimeLimit = 30f;
	private const float 					PatchTimeLimitMax = 120f;
	private float							currentPatchTimeLimit = PatchTimeLimit;

	protected override void Start ()
	{
		uiPatchMessage.text		= string.Empty;
		currentPatchTimeLimit	= PatchTimeLimit;

		base.Start ();
	}

	public void SetPatchProgressPercentage (float current, float whole)
	{
		uiPatchProgressCurrent.value = current;
		uiPatchProgressWhole.value = whole;
		int percent = (int)(whole * 100f);
		uiPatchPercentWhole.text = percent.ToString();
		lastPatchTime = 0f;

		if (isProgress30Percent == false && percent >= 30)
		{
			isProgress30Percent = true;
			GameStatistics.instance.SendFunnel("패치30%", false, true);
		}

		if (isProgress70Percent == false && percent >= 70)
		{
			isProgress70Percent = true;
			GameStatistics.instance.SendFunnel("패치70%", false, true);
		}
	}
	
	public void SetPatchMode (PatchMode patchMode)
	{
		mode					= patchMode;

		long progress = 0;

		var sample = patchHandler as PatchHanlder;
		if (sample != null)
			progress = sample.totalProcessPercentage;

		switch (mode) {
		case PatchMode.None:
			uiPatchMessage.text				= StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
			if (isUsePrepareProgressBar) {
				uiPatchProgressPrepare.gameObject.SetActive(true);
			}
			else {
				uiPatchProgressPrepare.gameObject.SetActive(false);
			}
			uiPatchProgressWhole.gameObject.SetActive(false);
			uiPatchProgressCurrent.gameObject.SetActive(false);
			break;
		case PatchMode.Download:
			uiPatchMessage.text				= string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchingResources), progress);
			uiPatchProgressPrepare.gameObject.SetActive(false);
			uiPatchProgressWhole.gameObject.SetActive(true);
			uiPatchProgressCurrent.gameObject.SetActive(true);
			if (uiCartoon.gameObject.activeSelf == false)
			{
				uiCartoon.PlayCartoon();
				uiScene.SetActive(false);
			}
			break;
		case PatchMode.Install:
			uiPatchMessage.text				= string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchProgress), progress);
			break;
		case PatchMode.Finish:
			if(progress != 0)
				uiPatchMessage.text				= string.Format("{0}({1}%)", StringTableDefineManager.GetString(ClientMessageDefine.PatchProgress), 100);
			uiPatchProgressPrepare.value 	= 1f;
			SetPatchProgressPercentage(1f, 1f);
			break;
		default:
			uiPatchMessage.text				= StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
			break;
		}

		lastPatchTime						= 0f;
	}

	protected override void Awake ()
	{
		ReadyPatch();
		EventGenerator.instance.OnGUIEvent += OnGUIEvent;
	}

	protected override void OnEnable ()
	{
		// 로딩 배경화면 세팅 (타이틀을 윈도우에서 계속유지해서..ㅜ)
		string titleLogoSprite = SpriteManager.GetTitleLogoSprite();
		uiLogo.atlas = AtlasManager.GetAtlas(AtlasType.TitleLogo, titleLogoSprite);
		uiLogo.spriteName = titleLogoSprite;

		uiScene.SetActive(true);
		
		SoundManager.PlayBGM (SoundSceneType.Title);

		SetPatchProgressPercentage(0, 0);

		StartCoroutine(UpdatePreparingPatchBar());
		
		lastPatchTime = -1f;
	}

	protected override void OnDisable ()
	{
		uiCartoon.gameObject.SetActive(false);

		if(uiPatchProgressWhole != null)
		{
			uiPatchProgressWhole.gameObject.SetActive(false);
		}
	}

	protected override void OnDestroy ()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
		}
	}
	
	protected override void Update ()
	{
		// 네트워크 적용 금지 구간
		{
			if (GameConfig.instance.statusForEnterToy != EnterToyStatus.Passed)
			{
				return;
			}
		}

		// 네트워크 가능 구간
		{
			if (mode == PatchMode.None)
			{
				mode = PatchMode.QueryInternetConnection;
				
				InitConnection();
			}
			else if (mode == PatchMode.QueryInternetConnection)
			{		
				if (PreparePatch())
				{
					mode = PatchMode.Prepare;
				}
			}
			else if (mode == PatchMode.Prepare)
			{
				if (isReceivedCountryCode == true)
				{
					StartPatch();
				}
				else
				{
					elapsedTimeCountryCode += Time.deltaTime;
					
					if (elapsedTimeCountryCode > 15.0f)
					{
						Debug.Log("Not Received Server Info!! Set to default");
						
						if (NetworkDefine.IsNeedPatchServerNodeAddresses() == true)
						{
							GameConfig.instance.SetServerNodeWithDefault();

							isReceivedCountryCode = true;
							elapsedTimeCountryCode = 0.0f;
						}
					}
				}
			}
		}
		
		if (patchHandler != null)
		{
			var sample = patchHandler as PatchHanlder;
			if (sample != null && sample.IsShowMessageBoxForConnection())
			{
				lastPatchTime = 0f;
				return;
			}
		}
		
		if (Global.IsValidValue(lastPatchTime) && mode != PatchMode.Finish)
		{		
			lastPatchTime += Time.deltaTime;
			
			if (lastPatchTime >= currentPatchTimeLimit)
			{
				if (isShowedPatchRetryMessageBox == false)
				{
					currentPatchTimeLimit = Mathf.Min(currentPatchTimeLimit * 2.0f, PatchTimeLimitMax);
					Debug.Log ("currentPatchTimeLimit = " + currentPatchTimeLimit);
				}
				
				ShowPatchRetryMessageBox(NPatch.ERRORLEVEL.TIMEOUT, OnPatchRetryMessageBox);		
			}
		}
	}
	
	private IEnumerator UpdatePreparingPatchBar ()
	{
		string			mesasge			= StringTableDefineManager.GetString(ClientMessageDefine.PrepareToPatch);
		float			accumSecs		= 0f;
		int				accumCount		= 0;
		StringBuilder	stringBuilder	= new StringBuilder(256);

		uiPatchProgressPrepare.value = 0f;
		
		while (mode != PatchMode.Download && mode != PatchMode.Install)
		{
			if (isUsePrepareProgressBar)
			{
				float percentage = uiPatchProgressPrepare.value + Time.deltaTime * 0.1f;
				uiPatchProgressPrepare.value = (percentage > 1f) ? 0f : percentage;
			}
			else
			{
				stringBuilder.Remove(0, stringBuilder.Length);
				stringBuilder.Append(mesasge);

				for (int i = 0; i < 3; ++i)
				{
					if (i < accumCount)
							stringBuilder.Append(".");
					else	stringBuilder.Append("[1e1e17].");
				}

				accumSecs += Time.deltaTime;
				if (accumSecs > 0.5f)
				{
					accumSecs = 0f;
					if (++accumCount > 3)
						accumCount = 0;
				}

				uiPatchMessage.text = stringBuilder.ToString();
			}
			yield return null;
		}
	}

	private void CheckInternetConnection()
	{
		bool isConnected = NPatch.HWChecker.Instance.IsConnectedInternet;
	}

	private void OnReceivedInternetConnectionEvent(bool connected)
	{
		isConnectedInternet = connected;
	}
	
	private delegate void ResultOfInternetConnectionDelegate(bool connected);
	
	private void InitConnection()
	{
		isCheckingInternetConnection = false;
		isConnectedInternet = false;
		isShowedInternetConnectionMessageBox = false;
		isShowedPatchRetryMessageBox = false;
		
		StartCheckInternetConnection(OnReceivedInternetConnectionEvent);		
	}
	
	private void StartCheckInternetConnection(ResultOfInternetConnectionDelegate handler)
	{
		isCheckingInternetConnection = true;
		
		try
		{
			AndroidJavaClass unityPlayer	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity		= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call ("runOnUiThread", new AndroidJavaRunnable
			(
				() =>
				{
					using (var plugin = new AndroidJavaObject(GameDefs.AndroidActivityName))
					{
						if (plugin != null)
						{
							bool connected = plugin.Call<bool>("IsConnectedInternet");
							
							if (handler != null)
							{
								handler(connected);
							}
							
							isCheckingInternetConnection = false;
						}
					}
				}
			));
		}
		catch (Exception e)
		{
			if (handler != null)
			{
				handler(false);
			}
			isCheckingInternetConnection = false;
		}
	}

	private bool PreparePatch()
	{
		if (isCheckingInternetConnection == true || isShowedInternetConnectionMessageBox == true)
		{
			return false;
		}
		
		if (isConnectedInternet == false)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableDefineManager.GetString(ClientMessageDefine.InternetIsNotConnected), OnInternetConnectionMessageBox);
			isShowedInternetConnectionMessageBox = true;
			return false;
		}
		
		return true;
	}
	
	private void OnInternetConnectionMessageBox(MessageBoxResult result)
	{
		SetPatchMode(PatchGUI.PatchMode.None);
		isShowedInternetConnectionMessageBox = false;
	}

	public void ReadyPatch()
	{
		SetPatchMode(PatchMode.None);
	}
	
	public void StartPatch()
	{
		SetPatchMode(PatchMode.Start);
		
		string localPath = Global.defaultDataPath + "/Resources/";
		
		string package = "android";
		
#if UNITY_IOS
    	package = "iOS";
#endif
		
		NetworkDefine.urlPatchServer = string.Format("{0}/{1}/{2}", "http://patch-cdn.example/liveJapan", package, GameDefs.DataVersion);
		NPatchLauncherBehaviour.PatchStart(localPath, NetworkDefine.urlPatchServer, patchHandler);

		// 패치 시작
		AdjustSpectrumManager.instance.TrackInGameEvent(AdjustSpectrumManager.AdjustEventType.ContentDLStart);

		GameStatistics.instance.SendFunnel("패치", true, true);
	}

	public void EndPatch()
	{
		// Server	
		NetworkDefine.SetServerAddresses();
		
		NetworkDefine.urlGameServer = NetworkDefine.GetServerAddress(GameConfig.instance.serverNode);
		NetworkManager.instance.SendGetServerInfo();

		SetPatchMode(PatchMode.Finish);
		
		if (OnCompletePatchEvent != null)
		{
			OnCompletePatchEvent();
		}

		// 패치 끝
		AdjustSpectrumManager.instance.TrackInGameEvent(AdjustSpectrumManager.AdjustEventType.ContentDLEnd);
	}
	
	private void ChangeLogo()
	{
	}
	
	public void ShowPatchRetryMessageBox(NPatch.ERRORLEVEL errorLevel, MessageBoxData.DelegateResultHanlder handler = null)
	{		
		if (isShowedPatchRetryMessageBox == true)
		{
			return;
		}

		string message = string.Empty;

		switch (errorLevel)
		{
		case NPatch.ERRORLEVEL.INPUTERROR:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_INPUTERROR);
			break;
		case NPatch.ERRORLEVEL.DEVICECHECKERROR:
		case NPatch.ERRORLEVEL.GETVERSIONERROR:
		case NPatch.ERRORLEVEL.ALLOCMEMORYERROR:
		case NPatch.ERRORLEVEL.LOADSYSTEMINFOERROR:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_LOADSYSTEMINFO);
			break;
		case NPatch.ERRORLEVEL.UNKNOWNERROR:
		case NPatch.ERRORLEVEL.SAMEPATCHERROR:
		case NPatch.ERRORLEVEL.VERIFYERROR:
		case NPatch.ERRORLEVEL.TIMEOUT:
		case NPatch.ERRORLEVEL.NETWORKERROR:
		case NPatch.ERRORLEVEL.DISCONNECTED:
		case NPatch.ERRORLEVEL.START:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_NEEDRETRY);
			break;
		case NPatch.ERRORLEVEL.DOWNLOADERROR:
		case NPatch.ERRORLEVEL.DOWNLOADERROR_ALREADYDOWNLOADING:
		case NPatch.ERRORLEVEL.CORRUPTIONERROR:
		case NPatch.ERRORLEVEL.SYSTEMINFODOWNLOADERROR:
		case NPatch.ERRORLEVEL.LACKOFFREESPACE:
			message = StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_NEEDRETRYAFTERREMOVE);
			break;
		}

		if (message != null && errorLevel != NPatch.ERRORLEVEL.SUCCESS)
		{
			message = string.Format("{0} ({1})",message,(int)errorLevel);
		}
		
		AlarmManager.instance.AlarmClientMessage(message, handler);
		isShowedPatchRetryMessageBox = true;
		lastPatchTime = -1f;	
	}

	
	private void OnPatchRetryMessageBox(MessageBoxResult result)
	{
		SetPatchMode(PatchMode.None);
		isShowedPatchRetryMessageBox = false;
	}

	public void OnHackDetected(string errorMessage)
	{
		GameApp.ShowHackDetectionMessage(errorMessage, OnClickHackDetectionMessage);
	}

	public void OnClickHackDetectionMessage(MessageBoxResult result)
	{
		GameApp.QuitApplication();
	}

	private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
	{
		switch (guiEvent)
		{
		case GUIEventType.EnablePatchGUI:
			isReceivedCountryCode = true;
			break;
		default:
			break;
		}
	}
}
