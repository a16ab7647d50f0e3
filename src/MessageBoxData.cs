/*
 * Holds the settings for one message box, including its text, button layout, optional title,
 * warning and button labels, extra parameters and a result event. A caller fills the fields or
 * calls SetMessageBoxData, subscribes to OnResultHandler, and passes the object on. The box raises
 * CallEventResultHandler with the player's choice.
 */
using System;
using System.Collections.Generic;

public class MessageBoxData
{
	/// <summary>
	/// Icon kinds of a message box: DEFAULT is the plain box, ITEM the box with an item portrait.
	/// </summary>
	public static class IconType
	{
		public const MessageBoxIconType DEFAULT = MessageBoxIconType.None;
		public const MessageBoxIconType ITEM = MessageBoxIconType.Item;
	}

	public delegate void DelegateResultHanlder(MessageBoxResult result);

	public string messageText;

	public MessageBoxShowType messageBoxButtonType;

	public bool isDevelopeMessage;

	public string titleMessage;

	public string warningMessage;

	public string OKButtonText;

	public string cancelButtonText;

	public string checkBoxText;

	public float autoCloseTime;

	private List<object> _expandParams;

	public MessageBoxIconType messageBoxIconType;

	public ButtonState OKButtonState = ButtonState.On;

	/// <summary>
	/// Starts at -1 until a caller assigns an ID.
	/// </summary>
	public long instanceID = -1L;

	public event DelegateResultHanlder OnResultHandler;

	public List<object> expandParams
	{
		get
		{
			return _expandParams;
		}
	}

	public void CallEventResultHandler(MessageBoxResult result)
	{
		// Copies the event into a local first, so the null check and the call use the same
		// subscriber list.
		DelegateResultHanlder onResultHandler = this.OnResultHandler;
		if (onResultHandler != null)
		{
			onResultHandler(result);
		}
	}

	public void RemoveResultHander()
	{
		// Removing the delegate's whole invocation list from itself leaves null, which drops every
		// subscriber at once.
		this.OnResultHandler = (DelegateResultHanlder)Delegate.RemoveAll(this.OnResultHandler, this.OnResultHandler);
	}

	public void AddExpandParam(object param)
	{
		// The list stays null until the first parameter is added, so expandParams returns null for
		// a box with no extra parameters.
		if (_expandParams == null)
		{
			_expandParams = new List<object>();
		}
		_expandParams.Add(param);
	}

	public void SetMessageBoxData(string message, DelegateResultHanlder resultHandler, MessageBoxShowType showType, string OKString = null, string CancelString = null)
	{
		messageText = message;
		// Uses += rather than =, so calling this again on the same object adds another handler and
		// keeps the earlier ones.
		OnResultHandler += resultHandler;
		messageBoxButtonType = showType;
		OKButtonText = OKString;
		cancelButtonText = CancelString;
	}
}
