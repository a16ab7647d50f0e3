/*
 * Builds a pause-menu options page in which each setting is a group of toggles, and the index of
 * the toggle that is on is the stored value. Start fills the labels from the string table, hooks
 * one handler per group to every toggle's onChange, and turns on the toggle at the index read from
 * GameConfig. Each handler finds the first toggle that is on, writes that index back to GameConfig
 * and applies side effects such as stopping music, changing the frame rate or switching the
 * in-game UI layout. The voice option works differently: choosing Japanese may open a patch
 * download window, and then the choice only takes effect once OnCompleteVoicePatch calls UpdateUI.
 * OnDestroy detaches the handlers that Start added.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 일시정지 중 옵션모드에 사용되는 서브탭 페이지 클래스.
/// </summary>	
public class PauseInOption : OptionSubTabPage
{
	#region Enum
	#endregion

	#region Public, Protected Married Variable
	#endregion

	#region Public, Protected Default Variable
	/// <summary>
	/// Reports this page as the General tab to the shared option tab logic.
	/// </summary>
	public override OptionTabPageType tabPageType { get { return OptionTabPageType.General; } }
	#endregion

	#region Inspector
	/// <summary>
	/// option sound
	/// </summary>
	[SerializeField]
	protected UIToggle[]			uiToggleSoundBGM;
	[SerializeField]
	protected UILabel[]				uiToggleSoundBGMText;
	[SerializeField]
	protected UIToggle[]			uiToggleSoundEffect;
	[SerializeField]
	protected UILabel[]				uiToggleSoundEffectText;
	
	/// <summary>
	/// option language voice
	/// </summary>
	[SerializeField]
	protected UIToggle[]			uiToggleLanguageVoice;
	[SerializeField]
	protected UILabel[] 			uiToggleLanguageVoiceText;

	/// <summary>
	/// option shake
	/// </summary>
	[SerializeField]
	protected UIToggle[]			uiToggleShake;
	[SerializeField]
	protected UILabel[]				uiToggleShakeText;

	/// <summary>
	/// option graphcis
	/// </summary>
	[SerializeField]
	protected UIToggle[]			uiToggleGraphicsQauilty;
	[SerializeField]
	protected UILabel[]				uiToggleGraphicsQaultyText;
	[SerializeField]
	protected UIToggle[]			uiToggleGraphicsFrame;
	[SerializeField]
	protected UILabel[]				uiToggleGraphicsFrameText;

	/// <summary>
	/// option dungeon UI
	/// </summary>
	[SerializeField]
	protected UIToggle[] 			uiDungeonUIMode;
	[SerializeField]
	protected UILabel[] 			uiDungeonUIModeText;

	[SerializeField]
	protected UIScrollView			uiTabScrollView;
	/// <summary>
	/// sound title
	/// </summary>
	[SerializeField]
	protected UILabel				uiSoundTitle;
	[SerializeField]
	protected UILabel				uiSoundBGMTitle;
	[SerializeField]
	protected UILabel				uiSoundEffectTitle;
	[SerializeField]
	protected UILabel				uiLanguageVoiceTitle;	
	[SerializeField]
	protected UILabel				uiShakeTitle;
	[SerializeField]
	protected UILabel				uiShakeDungeonTitle;
	[SerializeField]
	protected UILabel				uiGraphicsTitle;
	[SerializeField]
	protected UILabel				uiGraphicsQaulityTitle;
	[SerializeField]
	protected UILabel				uiGraphicsFrameTitle;
	[SerializeField]
	protected UILabel 				uiDungeonUITitle;
	[SerializeField]
	protected GameObject			shakeOptionParent;
	#endregion

	#region Private Variable
	/// <summary>
	/// Set true only when choosing Japanese voice starts a download. UpdateUI reads it to decide
	/// whether the finished patch should switch the voice language, then clears it, so a completion
	/// with no pending request leaves the language as it is.
	/// </summary>
	private bool		changeVoiceUI	= false;
	#endregion

	#region Mono
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void OnEnable()
	{
		// Returns the scroll view to its start each time the page is shown, so reopening the pause
		// options does not keep the old scroll offset.
		uiTabScrollView.ResetPosition();
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	protected override void OnDisable()
	{
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start()
	{	
		uiSoundTitle.text					= StringTableManager.GetString(UIText.OptionSoundTitle);
		uiSoundBGMTitle.text				= StringTableManager.GetString(UIText.OptionSoundBGMTitle);
		uiSoundEffectTitle.text				= StringTableManager.GetString(UIText.OptionSoundEffectTitle);
		// The voice title label may be left unassigned in the inspector, so it is set only when
		// present.
		if (uiLanguageVoiceTitle != null)
			uiLanguageVoiceTitle.text			= StringTableManager.GetString(UIText.HeroVoiceJapanese);
		uiShakeTitle.text					= StringTableManager.GetString(UIText.OptionShakeTitle);
		uiShakeDungeonTitle.text			= StringTableManager.GetString(UIText.CommonBattle);
		uiGraphicsTitle.text				= StringTableManager.GetString(UIText.OptionGraphicsTitle);
		uiGraphicsQaulityTitle.text			= StringTableManager.GetString(UIText.OptionGraphicQuality);
		uiGraphicsFrameTitle.text			= StringTableManager.GetString(UIText.OptionGraphicFrame);
		uiDungeonUITitle.text 				= StringTableManager.GetString(UIText.OptionDungeonUIModeTitle);

		// option sound bgm
		uiToggleSoundBGMText[0].text 		= StringTableManager.GetString(UIText.OptionToggleNo);
		uiToggleSoundBGMText[1].text 		= StringTableManager.GetString(UIText.OptionToggleOk);
		// Both toggles share one handler, which works out which toggle is on instead of using the
		// sender, so the same method serves either toggle.
		EventDelegate.Add(uiToggleSoundBGM[0].onChange, UpdateOptionBGM);
		EventDelegate.Add(uiToggleSoundBGM[1].onChange, UpdateOptionBGM);
		// GameConfig stores the index of the selected toggle, so a saved 0 turns on the No toggle
		// and 1 the Ok toggle; the stored value must be 0 or 1 to index this array.
		uiToggleSoundBGM[GameConfig.instance.optoinSoundBGM].value	= true;

		// option sound effect
		uiToggleSoundEffectText[0].text 	= StringTableManager.GetString(UIText.OptionToggleNo);
		uiToggleSoundEffectText[1].text 	= StringTableManager.GetString(UIText.OptionToggleOk);
		EventDelegate.Add(uiToggleSoundEffect[0].onChange, UpdateOptionEffect);
		EventDelegate.Add(uiToggleSoundEffect[1].onChange, UpdateOptionEffect);	
		uiToggleSoundEffect[GameConfig.instance.optionSoundEffect].value = true;

		// option language voice
		if (uiToggleLanguageVoiceText.Length > 0 && uiToggleLanguageVoiceText[0] != null)		uiToggleLanguageVoiceText[0].text = StringTableManager.GetString(UIText.OptionToggleNo);
		if (uiToggleLanguageVoiceText.Length > 0 && uiToggleLanguageVoiceText[1] != null)		uiToggleLanguageVoiceText[1].text = StringTableManager.GetString(UIText.OptionToggleOk);
		if (uiToggleLanguageVoice.Length > 0 && uiToggleLanguageVoice[0] != null)				EventDelegate.Add(uiToggleLanguageVoice[0].onChange, UpdateLanguageVoice);
		if (uiToggleLanguageVoice.Length > 0 && uiToggleLanguageVoice[1] != null)				EventDelegate.Add(uiToggleLanguageVoice[1].onChange, UpdateLanguageVoice);	

		// The voice toggles are optional, and with an empty array this part is skipped. The shown
		// state comes from the current voice language rather than from GameConfig: Japanese turns
		// on index 1, and anything else turns on index 0.
		if (uiToggleLanguageVoice.Length > 0)
		{
			if (VoiceLanguageManager.currentVoiceLanguageType == VoiceLanguageType.Japanese)
			{
				if (uiToggleLanguageVoice[1] != null)	uiToggleLanguageVoice[1].value = true;
			}
			else
			{
				if (uiToggleLanguageVoice[0] != null)	uiToggleLanguageVoice[0].value = true;
			}
		}

		// option shake
		uiToggleShakeText[0].text 			= StringTableManager.GetString(UIText.OptionToggleNo);
		uiToggleShakeText[1].text 			= StringTableManager.GetString(UIText.OptionToggleOk);
		EventDelegate.Add(uiToggleShake[0].onChange, UpdateOptionShake);
		EventDelegate.Add(uiToggleShake[1].onChange, UpdateOptionShake);
		uiToggleShake[GameConfig.instance.optionShake].value	= true;

		// option graphics quality
		uiToggleGraphicsQaultyText[0].text	= StringTableManager.GetString(UIText.OptionGraphicsLow);
		// Quality and frame rate each use three toggles, with indices 0, 1 and 2 labelled low,
		// middle and high, and the stored config value is that index.
		uiToggleGraphicsQaultyText[1].text	= StringTableManager.GetString(UIText.OptionGraphicsMiddle);
		uiToggleGraphicsQaultyText[2].text	= StringTableManager.GetString(UIText.OptionGraphicsHigh);
		EventDelegate.Add(uiToggleGraphicsQauilty[0].onChange, UpdateOptionGraphcisQuality);
		EventDelegate.Add(uiToggleGraphicsQauilty[1].onChange, UpdateOptionGraphcisQuality);
		EventDelegate.Add(uiToggleGraphicsQauilty[2].onChange, UpdateOptionGraphcisQuality);
		uiToggleGraphicsQauilty[GameConfig.instance.optionGraphicQuality].value = true;

		// option graphics frame
		uiToggleGraphicsFrameText[0].text	= StringTableManager.GetString(UIText.OptionGraphicsLow);
		uiToggleGraphicsFrameText[1].text	= StringTableManager.GetString(UIText.OptionGraphicsMiddle);
		uiToggleGraphicsFrameText[2].text	= StringTableManager.GetString(UIText.OptionGraphicsHigh);
		EventDelegate.Add(uiToggleGraphicsFrame[0].onChange, UpdateOptionGraphcisFrame);
		EventDelegate.Add(uiToggleGraphicsFrame[1].onChange, UpdateOptionGraphcisFrame);
		EventDelegate.Add(uiToggleGraphicsFrame[2].onChange, UpdateOptionGraphcisFrame);		
		uiToggleGraphicsFrame[GameConfig.instance.optionGraphicFrame].value = true;

		// option dungeon UI
		uiDungeonUIModeText[0].text 	= StringTableManager.GetString(UIText.OptionDungeonUILeft);
		uiDungeonUIModeText[1].text 	= StringTableManager.GetString(UIText.OptionDungeonUIRight);
		EventDelegate.Add(uiDungeonUIMode[0].onChange, UpdateOptionDungeonUI);
		EventDelegate.Add(uiDungeonUIMode[1].onChange, UpdateOptionDungeonUI);	
		// Index 0 is the left layout and index 1 the right layout, matching the labels set just
		// above.
		uiDungeonUIMode[GameConfig.instance.optionDungeonUI].value = true;

		shakeOptionParent.SetActive(true);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		// Removes each handler added in Start so the toggles keep no delegate pointing at this
		// destroyed page. The null checks skip toggles that are missing.
		if (uiToggleSoundBGM[0] != null)			EventDelegate.Remove(uiToggleSoundBGM[0].onChange, UpdateOptionBGM);
		if (uiToggleSoundBGM[1] != null)			EventDelegate.Remove(uiToggleSoundBGM[1].onChange, UpdateOptionBGM);
		if (uiToggleSoundBGM[0] != null)			EventDelegate.Remove(uiToggleSoundEffect[0].onChange, UpdateOptionEffect);
		if (uiToggleSoundBGM[1] != null)			EventDelegate.Remove(uiToggleSoundEffect[1].onChange, UpdateOptionEffect);
		if (uiToggleLanguageVoice.Length > 0)
		{
			if (uiToggleLanguageVoice[0] != null)	EventDelegate.Remove(uiToggleLanguageVoice[0].onChange, UpdateLanguageVoice);		
			if (uiToggleLanguageVoice[1] != null)	EventDelegate.Remove(uiToggleLanguageVoice[1].onChange, UpdateLanguageVoice);	
		}
		if (uiToggleShake[0] != null)				EventDelegate.Remove(uiToggleShake[0].onChange, UpdateOptionShake);
		if (uiToggleShake[1] != null)				EventDelegate.Remove(uiToggleShake[1].onChange, UpdateOptionShake);
		if (uiToggleGraphicsQauilty[0] != null)		EventDelegate.Remove(uiToggleGraphicsQauilty[0].onChange, UpdateOptionGraphcisQuality);
		if (uiToggleGraphicsQauilty[1] != null)		EventDelegate.Remove(uiToggleGraphicsQauilty[1].onChange, UpdateOptionGraphcisQuality);
		if (uiToggleGraphicsQauilty[2] != null)		EventDelegate.Remove(uiToggleGraphicsQauilty[2].onChange, UpdateOptionGraphcisQuality);
		if (uiToggleGraphicsFrame[0] != null)		EventDelegate.Remove(uiToggleGraphicsFrame[0].onChange, UpdateOptionGraphcisFrame);
		if (uiToggleGraphicsFrame[1] != null)		EventDelegate.Remove(uiToggleGraphicsFrame[1].onChange, UpdateOptionGraphcisFrame);
		if (uiToggleGraphicsFrame[2] != null)		EventDelegate.Remove(uiToggleGraphicsFrame[2].onChange, UpdateOptionGraphcisFrame);
		if (uiDungeonUIMode[0] != null)				EventDelegate.Remove(uiDungeonUIMode[0].onChange, UpdateOptionDungeonUI);
		if (uiDungeonUIMode[1] != null)				EventDelegate.Remove(uiDungeonUIMode[1].onChange, UpdateOptionDungeonUI);
	}
	#endregion

	#region Public, Protected Do Function	
	protected void UpdateOptionBGM()
	{
		int		optionState	= -1;
		for (int i = 0; i < uiToggleSoundBGM.Length; i++)
		{
			if (uiToggleSoundBGM[i].value == true)
			{
				optionState = i;
				break;
			}
		}
		// optionState is still -1 when no toggle in the group is on, and this check decides
		// whether to stop before the config is written.
		if (Global.IsInvalidValue(optionState))	return;
		
		GameConfig.instance.optoinSoundBGM = optionState;

		// A stored 0 (the No toggle) stops the music; any other value restarts the background
		// music for the current scene.
		if (GameConfig.instance.optoinSoundBGM == 0)
			SoundManager.StopBGM();
		else
			SoundManager.PlayBGM(SoundManager.currentScene);

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	protected void UpdateOptionEffect()
	{
		int		optionState	= -1;
		for (int i = 0; i < uiToggleSoundEffect.Length; i++)
		{
			if (uiToggleSoundEffect[i].value == true)
			{
				optionState = i;
				break;
			}
		}	
		if (Global.IsInvalidValue(optionState))	return;

		// Only the stored value changes here; unlike the BGM handler, nothing is played or
		// stopped.
		GameConfig.instance.optionSoundEffect = optionState;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	protected void UpdateLanguageVoice()
	{
		// The touch sound plays first, so it is heard even when the method returns early, unlike
		// in the other handlers.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		int		optionState	= -1;
		for (int i = 0; i < uiToggleLanguageVoice.Length; i++)
		{
			if (uiToggleLanguageVoice[i].value == true)
			{
				optionState = i;
				break;
			}
		}	
		if (Global.IsInvalidValue(optionState))	return;

		// Index 0 turns voices off at once, and index 1 always means Japanese.
		if (optionState == 0)	VoiceLanguageManager.currentVoiceLanguageType = VoiceLanguageType.None;
		else
		{
			VoiceLanguageType languageType = VoiceLanguageType.Japanese;

			// A patch size of 0 is taken to mean no Japanese voice data needs downloading, so the
			// language switches immediately. Otherwise the flag is set and the download window
			// opens, while the current language stays unchanged.
			int size = VoiceLanguageManager.instance.GetPatchSize(languageType);
			if (size == 0)
				VoiceLanguageManager.currentVoiceLanguageType = VoiceLanguageType.Japanese;
			else
			{
				changeVoiceUI = true;
				DownloadVoiceLanguage(languageType);
			}
		}

		// Resyncs the toggles to the language actually in effect. While a download is pending,
		// that is still the previous language, so switching from None shows index 0 again until
		// the patch finishes and UpdateUI runs.
		if (VoiceLanguageManager.currentVoiceLanguageType == VoiceLanguageType.Japanese)
			uiToggleLanguageVoice[1].value = true;
		else
			uiToggleLanguageVoice[0].value = true;
	}

	protected void UpdateOptionShake()
	{
		int		optionState	= -1;
		for (int i = 0; i < uiToggleShake.Length; i++)
		{
			if (uiToggleShake[i].value == true)
			{
				optionState = i;
				break;
			}
		}
		if (Global.IsInvalidValue(optionState))	return;

		GameConfig.instance.optionShake = optionState;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	protected void UpdateOptionGraphcisQuality()
	{
		int		optionState	= -1;
		for (int i = 0; i < uiToggleGraphicsQauilty.Length; i++)
		{
			if (uiToggleGraphicsQauilty[i].value == true)
			{
				optionState = i;
				break;
			}
		}
		if (Global.IsInvalidValue(optionState))	return;

		GameConfig.instance.optionGraphicQuality = optionState;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	protected void UpdateOptionGraphcisFrame()
	{
		int		optionState	= -1;
		for (int i = 0; i < uiToggleGraphicsFrame.Length; i++)
		{
			if (uiToggleGraphicsFrame[i].value == true)
			{
				optionState = i;
				break;
			}
		}
		if (Global.IsInvalidValue(optionState))	return;

		GameConfig.instance.optionGraphicFrame = optionState;

		// Applies the new frame-rate index right away, using the value just stored.
		GameRule.ChangeMaxFrameRate(GameConfig.instance.optionGraphicFrame);

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	protected void UpdateOptionDungeonUI()
	{
		int		optionState	= -1;
		for (int i = 0; i < uiDungeonUIMode.Length; i++)
		{
			if (uiDungeonUIMode[i].value == true)
			{
				optionState = i;
				break;
			}
		}
		if (Global.IsInvalidValue(optionState))	return;

		GameConfig.instance.optionDungeonUI = optionState;

		// Rebuilds the in-game layout only when a game GUI exists; the choice is saved to
		// GameConfig either way.
		if (GUIManager.instance.uiGameGUI != null)
			GUIManager.instance.uiGameGUI.ChangeUIMode();

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Creates the voice patch window through the event system and then fetches it. The window is
	/// set up, subscribed to completion and opened only when it exists and the voice type maps to a
	/// language other than None.
	/// </summary>
	void DownloadVoiceLanguage(VoiceLanguageType languageType)
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.VoicePatchGUI);

		VoicePatchGUI	gui	= GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
		if (gui != null)
		{
			VALRITOLanguage	ValritoLanguage	= VoiceLanguageManager.GetVALRITOLanguageFromVoiceLanguageType(languageType);
			if (ValritoLanguage != VALRITOLanguage.None)
			{
				gui.voicePatchLanguage		= ValritoLanguage;
				gui.OnCompletePatchEvent 	+= OnCompleteVoicePatch;
				gui.OpenWindow();
			}
		}
	}

	/// <summary>
	/// Unsubscribes before refreshing, because DownloadVoiceLanguage subscribes again each time it
	/// runs; without this, a later download from this page would call this method twice.
	/// </summary>
	void OnCompleteVoicePatch()
	{
		VoicePatchGUI	gui	= GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
		if (gui != null)
			gui.OnCompletePatchEvent	-= OnCompleteVoicePatch;

		UpdateUI();
	}

	private void UpdateUI()
	{
		// Reloads voice data first so the patch size below reflects the files just downloaded.
		VoiceLanguageManager.instance.RefreshData();

		if (uiToggleLanguageVoice.Length > 0)
		{
			VoiceLanguageType language = VoiceLanguageType.Japanese;
			int size = VoiceLanguageManager.instance.GetPatchSize(language);
			// Switches to Japanese only if a download was requested from this page and nothing
			// remains to download. For example, a finished patch gives size 0 and, with
			// changeVoiceUI true, the language becomes Japanese; a nonzero size leaves the
			// language unchanged.
			if (size == 0 && changeVoiceUI)
				VoiceLanguageManager.currentVoiceLanguageType = VoiceLanguageType.Japanese;
		}

		if (VoiceLanguageManager.currentVoiceLanguageType == VoiceLanguageType.Japanese)
			uiToggleLanguageVoice[1].value = true;
		else
			uiToggleLanguageVoice[0].value = true;

		// Clears the request so that a later completion without a new choice does not switch the
		// language.
		changeVoiceUI = false;
	}
	#endregion
}
