/*
 * Turns a clicked link inside a chat text list into a popup request. The link text is split on
 * commas into a chat type, an id and an optional random token, and these are passed to
 * ChattingManager along with this component's tab.
 */
using UnityEngine;
using System;

public class ChattingLinkManager : MonoBehaviour
{
	private UITextList uiTextList;

	public ChatTabType chatTabType;

	private void Awake()
	{
		if(uiTextList == null)
		{
			uiTextList = GetComponent<UITextList>();;
		}
	}

	private void ProcessLink(string link)
	{
		string[] split = link.Split(',');
		// A link with fewer than two fields, such as one with no comma, is ignored.
		if(split.Length < 2) return;

		ChatType chatType = EnumFunctions.instance.GetChatType(split[0]);
		long iid = -1;
		if(split.Length >= 2)
		{
			iid = DataFunc.ConvertHexU32(split[1]);
		}
		string random = string.Empty;
		if(split.Length >= 3)
		{
			random = split[2];
		}

		ChattingManager.instance.OpenPopupAsLink(chatType, iid,random,chatTabType);
	}

	private void OnClick()
	{
		if(uiTextList == null || uiTextList.textLabel == null) return;

		// The point of the last NGUI raycast hit picks which link in the label was touched.
		string link = uiTextList.textLabel.GetUrlAtPosition(UICamera.lastHit.point);
		if(Global.IsInvalidValue(link)) return;

		ProcessLink(link);
	}
}
