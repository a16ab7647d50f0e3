/*
 * Runs a single persistent message-box service for a Unity scene. It builds a landscape box, a
 * portrait box and a toast box as children of its own GameObject. Only one box is shown at a time;
 * requests that arrive while a box is open wait in a first-in, first-out queue. Each shown request
 * gets ResultHandler attached, and that handler opens the next queued request. The button and
 * title labels are read from the string table on first use and kept until cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageBoxManager : MonoBehaviour
{
	protected MessageBoxData currectMessageBoxData;
	protected Queue<MessageBoxData> messageBoxDataQueue = new Queue<MessageBoxData>();

	[HideInInspector] public MessageBoxGUI messageBox;
	[HideInInspector] public MessageBoxGUIPortrait messageBoxGUIPortrait;
	[HideInInspector] public ToastMessageBoxGUI toastMessageBox;

	/// <summary>
	/// An empty value counts as unloaded, so assigning string.Empty makes the next get read the
	/// string table again.
	/// </summary>
	private static string _OKString = null;
	public static string OKString
	{
		get
		{
			if (string.IsNullOrEmpty(MessageBoxManager._OKString))
			{
				MessageBoxManager._OKString = StringTableDefineManager.GetString(ClientMessageDefine.Ok);
			}
			return MessageBoxManager._OKString;
		}
		set
		{
			MessageBoxManager._OKString = value;
		}
	}

	private static string _cancelString;
	public static string cancelString
	{
		get
		{
			if (string.IsNullOrEmpty(MessageBoxManager._cancelString))
			{
				MessageBoxManager._cancelString = StringTableDefineManager.GetString(ClientMessageDefine.Cancel);
			}
			return MessageBoxManager._cancelString;
		}
		set
		{
			MessageBoxManager._cancelString = value;
		}
	}
	
	private static string _noticeString;
	public static string noticeString
	{
		get
		{
			if (string.IsNullOrEmpty(MessageBoxManager._noticeString))
			{
				MessageBoxManager._noticeString = StringTableDefineManager.GetString(ClientMessageDefine.CommonNotice);
			}
			return MessageBoxManager._noticeString;
		}
		set
		{
			MessageBoxManager._noticeString = value;
		}
	}

	/// <summary>
	/// The instance getter calls AddComponent, which runs Awake right away, so all three box
	/// components exist before the getter returns.
	/// </summary>
	private void Awake()
	{
		Transform thisTransform = transform;

		// message box create
		GameObject obj = ResourceManager.CreateGUIPrefab("CommonGroup/MessageBoxGUI", thisTransform.gameObject);
		messageBox = obj.GetComponent<MessageBoxGUI>();
		UtilFunc.SetTransform(messageBox.gameObject, thisTransform, obj.transform);

		obj = ResourceManager.CreateGUIPrefab("CommonGroup/MessageBoxGUIPortrait", thisTransform.gameObject);
		messageBoxGUIPortrait = obj.GetComponent<MessageBoxGUIPortrait>();
		UtilFunc.SetTransform(messageBoxGUIPortrait.gameObject, thisTransform, obj.transform);
		
		// toast message box create
		obj = ResourceManager.CreateGUIPrefab("CommonGroup/ToastMessageBoxGUI", thisTransform.gameObject);
		toastMessageBox = obj.GetComponent<ToastMessageBoxGUI>();
		UtilFunc.SetTransform(toastMessageBox.gameObject, thisTransform, obj.transform);
		
		// Keeps the manager and its child boxes alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}

	private static MessageBoxManager _instance = null;
	public static MessageBoxManager instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = new GameObject();
				_instance = obj.AddComponent<MessageBoxManager>();
				_instance.name = "MessageBoxManager";
            }

			return _instance; 
		}
	}

	/// <summary>
	/// The labels are always reset, but when the old scene was LOGIN, the queue and any open
	/// windows are left as they are.
	/// </summary>
	public void Clear(GameSceneType oldGameSceneType)
	{
		OKString = string.Empty;
		cancelString = string.Empty;
		noticeString = string.Empty;

		if (oldGameSceneType == GameSceneType.LOGIN)
			return;

		currectMessageBoxData = null;
		messageBoxDataQueue.Clear();
		
		messageBox.CloseWindow();
		messageBoxGUIPortrait.CloseWindow();
	}

	public void RequestOpen(ref MessageBoxData data)
	{
		// While either box is open, the request is queued. It is dropped without notice if there
		// is no GameApp or the scene is LOGIN.
		if (true == messageBox.isOpened)
		{
			if (GameApp.instance == null)
				return;

			if (GameApp.instance.gameSceneType == GameSceneType.LOGIN)
				return;

			messageBoxDataQueue.Enqueue(data);
		}
		else if (messageBoxGUIPortrait.isOpened)
		{
			if (GameApp.instance == null)
				return;
			
			if (GameApp.instance.gameSceneType == GameSceneType.LOGIN)
				return;
			
			messageBoxDataQueue.Enqueue(data);				
		}
		else
		{
			currectMessageBoxData = data;
			// Attaching ResultHandler lets closing this box trigger the next queued one.
			currectMessageBoxData.OnResultHandler += new MessageBoxData.DelegateResultHanlder(ResultHandler);
			// A DEFAULT icon uses the plain box; any other icon type uses the portrait box.
			if (data.messageBoxIconType == MessageBoxData.IconType.DEFAULT)
			{
				messageBox.Show(ref data);
			}
			else
			{
				messageBoxGUIPortrait.Show(ref data);
			}
		}
	}

	/// <summary>
	/// Clears the current request, then shows the oldest queued request, if there is one.
	/// </summary>
	protected void ResultHandler(MessageBoxResult result)
	{
		currectMessageBoxData = null;

		if (0 == messageBoxDataQueue.Count)
			return;

		MessageBoxData data = messageBoxDataQueue.Dequeue();
		currectMessageBoxData = data;
		currectMessageBoxData.OnResultHandler += new MessageBoxData.DelegateResultHanlder(ResultHandler);
		if (data.messageBoxIconType == MessageBoxData.IconType.DEFAULT)
		{
			messageBox.Show(ref data);
		}
		else
		{
			messageBoxGUIPortrait.Show(ref data);
		}
	}
}
