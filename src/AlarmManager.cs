/*
 * Turns server error codes and client-side text into message box requests and attaches the action
 * each box runs when it is dismissed. The server path runs in this order: IsNotShowMessageBox may
 * cancel the box, GetErrorMessage builds the text, system codes get their number appended, and
 * ProcessServerExceptionError may attach a retry, quit or logout handler. The caller's handler is
 * added only when no such handler was attached. The client, tip and cheat variants fill a
 * MessageBoxData directly. Every box except the tip box is opened through
 * MessageBoxManager.RequestOpen, and the one shared instance is built eagerly and reached through
 * the static instance property.
 */
using UnityEngine;
using System;
using System.Globalization;

public class AlarmManager
{
	private AlarmManager()
	{
	}
	/// <summary>
	/// Created by the static initializer, so instance can be used before Create is called.
	/// </summary>
	private static readonly AlarmManager _instance = new AlarmManager();
	public static AlarmManager instance { get { return _instance; } }

	public void Create()
	{
	}

	/// <summary>
	/// Splits the packet into its ERROR code and msg text and forwards them to the ErrorCodes
	/// overload, so resultPacket must not be null.
	/// </summary>
	public void AlarmServerMessage(string packetName, ResultPacket resultPacket, MessageBoxData.DelegateResultHanlder resultHandler = null, bool isDevelopeMessage = false)
	{
		AlarmServerMessage(packetName, resultPacket.ERROR, resultPacket.msg, resultHandler, isDevelopeMessage);
	}

	public void AlarmServerMessage(string packetName, ErrorCodes errorCodes, string specificErrorMessage = "", MessageBoxData.DelegateResultHanlder resultHandler = null, bool isDevelopeMessage = false)
	{
		// In the lobby, ERROR_PACKET_NO_WRONG shows no box at all; the handler, if one is given,
		// is called at once with an OK result instead.
		if (IsNotShowMessageBox(errorCodes, resultHandler))
		{
			return;
		}

		MessageBoxData messageBoxData = new MessageBoxData();

		messageBoxData.isDevelopeMessage = isDevelopeMessage;
		messageBoxData.messageText = GetErrorMessage(errorCodes, specificErrorMessage);
		// During repeat play the box closes itself after 2 seconds, except for the shop packets
		// named in IsAutoClosePacketOnRepeatPlay, which wait for the player.
		if (RepeatPlayManager.instance.isRepeating == true &&
			IsAutoClosePacketOnRepeatPlay(packetName) == true)
		{
			messageBoxData.autoCloseTime = 2.0f;
		}
		// For example, code 503 turns "text" into "text\nerror code : 503".
		if (IsServerSystemErrorCode(errorCodes) == true)
		{
			messageBoxData.messageText = string.Format ("{0}\nerror code : {1}", messageBoxData.messageText, (int)errorCodes);
		}

		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;

		// If ProcessServerExceptionError attached its own retry, quit or logout handler, the
		// caller's handler is not added. In the dungeon branch it returns false, so the caller's
		// handler is still attached there.
		if (ProcessServerExceptionError(messageBoxData, packetName, errorCodes, specificErrorMessage) == false &&
			resultHandler != null)
		{
			messageBoxData.OnResultHandler += resultHandler;
		}

		InputController.instance.isErrorCodeAlarm = true;

		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	/// <summary>
	/// Sends serverMessage through the plain client path, so none of the error-code checks,
	/// auto-close rules or exception handlers above are applied.
	/// </summary>
	public void AlarmServerMessage(string serverMessage, string errorMessage, int errorCode, bool isDevelopeMessage = false)
	{
		string messageText = string.Format ("{0}", serverMessage);
		AlarmClientMessage (messageText, null, isDevelopeMessage);
		return;
	}

	/// <summary>
	/// Follows the same steps as the ErrorCodes overload, but param fills the placeholders of the
	/// string table entry, and the tutorial's instant button lock is released before the box opens.
	/// </summary>
	public void AlarmServerMessageWithParams(string packetName, ResultPacket resultPacket, MessageBoxData.DelegateResultHanlder resultHandler, bool isDevelopeMessage = false, params object[] param)
	{
		if (IsNotShowMessageBox(resultPacket.ERROR, resultHandler))
		{
			return;
		}

		MessageBoxData messageBoxData = new MessageBoxData();

		messageBoxData.isDevelopeMessage = isDevelopeMessage;
		messageBoxData.messageText = GetErrorMessage(resultPacket.ERROR, resultPacket.msg, param);
		if (RepeatPlayManager.instance.isRepeating == true &&
			IsAutoClosePacketOnRepeatPlay(packetName) == true)
		{
			messageBoxData.autoCloseTime = 2.0f;
		}
		if (IsServerSystemErrorCode(resultPacket.ERROR) == true)
		{
			messageBoxData.messageText = string.Format ("{0}\nerror code : {1}", messageBoxData.messageText, (int)resultPacket.ERROR);
		}

		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;

		if (ProcessServerExceptionError(messageBoxData, packetName, resultPacket.ERROR, resultPacket.msg) == false &&
			resultHandler != null)
		{
			messageBoxData.OnResultHandler += resultHandler;
		}

		TutorialManager.instance.UnLockInstantLockButton ();
		InputController.instance.isErrorCodeAlarm = true;

		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	private string GetErrorMessage(ErrorCodes errorCodes, string specificErrorMessage = "", params object[] param)
	{
		if (errorCodes == ErrorCodes.ERROR_UNDER_CONSTRUCTION)
		{
			// specificErrorMessage is read as a date and time, converted to local time and
			// formatted with the short "g" pattern in the culture of the configured game language,
			// then put into the table string. If parsing fails, dateTime keeps its default value
			// and is still converted and formatted.
			DateTime dateTime;
			CultureInfo cultureInfo = new CultureInfo (EnumFunctions.instance.GetLanguageCultureName (GameConfig.instance.language));
			DateTime.TryParse (specificErrorMessage, out dateTime);
			dateTime = dateTime.ToLocalTime ();
			string timeToString = dateTime.ToString("g", cultureInfo);
			return String.Format (StringTableManager.GetString (errorCodes), timeToString);
		}
		else if (errorCodes == ErrorCodes.ERROR_RESTRICTION)
		{
			// The server's own text is shown as it is, without using the string table.
			return specificErrorMessage;
		}
		else
		{
			// Values in param fill {0}, {1} and so on. With no extra arguments, param is an empty
			// array, so a table string without placeholders comes back unchanged.
			return String.Format (StringTableManager.GetString (errorCodes), param);
		}
	}

	/// <summary>
	/// The system ranges are 500 to 599, 5000 to 5999, and -2999 to -1000. For example, -1000 and
	/// 5999 return true, while -3000 and 600 return false.
	/// </summary>
	private bool IsServerSystemErrorCode(ErrorCodes errorCode)
	{
		if (600 > (int)errorCode && (int)errorCode >= 500)
		{
			return (true);
		}
		if (6000 > (int)errorCode && (int)errorCode >= 5000)
		{
			return (true);
		}
		if (-1000 >= (int)errorCode && (int)errorCode > -3000)
		{
			return (true);
		}
		return (false);
	}

	/// <summary>
	/// Returns false only for the seven listed shop packet names, so only those boxes stay open
	/// during repeat play; any other name returns true.
	/// </summary>
	private bool IsAutoClosePacketOnRepeatPlay(string packetName)
	{
		if (packetName.CompareTo("GET_SHOP_FIRST_BUY") == 0 ||
			packetName.CompareTo("GET_SHOP_LIST") == 0 ||
			packetName.CompareTo("SHOP_BUY") == 0 ||
			packetName.CompareTo("SHOP_BUY_CONTENTS") == 0 ||
			packetName.CompareTo("SHOP_ENABLE_BUY") == 0 ||
			packetName.CompareTo("SHOP_BUY_CASH_GOOGLE") == 0 ||
			packetName.CompareTo("SHOP_BUY_CASH_APPLE") == 0)
		{
			return (false);
		}

		return (true);
	}

	/// <summary>
	/// Returns true only in the Lobby scene and only for ERROR_PACKET_NO_WRONG. When GameApp is
	/// missing, or the game is in any other scene, the box is shown.
	/// </summary>
	private bool IsNotShowMessageBox(ErrorCodes errorCodes, MessageBoxData.DelegateResultHanlder resultHandler)
	{
		if (GameApp.instance == null)
		{
			return (false);
		}
		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
		{
			return (false);
		}
		if (errorCodes == ErrorCodes.ERROR_PACKET_NO_WRONG)
		{
			if (resultHandler != null)
			{
				MessageBoxResult messageBoxResult = new MessageBoxResult();
				messageBoxResult.resultType = MessageBoxResultType.OK;
				resultHandler (messageBoxResult);
			}
			return (true);
		}
		return (false);
	}

	/// <summary>
	/// Returns true when it has attached its own dismissal handler, which tells the caller to leave
	/// out the caller's handler. The checks run in a fixed order: resend state first, then the
	/// dungeon scene, then the code switch, then the negative range.
	/// </summary>
	private bool ProcessServerExceptionError(MessageBoxData messageBoxData, string packetName, ErrorCodes errorCodes, string specificErrorMessage = "")
	{
		if (NetworkManager.instance.IsResendPacket(packetName) == true)
		{
			// Only a lost connection on a resendable packet offers a retry. The packet name is
			// stored as an expand param so OnClickRetrySendPacket can find it again; for any other
			// error the pending resend is removed.
			if (errorCodes.CompareTo(ErrorCodes.ERROR_NOT_CONNECTED_NETWORK) == 0)
			{
				messageBoxData.AddExpandParam(packetName);
				messageBoxData.OnResultHandler += OnClickRetrySendPacket;
				return (true);
			}
			else
			{
				NetworkManager.instance.RemovePacketResend(packetName);
			}
		}

		// In a dungeon, every packet except the three result packets and the two shop packets
		// named here turns live packets off and returns false. The switch below is then skipped,
		// so no quit or logout is attached.
		if (GameApp.instance != null &&
			GameApp.instance.gameSceneType == GameSceneType.Dungeon &&
			packetName.CompareTo("GAME_RESULT") != 0 &&
			packetName.CompareTo("REQ_RESULT_PVP") != 0 &&
			packetName.CompareTo("REQ_STAGE_RESULT") != 0 &&
			packetName.CompareTo("SHOP_ENABLE_BUY") != 0 &&
			packetName.CompareTo("SHOP_BUY_CASH_GOOGLE") != 0)
		{
			NetworkManager.instance.isEnableLivePacket = false;
			return (false);
		}

		switch (errorCodes)
		{
			// These service-level errors stop live packets and quit the game when OK is pressed.
			case ErrorCodes.ERROR_OUT_OF_SERVICE:
			case ErrorCodes.ERROR_INVALID_PACKET:
			case ErrorCodes.ERROR_CLOSE_CBT:
			case ErrorCodes.ERROR_UNDER_CONSTRUCTION:
				NetworkManager.instance.isEnableLivePacket = false;
				messageBoxData.OnResultHandler += OnClickQuitGame;
				return (true);
			// These errors stop live packets and log out with LogOutType.System when OK is
			// pressed.
			case ErrorCodes.ERROR_ALREADY_CLEAR_TUTORIAL:
			case ErrorCodes.ERROR_ALREADY_RECV_REWARD:
			case ErrorCodes.ERROR_ALREADY_RECV_SUB_STORY_REWARD:
			case ErrorCodes.ERROR_MISSING_ERROR_CODE:
			case ErrorCodes.ERROR_LOST_NETWORK_CONNECT:
			case ErrorCodes.ERROR_JSON_PARSING_ERROR:
			case ErrorCodes.ERROR_PVP_ALREADY_REV_RESULT:
			case ErrorCodes.ERROR_EQUIPMENT_ALREADY_EQUIP:
				NetworkManager.instance.isEnableLivePacket = false;
				messageBoxData.OnResultHandler += OnClickLogOut;
				return (true);
			case ErrorCodes.ERROR_RESTRICTION:
				NetworkManager.instance.isEnableLivePacket = false;
				messageBoxData.OnResultHandler += OnClickLogOutOnRestriction;
				return (true);
		}

		// This is the same negative range as IsServerSystemErrorCode and is only reached by codes
		// the switch did not match. For example, -1500 leads to a system logout.
		if (-1000 >= (int)errorCodes && (int)errorCodes > -3000)
		{
			NetworkManager.instance.isEnableLivePacket = false;
			messageBoxData.OnResultHandler += OnClickLogOut;
			return (true);
		}

		return (false);
	}

	private void OnClickRetrySendPacket(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		// expandParams[0] holds the packet name added by AddExpandParam in
		// ProcessServerExceptionError.
		NetworkManager.instance.TryResendPacket((string)result.expandParams[0]);
	}

	private void OnClickQuitGame(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		// Without a GameApp, the Unity application is quit directly.
		if (GameApp.instance == null)
		{
			Application.Quit ();
			return;
		}
		GameApp.instance.QuitGame ();
	}

	private void OnClickLogOut(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		if (GameApp.instance != null)
		{
			GameApp.instance.LogOut (LogOutType.System);
		}
	}

	private void OnClickLogOutOnRestriction(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
			return;

		if (GameApp.instance != null)
		{
			GameApp.instance.LogOut (LogOutType.Restriction);
		}
	}

	/// <summary>
	/// Of the client overloads, only this one sets isErrorCodeAlarm before passing the text on.
	/// </summary>
	public void AlarmClientMessage(ErrorCodes errorCode, MessageBoxData.DelegateResultHanlder resultHandler = null, bool isDevelopeMessage = false)
	{
		InputController.instance.isErrorCodeAlarm = true;
		AlarmClientMessage(StringTableManager.GetString(errorCode), resultHandler, isDevelopeMessage);
	}

	public void AlarmClientMessage(ClientMessage clientMessage, MessageBoxData.DelegateResultHanlder resultHandler = null, bool isDevelopeMessage = false)
	{
		AlarmClientMessage(StringTableManager.GetString(clientMessage), resultHandler, isDevelopeMessage);
	}

	public void AlarmClientMessage(MessageBoxType boxType, MessageBoxData.DelegateResultHanlder resultHandler = null, bool isDevelopeMessage = false)
	{
		AlarmClientMessage(StringTableManager.GetString(boxType), resultHandler, isDevelopeMessage);
	}

	public void AlarmClientMessage(string message, MessageBoxData.DelegateResultHanlder resultHandler = null, bool isDevelopeMessage = false)
	{
		MessageBoxData messageBoxData = new MessageBoxData();

		messageBoxData.messageText = message;
		messageBoxData.isDevelopeMessage = isDevelopeMessage;
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
		if (resultHandler != null)
		{
			messageBoxData.OnResultHandler += resultHandler;
		}

		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

    /// <summary>
    /// A titled message with only an OK button and no result handler.
    /// </summary>
    public void AlarmClientMessage(string title, string message)
    {
        AlarmClientMessage(title, message, null);
    }

    public void AlarmClientMessage(string title, string message, MessageBoxData.DelegateResultHanlder resultHandler, bool isDevelopeMessage = false)
    {
        MessageBoxData messageBoxData = new MessageBoxData();

        messageBoxData.titleMessage = title;
        messageBoxData.messageText = message;
        messageBoxData.isDevelopeMessage = isDevelopeMessage;
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
        // If resultHandler is null, the += leaves OnResultHandler unchanged.
        messageBoxData.OnResultHandler += resultHandler;

        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

	/// <summary>
	/// Shows OK and Cancel buttons, so the handler tells the two choices apart by the resultType it
	/// receives.
	/// </summary>
	public void AlarmClientMessageSelectType(string message, MessageBoxData.DelegateResultHanlder resultHandler, bool isDevelopeMessage = false)
	{
		MessageBoxData messageBoxData = new MessageBoxData();

		messageBoxData.messageText = message;
		messageBoxData.isDevelopeMessage = isDevelopeMessage;
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		messageBoxData.OnResultHandler += resultHandler;

		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

    public void AlarmClientMessageSelectType(string title, string message, MessageBoxData.DelegateResultHanlder resultHandler, bool isDevelopeMessage = false)
    {
        MessageBoxData messageBoxData = new MessageBoxData();

        messageBoxData.titleMessage = title;
        messageBoxData.messageText = message;
        messageBoxData.isDevelopeMessage = isDevelopeMessage;
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        messageBoxData.OnResultHandler += resultHandler;

        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

	public void AlarmTipMessage(string message)
	{
		MessageBoxData messageBoxData = new MessageBoxData();
		
		messageBoxData.messageText = message;
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
		messageBoxData.titleMessage = StringTableManager.GetString(UIText.TipTitle);

		// Skips MessageBoxManager: a Create event is raised for the tip window, which is then
		// looked up and shown directly.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUITip);
		MessageBoxGUITip messageBoxTip = GUIManager.instance.GetWindow(WindowType.MessageBoxGUITip) as MessageBoxGUITip;
		messageBoxTip.Show(ref messageBoxData);
	}

	public void AlarmCheatMessage(string message)
	{
		MessageBoxData messageBoxData = new MessageBoxData();

		messageBoxData.messageText = message;
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;

		// Closes itself after 1 second and has no result handler.
		messageBoxData.autoCloseTime = 1.0f;

		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}
}
