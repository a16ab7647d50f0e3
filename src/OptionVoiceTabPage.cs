/*
 * Drives the voice language tab. Every array is indexed by casting the slot number to
 * VoiceLanguageType. Each time the tab is enabled, UpdateUI refreshes VoiceLanguageManager and
 * reads each language's patch size, which picks the download label and whether that language's
 * on/off toggle is shown. A download click opens VoicePatchGUI and listens for its completion,
 * which unsubscribes and runs UpdateUI again. The toggle buttons route to SelectVoiceLanguage,
 * which keeps at most one language on and writes the choice to
 * VoiceLanguageManager.currentVoiceLanguageType.
 */
using UnityEngine;

public class OptionVoiceTabPage : OptionSubTabPage
{
    [SerializeField] private UILabel uiVoiceTip;
    [SerializeField] private UILabel uiVoiceLanguageSelectTitle;
    /// <summary>
    /// Slot i of every array below belongs to the language whose enum value is i, so the inspector
    /// order must follow VoiceLanguageType.
    /// </summary>
    [SerializeField] private UILabel[] uiVoiceLanguage = new UILabel[5];
    [SerializeField] private SpriteOnOff[] uiVoiceLanguageDownloadState = new SpriteOnOff[5];
    [SerializeField] private SpriteOnOff[] uiVoiceLanguageOnOffState = new SpriteOnOff[5];
    [SerializeField] private UIButton[] uiVoiceLanguageDownloadButton = new UIButton[5];
    [SerializeField] private UIButton[] uiVoiceLanguageOnButton = new UIButton[5];
    [SerializeField] private UIButton[] uiVoiceLanguageOffButton = new UIButton[5];



    /// <summary>
    /// Reports Voice in place of the base class's Max.
    /// </summary>
    public override OptionTabPageType tabPageType
    {
        get { return OptionTabPageType.Voice; }
    }

    protected override void Awake()
    {
        LocalizeDisplayText();

        // The on and off buttons share one handler, which works out the new state from the
        // toggle's current state.
        for (int i = 0; i < uiVoiceLanguageDownloadButton.Length; ++i)
        {
            UIEventListener.Get(uiVoiceLanguageDownloadButton[i].gameObject).onClick += OnVoiceLanguageDownloadButtonPressed;
        }

        for (int i = 0; i < uiVoiceLanguageOnButton.Length; ++i)
        {
            UIEventListener.Get(uiVoiceLanguageOnButton[i].gameObject).onClick += OnVoiceLanguageToggleButtonPressed;
        }

        for (int i = 0; i < uiVoiceLanguageOffButton.Length; ++i)
        {
            UIEventListener.Get(uiVoiceLanguageOffButton[i].gameObject).onClick += OnVoiceLanguageToggleButtonPressed;
        }
    }

    /// <summary>
    /// UpdateUI runs on every enable, so the download states reflect the manager's latest data each
    /// time the tab is shown.
    /// </summary>
    protected override void OnEnable()
    {
        UpdateUI();
    }

    protected override void OnDisable()
    {

    }

    protected override void OnDestroy()
    {
        for (int i = 0; i < uiVoiceLanguageDownloadButton.Length; ++i)
        {
            if (uiVoiceLanguageDownloadButton[i] != null)
            {
                UIEventListener.Get(uiVoiceLanguageDownloadButton[i].gameObject).onClick -= OnVoiceLanguageDownloadButtonPressed;
            }
        }

        for (int i = 0; i < uiVoiceLanguageOnButton.Length; ++i)
        {
            if (uiVoiceLanguageOnButton[i] != null)
            {
                UIEventListener.Get(uiVoiceLanguageOnButton[i].gameObject).onClick -= OnVoiceLanguageToggleButtonPressed;
            }
        }

        for (int i = 0; i < uiVoiceLanguageOffButton.Length; ++i)
        {
            if (uiVoiceLanguageOffButton[i] != null)
            {
                UIEventListener.Get(uiVoiceLanguageOffButton[i].gameObject).onClick -= OnVoiceLanguageToggleButtonPressed;
            }
        }
    }


    private void LocalizeDisplayText()
    {
        uiVoiceTip.text = StringTableManager.GetString(UIText.HeroVoiceTip);
        uiVoiceLanguageSelectTitle.text = StringTableManager.GetString(UIText.HeroVoiceSelect);

        // Only the five listed language values get a text. Any other index leaves its label
        // unchanged.
        for (int i = 0; i < uiVoiceLanguage.Length; ++i)
        {
            if (uiVoiceLanguage[i] != null)
            {
                VoiceLanguageType voiceLanguageType = (VoiceLanguageType)i;

                switch (voiceLanguageType)
                {
                    case VoiceLanguageType.Korean:
                        uiVoiceLanguage[i].text = StringTableManager.GetString(UIText.HeroVoiceKorean);
                        break;
                    case VoiceLanguageType.English:
                        uiVoiceLanguage[i].text = StringTableManager.GetString(UIText.HeroVoiceEnglish);
                        break;
                    case VoiceLanguageType.Japanese:
                        uiVoiceLanguage[i].text = StringTableManager.GetString(UIText.HeroVoiceJapanese);
                        break;
                    case VoiceLanguageType.Chinese:
                        uiVoiceLanguage[i].text = StringTableManager.GetString(UIText.HeroVoiceChinese);
                        break;
                    case VoiceLanguageType.Chinese_CN:
                        uiVoiceLanguage[i].text = StringTableManager.GetString(UIText.HeroVoiceChinese_CN);
                        break;
                }
            }
        }

        // These labels are placeholders; UpdateUI replaces the text for the state it sets.
        for (int i = 0; i < uiVoiceLanguageDownloadState.Length; ++i)
        {
            if (uiVoiceLanguageDownloadState[i] != null)
            {
                uiVoiceLanguageDownloadState[i].SetOnLabel(StringTableManager.GetString(UIText.HeroVoiceDownload));
                uiVoiceLanguageDownloadState[i].SetOffLabel(StringTableManager.GetString(UIText.HeroVoiceNotAvailableLanguage));
            }
        }
    }

    private void UpdateUI()
    {
        // Data is refreshed before the patch sizes are read in both loops.
        VoiceLanguageManager.instance.RefreshData();

        for (int i = 0; i < uiVoiceLanguageDownloadState.Length; ++i)
        {
            if (uiVoiceLanguageDownloadState[i] != null)
            {
                VoiceLanguageType voiceLanguageType = (VoiceLanguageType)i;
                // The patch size selects one of three displays: greater than 0 means a download is
                // pending, 0 means up to date, and a negative value means unavailable.
                int patchSize = VoiceLanguageManager.instance.GetPatchSize(voiceLanguageType);
                if (patchSize > 0)
                {
                    uiVoiceLanguageDownloadState[i].state = ButtonState.On;
                    // The size is formatted into the localized text, then "MB" is appended. For
                    // example, 12 produces that text filled with 12, followed by MB.
                    uiVoiceLanguageDownloadState[i].SetOnLabel(string.Format(StringTableManager.GetString(UIText.HeroVoiceAdditionalDownload), patchSize) + "MB");
                }
                else if (patchSize == 0)
                {
                    uiVoiceLanguageDownloadState[i].state = ButtonState.Off;
                    uiVoiceLanguageDownloadState[i].SetOffLabel(StringTableManager.GetString(UIText.HeroVoiceLastestVersion));
                }
                else
                {
                    uiVoiceLanguageDownloadState[i].state = ButtonState.Off;
                    uiVoiceLanguageDownloadState[i].SetOffLabel(StringTableManager.GetString(UIText.HeroVoiceNotAvailableLanguage));
                }
            }
        }

        // Shows or hides each language's on/off toggle, again based on the patch size.
        for (int i = 0; i < uiVoiceLanguageOnOffState.Length; ++i)
        {
            if (uiVoiceLanguageOnOffState[i] != null)
            {
                VoiceLanguageType voiceLanguageType = (VoiceLanguageType)i;
                int patchSize = VoiceLanguageManager.instance.GetPatchSize(voiceLanguageType);
                // For a zero or positive size, the toggle is hidden while the language still
                // counts as a first download. Otherwise it is shown in the Off state.
                if (patchSize >= 0)
                {
                    if (VoiceLanguageManager.instance.IsFirstDownload(voiceLanguageType))
                    {
                        uiVoiceLanguageOnOffState[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        uiVoiceLanguageOnOffState[i].gameObject.SetActive(true);
                        uiVoiceLanguageOnOffState[i].state = ButtonState.Off;
                    }
                }
                else if (patchSize == 0)
                {
                    uiVoiceLanguageOnOffState[i].gameObject.SetActive(true);
                    uiVoiceLanguageOnOffState[i].state = ButtonState.Off;
                }
                else
                {
                    // Reached for negative patch sizes, the same case the loop above shows as
                    // unavailable.
                    uiVoiceLanguageOnOffState[i].gameObject.SetActive(false);
                }
            }
        }

        // Reapplies the stored language after the loops have reset the toggles to Off. When the
        // stored value is None, every toggle stays Off.
        SelectVoiceLanguage(VoiceLanguageManager.currentVoiceLanguageType, !(VoiceLanguageManager.currentVoiceLanguageType == VoiceLanguageType.None));

    }


    /// <summary>
    /// VoicePatchGUI is created through a GUI event and then fetched from GUIManager. Nothing
    /// happens if the window is not found or the language has no VALRITOLanguage equivalent.
    /// </summary>
    private void DownloadVoiceLanguage(VoiceLanguageType languageType)
    {
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.VoicePatchGUI);
        VoicePatchGUI voicePatchGUI = GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
        if (voicePatchGUI != null)
        {
            VALRITOLanguage valritoLanguage = VoiceLanguageManager.GetVALRITOLanguageFromVoiceLanguageType(languageType);
            if (valritoLanguage != VALRITOLanguage.None)
            {
                voicePatchGUI.voicePatchLanguage = valritoLanguage;
                // Subscribes before opening, so completion is heard even if the patch ends at
                // once.
                voicePatchGUI.OnCompletePatchEvent += OnCompleteVoicePatch;
                voicePatchGUI.OpenWindow();
            }
        }
    }

    /// <summary>
    /// Unsubscribes first, so later downloads do not stack extra calls, then redraws the states.
    /// </summary>
    private void OnCompleteVoicePatch()
    {
        VoicePatchGUI voicePatchGUI = GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
        if (voicePatchGUI != null)
        {
            voicePatchGUI.OnCompletePatchEvent -= OnCompleteVoicePatch;
        }

        UpdateUI();
    }

    /// <summary>
    /// Keeps single selection: turning one language on sets every other toggle Off. Turning it off
    /// leaves all Off, and then the stored language becomes None.
    /// </summary>
    private void SelectVoiceLanguage(VoiceLanguageType languageType, bool isToggleOn)
    {
        int languageIndex = (int)languageType;

        if (isToggleOn)
        {
            // The choice is only written when turning on. Turning off is handled by the all-Off
            // check below.
            VoiceLanguageManager.currentVoiceLanguageType = languageType;
        }

        for (int i = 0; i < uiVoiceLanguageOnOffState.Length; ++i)
        {
            if (uiVoiceLanguageOnOffState[i] != null)
            {
                // For example, languageType 1 with isToggleOn true turns slot 1 On and all others
                // Off. With isToggleOn false, every slot turns Off.
                uiVoiceLanguageOnOffState[i].state = (i == languageIndex && isToggleOn ? ButtonState.On : ButtonState.Off);
            }
        }

        // Counts Off toggles, skipping null slots, and compares the count with the array length.
        int offCount = 0;
        for (int i = 0; i < uiVoiceLanguageOnOffState.Length; ++i)
        {
            if (uiVoiceLanguageOnOffState[i] != null && uiVoiceLanguageOnOffState[i].state == ButtonState.Off)
            {
                ++offCount;
            }
        }

        if (offCount == uiVoiceLanguageOnOffState.Length)
        {
            VoiceLanguageManager.currentVoiceLanguageType = VoiceLanguageType.None;
        }

    }


    private void OnVoiceLanguageDownloadButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Finds the pressed download button by GameObject and passes its index as the language.
        for (int i = 0; i < uiVoiceLanguageDownloadButton.Length; ++i)
        {
            if (uiVoiceLanguageDownloadButton[i].gameObject == go)
            {
                DownloadVoiceLanguage((VoiceLanguageType)i);
                break;
            }
        }
    }

    private void OnVoiceLanguageToggleButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Index i matches either the On or the Off button of language i. The new state is the
        // inverse of that language's current toggle.
        for (int i = 0; i < uiVoiceLanguageOnButton.Length; ++i)
        {
            if (uiVoiceLanguageOnButton[i].gameObject == go || uiVoiceLanguageOffButton[i].gameObject == go)
            {
                SelectVoiceLanguage((VoiceLanguageType)i, !(uiVoiceLanguageOnOffState[i].state == ButtonState.On));
                break;
            }
        }
    }
}
