/*
 * Shows the player's past-season PvP results as two reward panels, one picked from the season rank
 * and rank rate and one from the grade, each with its description and up to four reward icons.
 * OnEnable subscribes the OK button and fills both panels from
 * PVPManager.instance.seasonRewardInfo. It then opens the lord info window as a menu and
 * subscribes to that window's close event. OnDisable undoes each step: it returns icons to the
 * icon manager's cache, unsubscribes, and closes lord info. The OK button and the lord info close
 * button both end in OnClosePopup, which closes this window and reports the closing to
 * EventGenerator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PVPGetRewardGUI : WindowGUI
{
    [SerializeField]
    UIButton uiOkButton;

    [SerializeField]
    UILabel uiRankingReward;
    [SerializeField]
    UILabel uiRankingRewardMyInfo;
    [SerializeField]
    UILabel uiRankingRewardMyInfoValue;
    [SerializeField]
    UILabel uiRankingRewardDesc;
    /// <summary>
    /// Fixed reward slots for the ranking panel. The array length, not the number of reward icons,
    /// caps how many icons appear.
    /// </summary>
    [SerializeField]
    GameObject[] uiRankingReward4IconParent = new GameObject[4];

    [SerializeField]
    UILabel uiJoinReward;
    [SerializeField]
    UILabel uiJoinRewardMyInfo;
    [SerializeField]
    UILabel uiJoinRewardMyInfoValue;
    [SerializeField]
    UILabel uiJoinRewardDesc;
    [SerializeField]
    GameObject[] uiJoinReward4IconParent = new GameObject[4];

    /// <summary>
    /// Table row last chosen for the ranking panel. It is not reassigned when no index matches, so
    /// it can still hold the row from an earlier opening.
    /// </summary>
    PvpReward rankingRewardInfo = null;
    PvpReward joinRewardInfo = null;

    /// <summary>
    /// Only the fixed captions are set here, once. The value labels and descriptions are written on
    /// every enable.
    /// </summary>
    protected override void Awake()
    {
        LocalizeDisplayText();
    }

    /// <summary>
    /// Every enable adds the OK and lord info handlers, and OnDisable removes the same ones, so
    /// repeated open and close cycles do not stack handlers.
    /// </summary>
    protected override void OnEnable()
    {
        UIEventListener.Get(uiOkButton.gameObject).onClick += OnOkButtonPressed;

        // Each update first hides all of its slots, so icons from an earlier opening do not stay
        // visible.
        UpdateRankingRewardInfo();
        UpdateJoinRewardInfo();

		SoundManager.PlaySFX(UISoundType.Reward, gameObject);

        // open lord info.
        LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        // Lord info opens alongside this popup. Its close button is routed to OnClosePopup, so
        // closing it also closes this popup.
        lordInfo.OpenWindow();
        lordInfo.InitAsMenu(MenuType.PVPGetReward);
        lordInfo.OnCloseButtonInLordInfoEvent += OnClosePopup;
    }

    protected override void OnDisable()
    {
        // Icons go back to the manager's cache on hide. The next enable gets a fresh set from
        // GetRewardIcons.
        if (PVPRewardIconManager.instance != null)
        {
            PVPRewardIconManager.instance.FlushIconsToCache();
        }

        if (uiOkButton != null)
        {
            UIEventListener.Get(uiOkButton.gameObject).onClick -= OnOkButtonPressed;
        }

        // When GUIManager.instance is null, the lord info window is neither closed nor
        // unsubscribed.
        if (GUIManager.instance == null)
        {
            return;
        }

        // close lord info
        LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        if (lordInfo != null)
        {
            lordInfo.CloseWindow();
            lordInfo.OnCloseButtonInLordInfoEvent -= OnClosePopup;
        }
    }

    protected override void OnDestroy()
    {
    }

    void LocalizeDisplayText()
    {
        // ok button
        string okButtonText = StringTableManager.GetString(UIText.OK);
        uiOkButton.titleText = okButtonText;

        string rankingReward = StringTableManager.GetString(UIText.PVPRankingReward);
        uiRankingReward.text = rankingReward;
        string rankingRewardMyInfo = StringTableManager.GetString(UIText.PVPRankingRewardMyInfo);
        uiRankingRewardMyInfo.text = rankingRewardMyInfo;

        string joinReward = StringTableManager.GetString(UIText.PVPGradeReward);
        uiJoinReward.text = joinReward;
        string joinRewardMyInfo = StringTableManager.GetString(UIText.PVPPastSeasonGrade);
        uiJoinRewardMyInfo.text = joinRewardMyInfo;
    }

    /// <summary>
    /// Looks up a reward row twice, once by rank (RankConst) and once by rank rate (RankRate),
    /// keeps one index, and fills the ranking panel from that row.
    /// </summary>
    void UpdateRankingRewardInfo()
    {
        for (int i = 0; i < uiRankingReward4IconParent.Length; ++i)
        {
            uiRankingReward4IconParent[i].gameObject.SetActive(false);
        }

        int dataIndexByRank = PvpRewardManager.instance.GetDataIndexByValue(PVPRewardType.RankConst, PVPManager.instance.seasonRewardInfo.rank);
        int dataIndexByRate = PvpRewardManager.instance.GetDataIndexByValue(PVPRewardType.RankRate, PVPManager.instance.seasonRewardInfo.rankRate);
        // A negative index means no match. When both match, the smaller index wins, e.g. byRank 3
        // and byRate 1 give 1. When only one matches, it is used, e.g. byRank -1 and byRate 2 give
        // 2. Both -1 give -1.
        int dataIndex = (dataIndexByRank < 0) ? dataIndexByRate : ((dataIndexByRate < 0) ? dataIndexByRank : Mathf.Min(dataIndexByRank, dataIndexByRate));
        // With no matching row, the value and description labels are blanked and all slots stay
        // hidden.
        if (dataIndex < 0)
        {
            uiRankingRewardMyInfoValue.text = string.Empty;
            uiRankingRewardDesc.text = string.Empty;
            return;
        }

        rankingRewardInfo = PvpRewardManager.instance.data[dataIndex];
        if (rankingRewardInfo == null)
        {
            uiRankingRewardMyInfoValue.text = string.Empty;
            uiRankingRewardDesc.text = string.Empty;
            return;
        }

        // A rank of zero or less is treated as unranked. rankRate is divided by 100 before the P
        // format, which multiplies by 100 again; for example, 12.34 becomes 0.1234 and shows as
        // 12.34 %.
        if (PVPManager.instance.seasonRewardInfo.rank > 0)
        {
            uiRankingRewardMyInfoValue.text = string.Format("{0} ({1:P})"
                                                            , GameRule.instance.GetRankingString(PVPManager.instance.seasonRewardInfo.rank)
                                                            , (PVPManager.instance.seasonRewardInfo.rankRate / 100f)
                                                            );
        }
        else
        { 
            // The rank text is built with 0, and then every '0' in the result becomes '-'. That
            // turns both the zero rank and "(0%)" into dashes, and it also changes any other '0'
            // in the localized text.
            uiRankingRewardMyInfoValue.text = string.Format("{0} (0%)"
                                                            , string.Format(StringTableManager.GetString(UIText.RankInteger), 0)
                                                            ).Replace('0', '-');
        }

        // " + " separators become line breaks, so "A + B" shows as two lines.
        uiRankingRewardDesc.text = rankingRewardInfo.description.Replace(" + ", "\n");

        // var rewards for by Content type
        List<RewardIcon> rewardIcons = PVPRewardIconManager.instance.GetRewardIcons(rankingRewardInfo);
        if (rewardIcons != null && rewardIcons.Count > 0)
        {
            GameObject[] rewardContainer = uiRankingReward4IconParent;
            // Icons fill the slots by position; icons beyond the slot count are not placed.
            for (int i = 0; i < rewardIcons.Count && i < rewardContainer.Length; ++i)
            {
                rewardContainer[i].gameObject.SetActive(true);
                // Each icon is passed to UtilFunc.SetTransform with its slot's transform and the
                // manager's iconOriginTransform. It is then shown with the small reward effect.
                UtilFunc.SetTransform(rewardIcons[i].gameObject, rewardContainer[i].transform, PVPRewardIconManager.instance.iconOriginTransform);
                rewardIcons[i].gameObject.SetActive(true);
                rewardIcons[i].ShowIconWithEffect(EffectId.RewardIconEffectSmall, true, true);
            }
        }
    }

    /// <summary>
    /// Unlike the ranking panel, the grade itself is the lookup key through the static
    /// PvpRewardManager.GetData, with no index search.
    /// </summary>
    void UpdateJoinRewardInfo()
    {
        for (int i = 0; i < uiJoinReward4IconParent.Length; ++i)
        {
            uiJoinReward4IconParent[i].gameObject.SetActive(false);
        }

        // Grade
		joinRewardInfo = PvpRewardManager.GetData(PVPManager.instance.seasonRewardInfo.grade);
        // No reward row for the grade blanks both labels and leaves the slots hidden.
        if (joinRewardInfo == null)
        {
			uiJoinRewardMyInfoValue.text = string.Empty;
            uiJoinRewardDesc.text = string.Empty;
            return;
        }

        PvPGradeGuide gradeGuide = PvPGradeGuideManager.GetData(PVPManager.instance.seasonRewardInfo.grade);
		
        // With no grade guide, uiJoinRewardMyInfoValue is not written and keeps whatever text it
        // had before.
        if (gradeGuide != null)
            uiJoinRewardMyInfoValue.text = gradeGuide.gradeTitle;

		uiJoinRewardDesc.text = joinRewardInfo.description.Replace(" + ", "\n");

		// var rewards for by Content type
		List<RewardIcon> rewardIcons = PVPRewardIconManager.instance.GetRewardIcons(joinRewardInfo);
		if (rewardIcons != null && rewardIcons.Count > 0)
		{
			GameObject[] rewardContainer = uiJoinReward4IconParent;
			// Same positional fill as the ranking panel: extra icons beyond four are not placed.
			for (int i = 0; i < rewardIcons.Count && i < rewardContainer.Length; ++i)
			{
				rewardContainer[i].gameObject.SetActive(true);
				UtilFunc.SetTransform(rewardIcons[i].gameObject, rewardContainer[i].transform, PVPRewardIconManager.instance.iconOriginTransform);
				rewardIcons[i].gameObject.SetActive(true);
				rewardIcons[i].ShowIconWithEffect(EffectId.RewardIconEffectSmall, true, true);
			}
		}
    }

    void OnOkButtonPressed(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        OnClosePopup();
    }

    /// <summary>
    /// Shared close path for the OK button and the lord info close event. The window closes first,
    /// then EventGenerator is notified with this window type.
    /// </summary>
    void OnClosePopup()
    {
        CloseWindow();
        EventGenerator.instance.UpdatePVPPopupGUIClosed(WindowType.PVPGetReward);
    }
}
