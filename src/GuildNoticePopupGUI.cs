/*
 * Edits the guild notice and introduction in a popup. Opening the window loads the current texts
 * from GuildSystemManager into the two inputs, remembers them, and registers the cancel handler
 * with InputController; CloseWindow removes that handler again. Pressing OK filters both texts,
 * rejects them if any character is Hangul, cuts them to their length limits and sends a modify
 * request only for text that differs from what was loaded. The submit handlers only warn about
 * length; the cut on OK is what enforces it.
 */
using UnityEngine;



public class GuildNoticePopupGUI : WindowGUI
{
	[SerializeField]
	UILabel			uiLabelModification;
	[SerializeField]
	UILabel			uiLabelNotice;
	[SerializeField]
	UILabel			uiLabelIntro;
	[SerializeField]
	UIInput			uiInputNotice;
	[SerializeField]
	UIInput			uiInputIntro;
	[SerializeField]
	UIButton		uiOkButton;
	[SerializeField]
	UIButton		uiCloseButton;

	/// <summary>
	/// Notice and intro text as loaded or last sent; empty when the guild had none. Used to detect
	/// edits.
	/// </summary>
	string			preNoticeText;
	string			preIntroText;
	/// <summary>
	/// Maximum characters kept for the notice and intro; longer text is cut on OK, so a
	/// 50-character notice keeps its first 45.
	/// </summary>
	int				noticelen = 45;
	int				introlen = 19;
    protected override void Awake()
    {
		UIEventListener.Get(uiOkButton.gameObject).onClick		+= OnOkEvent;
		UIEventListener.Get(uiCloseButton.gameObject).onClick 	+= OnCloseCancelEvent;

		EventDelegate submitEvent 			= new EventDelegate(OnNoticeSubmit);	
		uiInputNotice.onSubmit.Add(submitEvent);      
		
		EventDelegate introsubmitEvent 		= new EventDelegate(OnIntroSubmit);
		uiInputIntro.onSubmit.Add(introsubmitEvent);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (uiOkButton != null)
		{
			UIEventListener.Get(uiOkButton.gameObject).onClick		-= OnOkEvent;
		}

		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick	-= OnCloseCancelEvent;
		}
	}

	protected override void OnEnable()
	{
		uiLabelModification.text = StringTableManager.GetGuildText(GuildText.GuildWriteNotice);
		uiLabelNotice.text = StringTableManager.GetGuildText(GuildText.GuildNotice);
		uiLabelIntro.text = StringTableManager.GetGuildText(GuildText.GuildIntroduce);
		uiOkButton.titleText = MessageBoxManager.OKString;
	}

	protected override void OnDisable()
	{
	} 

	protected override void Start()
	{
	}

	
	protected override void Update()
	{
	}

	public override bool OpenWindow()
	{
		UpdaetNoticeTextInfomation();
		// The cancel handler goes onto InputController's popup stack so its popup close action
		// routes here; CloseWindow takes it off again.
		InputController.instance.PushPopup(OnCloseCancelEvent, false);		
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction(OnCloseCancelEvent);	
		return base.CloseWindow();
	}

	void UpdaetNoticeTextInfomation()
	{
		GuildMyInfo guildinfo		= GuildSystemManager.instance.guilduserinfo;								
		if (uiInputNotice != null)
		{
			// With no stored notice, the input shows the default message and the remembered text
			// is empty.
			if (string.IsNullOrEmpty(guildinfo.guildInfo.guild_notice) == false)
			{
				uiInputNotice.defaultText	= guildinfo.guildInfo.guild_notice;
				uiInputNotice.value			= guildinfo.guildInfo.guild_notice;
				preNoticeText				= guildinfo.guildInfo.guild_notice;
			}
			else
			{
				uiInputNotice.value			= StringTableManager.GetGuildText(GuildText.GuildNoticeDefaultMessage);
				uiInputNotice.defaultText	= StringTableManager.GetGuildText(GuildText.GuildNoticeDefaultMessage);
				preNoticeText				= string.Empty;
			}
		}

		if (uiInputIntro != null)
		{
			if (string.IsNullOrEmpty(guildinfo.guildInfo.guild_intro) == false)
			{
				uiInputIntro.defaultText	= guildinfo.guildInfo.guild_intro;
				uiInputIntro.value			= guildinfo.guildInfo.guild_intro;
				preIntroText				= guildinfo.guildInfo.guild_intro;
			}
			else
			{
				uiInputIntro.value			= StringTableManager.GetGuildText(GuildText.GuildIntroDefaultMessagee);
				uiInputIntro.defaultText	= StringTableManager.GetGuildText(GuildText.GuildIntroDefaultMessagee);
				preIntroText				= string.Empty;
			}
		}
	}

	void OnOkEvent(GameObject go)
	{
		long UserId = LordUserManager.instance.lordData.lordID;
		string noticetext				= GameRule.FilterChatMessage(uiInputNotice.value);
		string introtext				= GameRule.FilterChatMessage(uiInputIntro.value);
		// Each character is tested on its own; a match in the Hangul jamo or syllable range
		// rejects the whole save with a banned-text message, and the window stays open.
		foreach (char c in noticetext)
		{
			string pattern = "^[ㄱ-ㅣ가-힣]*$";
			bool ismatch = System.Text.RegularExpressions.Regex.IsMatch(
			c.ToString(), pattern);
			if (ismatch == true)
			{
				AlarmManager.instance.AlarmClientMessage (ClientMessage.BannedText);
				return;
			}

		}
		foreach (char c in introtext)
		{
			string pattern = "^[ㄱ-ㅣ가-힣]*$";
			bool ismatch = System.Text.RegularExpressions.Regex.IsMatch(
			c.ToString(), pattern);
			if (ismatch == true)
			{
				AlarmManager.instance.AlarmClientMessage (ClientMessage.BannedText);
				return;
			}
		}
		// Cutting happens after filtering and the character check, so the limits apply to the
		// filtered text.
		noticetext = CutString(noticetext,noticelen);
		introtext = CutString(introtext,introlen);
		// string.Compare returns 0 only for equal texts, so a nonzero result means the field was
		// edited.
		int sameLength = string.Compare(preNoticeText, noticetext);
		int sameLength2 = string.Compare(preIntroText, introtext);
		
		// if notice and intro different change
		// if notice is the same change the intro
		// if intro is the same change the notice
		if (sameLength != 0 && sameLength2 != 0)
		{
			// When both changed, only the notice request is sent here and the new intro is stored
			// in tempIntroMessage. A single change clears tempIntroMessage and sends that field
			// alone. When neither changed, nothing is sent, but the window still closes.
			preNoticeText               = noticetext;
			preIntroText                = introtext;
			GuildSystemManager.instance.tempIntroMessage = preIntroText;
			NetworkManager.instance.SendModifyMessageGuild(UserId, 5, preNoticeText);
		}
		else if (sameLength != 0)
		{
			preNoticeText               = noticetext;
			GuildSystemManager.instance.tempIntroMessage = null;
			NetworkManager.instance.SendModifyMessageGuild(UserId, 5, preNoticeText);
		}
		else if (sameLength2 != 0)
		{
			preIntroText                = introtext;
			GuildSystemManager.instance.tempIntroMessage = null;
			NetworkManager.instance.SendModifyMessageGuild(UserId, 6, preIntroText);
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	void OnCloseCancelEvent(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	void OnNoticeSubmit()
	{
		// Only warns; the text is not changed and the window stays open.
		if(uiInputNotice.value.Length > noticelen)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.GuildNoticeLength));
			return;
		}
	}
	void OnIntroSubmit()
	{
		if(uiInputIntro.value.Length > introlen)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.GuildIntroLength));
			return;
		}
	}
	/// <summary>
	/// Returns empty for null or empty input; otherwise keeps the first count characters, so count
	/// 19 cuts a 25-character intro to 19.
	/// </summary>
	private string CutString(string data , int count)
	{
		if(string.IsNullOrEmpty(data))
			return string.Empty;
		if (data.Length > count)
		{
			data = data.Remove(count);
		}
		return data;
	}
}
