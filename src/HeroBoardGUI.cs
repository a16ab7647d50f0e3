/*
 * Hero-specific comment board window built on BoardBaseGUI. SetHeroBoardData must supply the
 * creature before InitUI, which then sets the title, clears the shared HeroBoardContentManager and
 * opens one tab keyed by the creature id. The send overrides route read, like, report and delete
 * to hero-board network requests. Posting checks the selected tab and button state, rejects Hangul
 * characters and enforces a local limit of five posts per 300 seconds. The register result handler
 * records successful post times for that limit.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections.Generic;

public class HeroBoardGUI : BoardBaseGUI
{
    /// <summary>
    /// Two job icons, both given the same sprite in InitTabs, so the array needs at least two
    /// entries.
    /// </summary>
    [SerializeField]
    protected UISprite[] uiJobType = new UISprite[2];

    public override BoardContentBaseManager boardContentManager
    {
        get
        {
            return HeroBoardContentManager.instance;
        }
    }

    /// <summary>
    /// Realtime stamps of the last successful posts, oldest first, at most five.
    /// OnCommentSendButtonPressed reads them and OnEventRegisterBoardContent appends to them.
    /// </summary>
    List<float> _commentSendTimes = new List<float>();

    protected override void LocalizeDisplayText()
    {
        base.LocalizeDisplayText();

        string text = string.Empty;

        if (uiCommentInput != null)
        {
            text = StringTableManager.GetString(UIText.HeroBoardInputDefaultText);
            uiCommentInput.mDefaultText = text;
        }
    }

    protected override void InitUI()
    {
        base.InitUI();

        // Without SetHeroBoardData, the title and tab set-up are skipped.
        if (_creatureData == null)
        {
            return;
        }

        if (uiGUITitle != null)
        {
            uiGUITitle.text = string.Format("{0} {1}", _creatureData.title, _creatureData.name);
        }

        // The content manager is a shared singleton, so it is cleared before the tabs load for
        // this hero.
        HeroBoardContentManager.instance.Clear();
        
        InitTabs();
    }

    CreatureData _creatureData;

    public void SetHeroBoardData(CreatureData creatureData)
    {
        _creatureData = creatureData;
    }

    void InitTabs()
    {
        int creatureId = _creatureData.creatureId;
        JobType jobType = GameRule.GetCreatureNumbering(creatureId).jobType;

        string sprite = SpriteManager.GetJobType(jobType);
        uiJobType[0].spriteName = sprite;
        uiJobType[1].spriteName = sprite;

        // The board code is the first five digits of the creature id in lower-case hex; for
        // example, 0x1A2B3C4 gives "1a2b3". Ids below 0x10000 have fewer than five digits, and
        // Substring then throws.
        uiTabPages[0].SetTabPageData(this, creatureId.ToString("x").Substring(0, 5));
        uiTabButton[0].gameObject.SetActive(true);

        SelectTab(0);
    }

    protected override void OnExitButtonPressed(GameObject go)
    {
        base.OnExitButtonPressed(go);

        HeroInfoMenuGUI gui = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
        gui.OpenWindow();
        gui.OnOpenInfoBaseData(null);
    }

    protected override void OnCommentSendButtonPressed(GameObject go)
    {
        if (uiTabPages == null)
        {
            return;
        }

        // Posting needs a valid selected tab, because that tab's boardCode is the target.
        if (_selectedTabIndex < 0 || _selectedTabIndex >= uiTabPages.Length)
        {
            return;
        }

        if (uiCommentSendButton == null)
        {
            return;
        }

        if (uiCommentSendButton.state != ButtonState.On)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        char ch;
        string tag = uiCommentInput.value;
        for (int i = 0; i < tag.Length; ++i)
        {
            ch = tag[i];

            // Each character is tested alone against the Hangul jamo and syllable ranges; a single
            // match shows the banned-text alarm and cancels the post.
            string str = @"^[ㄱ-ㅣ가-힣]*$";

            if (Regex.IsMatch(ch.ToString(), str))
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.BannedText);
                return;
            }
        }

        // With five stored posts, the age of the oldest one decides. For example, posts at 0, 10,
        // 20, 30 and 40 s block a new post at 100 s (age 100) and allow one from 300 s on. With
        // fewer than five, the elapsed time is MaxValue and the check passes.
        float elapsedTime = _commentSendTimes.Count >= 5 ? (Time.realtimeSinceStartup - _commentSendTimes[0]) : float.MaxValue;
        if (elapsedTime < 300)
        {
            // The local limit reuses the register failure path, so it gets the base handling and
            // the repetition alarm.
            OnEventRegisterBoardContent(BoardNetworkEventType.RegisterBoardContentFailed, ErrorCodes.ERROR_BOARD_REPETITION);
            return;
        }

        
        // The raw input goes through GameRule.FilterChatMessage before sending; the send time is
        // recorded only once the success event arrives.
        NetworkManager.instance.SendRegisterHeroBoardContent(uiTabPages[_selectedTabIndex].boardCode, GameRule.FilterChatMessage(uiCommentInput.value));        
    }

    public override void SendReadBoardContents(string boardCode, long nextBoardContentId)
    {
        NetworkManager.instance.SendReadHeroBoardContents(boardCode, nextBoardContentId);
    }

    public override void SendLikeBoardContent(string boardCode, long boardContentId)
    {
        NetworkManager.instance.SendLikeHeroBoardContent(boardCode, boardContentId);
    }

    public override void SendReportBoardContent(string boardCode, long boardContentId, BoardLike reportType)
    {
        NetworkManager.instance.SendReportHeroBoardContent(boardCode, boardContentId, reportType);
    }

    public override void SendDeleteBoardContent(string boardCode, long boardContentId)
    {
        NetworkManager.instance.SendDeleteHeroBoardContent(boardCode, boardContentId);
    }

    protected override void OnEventRegisterBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode)
    {
        // Other board events stop here, so the base handler sees only register results through
        // this override.
        if (eventType != BoardNetworkEventType.RegisterBoardContentSucceeded && eventType != BoardNetworkEventType.RegisterBoardContentFailed)
        {
            return;
        }

        base.OnEventRegisterBoardContent(eventType, errorCode);

        if (eventType == BoardNetworkEventType.RegisterBoardContentSucceeded)
        {
            // Trimming to four before adding keeps the list at most five long, oldest first.
            while (_commentSendTimes.Count >= 5)
            {
                _commentSendTimes.RemoveAt(0);
            }
            _commentSendTimes.Add(Time.realtimeSinceStartup);
        }
        else
        {
            if (errorCode == ErrorCodes.ERROR_BOARD_REPETITION)
            {
                AlarmManager.instance.AlarmClientMessage(errorCode);
            }
            else
            {
                // Any failure other than repetition uses the server message path with the key
                // shown.
                AlarmManager.instance.AlarmServerMessage("REGISTER_DUNGEON_BOARD", errorCode);
            }
        }
    }
}
