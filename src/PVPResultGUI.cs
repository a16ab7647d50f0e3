/*
 * Shows the end-of-match PVP result window: both lords and up to four creatures per side, the
 * honour point change, the new rank and its movement, then a staged reward sequence and finally
 * the exit, visit and retry buttons. Awake builds the creature icons once. Init must run before
 * ReadyReward, because Init hides the buttons and subscribes OnCompleteReward to the reward event,
 * while ReadyReward fills the display and starts the sequence. ReadyReward compares PVPManager's
 * myRankInfo with resultRankInfo and only afterwards copies the result into myRankInfo, so the
 * score and rank steps must stay ahead of that copy. OnCompleteAll ends the sequence by revealing
 * the buttons, and the back button is routed to OnOKButtonPressed through the popup stack.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// PVP 결과 창
/// </summary>
public class PVPResultGUI : MonoBehaviour {
    /// <summary>
    /// Normal-match buttons and their friendly-match counterparts. All of them are hidden in Init
    /// and shown together in UpdateResultButtonState, while setFriendlyPVP decides which parent
    /// panel is visible.
    /// </summary>
    [SerializeField] private UIButton uiCloseButton;
    [SerializeField] private UIButton uiVisitButton;
    [SerializeField] private UIButton uiFriendMatchCloseButton;
    [SerializeField] private UIButton uiFriendMatchVisitButton;
    [SerializeField] private UIButton uiFriendMatchRetryButton;
    /// <summary>
    /// Only x is used: slot i sits at gapPosition.x * i, so the default gives 0, 130, 260 and 390.
    /// </summary>
    [SerializeField] private Vector2 gapPosition = new Vector2(130, 0); // 아이콘 사이 위치 차이
    [SerializeField] private UILabel uiFriendlyMatch_RewardText;        // 친선 경기 보상 메시지

	// vs info
	[SerializeField] private UISprite uiMyLordImage;
	[SerializeField] private UISprite uiMyLordSilhouette;
	[SerializeField] private UILabel uiMyLordLevel;
	[SerializeField] private UILabel uiMyNickName;
	[SerializeField] private GameObject myCreatureIconParent;

	[SerializeField] private UISprite uiOppLordImage;
	[SerializeField] private UISprite uiOppLordSilhouette;
	[SerializeField] private UILabel uiOppLordLevel;
	[SerializeField] private UILabel uiOppNickName;
	[SerializeField] private GameObject oppCreatureIconParent;

	/// <summary>
	/// Four slots per side, filled in Awake and indexed in step with
	/// PVPTeam.GetCreatureDataAt(0..3).
	/// </summary>
	private PortraitIconAsPlayer[] uiMyCreatureIcons = new PortraitIconAsPlayer[4];
	private PortraitIconAsPlayer[] uiOppCreatureIcons = new PortraitIconAsPlayer[4];

	// resultInfo
	[SerializeField] private UILabel uiAcquiredPlusScoreValue;
	[SerializeField] private UILabel uiAcquiredMinusScoreValue;
	[SerializeField] private UILabel uiCurScoreValue;
    [SerializeField] private UILabel uiRankingValue;
    [SerializeField] private UISprite uiRankingUpMark;
	[SerializeField] private UILabel uiRankingUpValue;
    [SerializeField] private UISprite uiRankingDownMark;
	[SerializeField] private UILabel uiRankingDownValue;
    [SerializeField] private UISprite uiRankingNonChangeMark;

	[SerializeField] private DungeonResultGetRewardGUI uiGetReward;
    [SerializeField] private UIPanel uiFriendlyMatch_Button;

    [SerializeField] private GameObject uiFriendlyMatch_Reward;     // 친선 경기 보상.
    [SerializeField] private UIPanel uiNormalMatch_Button;          // 일반 경기 버튼

    // 승패
    private bool isWin = false;

		
    #region Mono
	/// <summary>
	/// Builds all eight portrait icons up front and hides them, so UpdateVSInfo only has to fill
	/// and show the slots that have a creature.
	/// </summary>
	void Awake() {
        LocalizeDisplayText();

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		PortraitIconAsPlayer iconPrefab = widgetGUIPrefabs.playerIconPrefab;
		Vector3 iconPosition = Vector3.zero;
		for (int i = 0; i < 4; i++) {
			iconPosition.x = gapPosition.x * i;
			uiMyCreatureIcons[i] = Instantiate(iconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(uiMyCreatureIcons[i].gameObject, myCreatureIconParent.transform, widgetGUIPrefabs.playerIconPrefab.transform);
			uiMyCreatureIcons[i].transform.localPosition = Vector3.zero;
			uiMyCreatureIcons[i].gameObject.SetActive(false);
			uiMyCreatureIcons[i].transform.localPosition = iconPosition;
			
			// 충돌체가 있으면 비활성화.
			if(uiMyCreatureIcons[i].collider != null ) {
				uiMyCreatureIcons[i].collider.enabled = false;
			}
			
			uiOppCreatureIcons[i] = Instantiate(iconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(uiOppCreatureIcons[i].gameObject, oppCreatureIconParent.transform, widgetGUIPrefabs.playerIconPrefab.transform);
			uiOppCreatureIcons[i].transform.localPosition = Vector3.zero;
			uiOppCreatureIcons[i].gameObject.SetActive(false);
			uiOppCreatureIcons[i].transform.localPosition = iconPosition;
			// 충돌체가 있으면 비활성화.
			if(uiOppCreatureIcons[i].collider != null ) {
				uiOppCreatureIcons[i].collider.enabled = false;
			}
        }
	}

	/// <summary>
	/// Handlers are added on every enable and removed in OnDisable, so each button keeps one
	/// subscription while the window is active. Both close buttons share OnOKButtonPressed and both
	/// visit buttons share OnVisitButtonPressed.
	/// </summary>
	void OnEnable() {
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnOKButtonPressed;
		UIEventListener.Get(uiVisitButton.gameObject).onClick += OnVisitButtonPressed;
		UIEventListener.Get(uiFriendMatchCloseButton.gameObject).onClick += OnOKButtonPressed;
		UIEventListener.Get(uiFriendMatchVisitButton.gameObject).onClick += OnVisitButtonPressed;
        UIEventListener.Get(uiFriendMatchRetryButton.gameObject).onClick += OnRetryButtonPressed;
    }

    /// <summary>
    /// The null checks cover teardown, when serialized references may already be destroyed and
    /// compare equal to null under Unity's rules.
    /// </summary>
    void OnDisable() {
		if(uiCloseButton != null) {
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnOKButtonPressed;
        }
		if(uiVisitButton != null) {
			UIEventListener.Get(uiVisitButton.gameObject).onClick -= OnVisitButtonPressed;
        }
		if(uiFriendMatchCloseButton != null) {
			UIEventListener.Get(uiFriendMatchCloseButton.gameObject).onClick -= OnOKButtonPressed;
        }
		if(uiFriendMatchVisitButton != null) {
			UIEventListener.Get(uiFriendMatchVisitButton.gameObject).onClick -= OnVisitButtonPressed;
        }
        if (uiFriendMatchRetryButton != null)
        {
            UIEventListener.Get(uiFriendMatchRetryButton.gameObject).onClick -= OnRetryButtonPressed;
        }
    }

    /// <summary>
    /// The icons were instantiated at runtime in Awake, so they are destroyed here explicitly. The
    /// reward subscription and popup action from Init are also undone, guarded because the
    /// singletons may already be gone during shutdown.
    /// </summary>
    void OnDestroy() {
        for (int i = 0; i < 4; i++)
        {
            if (uiMyCreatureIcons[i] != null)
            {
                UtilFunc.Destroy(uiMyCreatureIcons[i].gameObject);
            }
            if (uiOppCreatureIcons[i] != null)
            {
                UtilFunc.Destroy(uiOppCreatureIcons[i].gameObject);
            }
        }

        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnDungeonResultReward -= OnCompleteReward;
        }

        if (InputController.instance != null) {
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		}
    }
    #endregion


    #region Custom
	private void LocalizeDisplayText() {
		uiCloseButton.titleText				= StringTableManager.GetString(UIText.CommonExit);
		uiVisitButton.titleText				= StringTableManager.GetString(UIText.PVPVisit);
		uiFriendMatchCloseButton.titleText  = StringTableManager.GetString(UIText.CommonExit);
		uiFriendMatchVisitButton.titleText	= StringTableManager.GetString(UIText.PVPVisit);
        uiFriendMatchRetryButton.titleText  = StringTableManager.GetString(UIText.ReDoInDungeonResult);
        uiFriendlyMatch_RewardText.text     = StringTableManager.GetString(UIText.FriendlyMatchRewardMessage);
	}

    /// <summary>
    /// Call once before ReadyReward. It registers OnOKButtonPressed as the back-button action and
    /// subscribes OnCompleteReward, and both are released in OnDestroy; a second Init would add a
    /// second reward subscription.
    /// </summary>
    public void Init(bool isWin) {
		InputController.instance.PushPopup(OnOKButtonPressed, false);
		EventGenerator.instance.OnDungeonResultReward += OnCompleteReward;

		uiCloseButton.gameObject.SetActive(false);
		uiVisitButton.gameObject.SetActive(false);
		uiFriendMatchCloseButton.gameObject.SetActive(false);
		uiFriendMatchVisitButton.gameObject.SetActive(false);
        uiFriendMatchRetryButton.gameObject.SetActive(false);
        uiGetReward.ReadyReward(true);

        this.isWin = isWin;
	}

	/// <summary>
	/// Unlocks the popup back button, draws the VS panel, then the score and rank deltas, which
	/// read the pre-match myRankInfo. Only after those does SetData copy resultRankInfo into
	/// myRankInfo; moving that line earlier would change the values the deltas compare.
	/// </summary>
	public void ReadyReward() {
		InputController.instance.isPopupBackButtonLock = false;
		UpdateVSInfo();
		UpdateResultScore();
		UpdateResultRank();

        PVPManager.instance.myRankInfo.SetData(PVPManager.instance.resultRankInfo.internalData);

		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.Start);
	}

	private void UpdateResultButtonState() {
		uiCloseButton.gameObject.SetActive(true);
		uiVisitButton.gameObject.SetActive(true);
		uiFriendMatchCloseButton.gameObject.SetActive(true);
		uiFriendMatchVisitButton.gameObject.SetActive(true);
        uiFriendMatchRetryButton.gameObject.SetActive(true);
    }

	private void UpdateVSInfo() {
		InventoryCreatureData currCreatureData;

		// creature
		for(int i=0; i<4; i++) {
			currCreatureData = PVPManager.instance.myPVPTeam.GetCreatureDataAt(i);
			// A null slot leaves its icon hidden as Awake left it.
			if(currCreatureData != null) {
				uiMyCreatureIcons[i].UpdateDisplay(currCreatureData);
				uiMyCreatureIcons[i].UpdateDisplayAtIllustBG(false);
				uiMyCreatureIcons[i].gameObject.SetActive(true);
			}

			currCreatureData = PVPManager.instance.oppPVPTeam.GetCreatureDataAt(i);
			if(currCreatureData != null) {
				uiOppCreatureIcons[i].UpdateDisplay(currCreatureData);
				uiOppCreatureIcons[i].UpdateDisplayAtIllustBG(false);
				uiOppCreatureIcons[i].gameObject.SetActive(true);
            }
		}

		// lord
		// my info
		string iconName = LordUserManager.instance.lordData.illustName;
		// The same atlas and sprite go to both the portrait and its silhouette.
		UIAtlas atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
		uiMyLordImage.atlas = atlas;
		uiMyLordImage.spriteName = iconName;
		uiMyLordSilhouette.atlas = atlas;
		uiMyLordSilhouette.spriteName = iconName;
		uiMyLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), LordUserManager.instance.lordData.lordLevel);
		uiMyNickName.text  = LordUserManager.instance.lordUser.nickName;

		// opp info
		// 로드의 복장중에서 Rank 복장을 검색함.
		string iconName_Opp = string.Empty;

        // The opponent's lord portrait comes from the first costume entry whose crs_code is a lord
        // table code. The loop stops at that entry even if no CostumeData matches it, and
        // int.Parse throws on a costume_code that is not an integer string.
        List<CostumeInfo_forFriend> tmpList = PVPManager.instance.oppPVPTeam.internalData.creatureCostumeInfos;

		if (tmpList != null) {
            foreach (CostumeInfo_forFriend costumeInfo in tmpList)
            {
				if(GameRule.instance.IsLordTableCode(costumeInfo.crs_code)) {// 로드의 복장이면.
                    CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, int.Parse(costumeInfo.costume_code));

					if (costumeData != null) {
						iconName_Opp = GameRule.GetCreatureIllustSpriteName(costumeData.costumeIcon, 1);
					}
					break;
                }
            }
        }
		
		// Rank 복장이 없다면 기본 복장 아이콘을 넣음.
		if(string.IsNullOrEmpty(iconName_Opp)) {
			// Fallback when there is no costume list, no lord costume, or no matching CostumeData:
			// the creature icon of LordGenderDataManager's first entry.
			iconName_Opp = GameRule.GetCreatureIllustSpriteName(LordGenderDataManager.GetDataAtIndex(0).creatureIcon, 1);
		}

		iconName = iconName_Opp;
		atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
		uiOppLordImage.atlas = atlas;
		uiOppLordImage.spriteName = iconName;
		uiOppLordSilhouette.atlas = atlas;
		uiOppLordSilhouette.spriteName = iconName;
		uiOppLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), PVPManager.instance.oppPVPTeam.lordLevel);
		uiOppNickName.text  = PVPManager.instance.oppPVPTeam.nickName;
	}

	/// <summary>
	/// Example: 1500 before and 1530 after gives acquiredScore 30, which is shown with a "+" prefix
	/// on the plus label. 1530 to 1500 gives -30, which is formatted as is with no prefix on the
	/// minus label. Zero counts as a gain and shows with "+".
	/// </summary>
	private void UpdateResultScore() {
		int beforScore = PVPManager.instance.myRankInfo.honourPoint;
		int afterScore = PVPManager.instance.resultRankInfo.honourPoint;
		int acquiredScore = afterScore - beforScore;

		string acquiredScoreString = string.Format(StringTableManager.GetString(UIText.ScoreInteger), acquiredScore);

        // Both labels are hidden first, so exactly one ends up visible.
        uiAcquiredPlusScoreValue.gameObject.SetActive(false);
        uiAcquiredMinusScoreValue.gameObject.SetActive(false);
        if (acquiredScore >= 0)
        {
			uiAcquiredPlusScoreValue.gameObject.SetActive(true);
			uiAcquiredPlusScoreValue.text  = string.Format("+{0}", acquiredScoreString);
        }
        else
        {
			uiAcquiredMinusScoreValue.gameObject.SetActive(true);
			uiAcquiredMinusScoreValue.text = string.Format("{0}", acquiredScoreString);
        }

        uiCurScoreValue.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), afterScore);
	}

    /// <summary>
    /// The code treats a smaller rank number as higher, so a negative deviation shows the up mark.
    /// Example: 120 before and 100 after gives -20, state On, up arrow and "20"; 100 to 120 gives
    /// 20, state Off, down arrow. A previous rank of 0 forces deviation 0 and the no-change mark.
    /// </summary>
    private void UpdateResultRank() {
		int beforRank = PVPManager.instance.myRankInfo.rank;
		int afterRank = PVPManager.instance.resultRankInfo.rank;
		int deviationValue = beforRank > 0 ? afterRank - beforRank : 0; // 처음 등록 했을시 beforRank는 0

		// 순위 증감 표시
		if(afterRank > 0) {
			uiRankingValue.text = string.Format("{0}", GameRule.instance.GetRankingString(afterRank));
		}
		else {
			// With no rank yet, the rank text is formatted with 0 and every '0' character in it
			// becomes '-', giving a placeholder in the localized rank format.
			uiRankingValue.text = string.Format("{0}", string.Format(StringTableManager.GetString(UIText.RankInteger), 0).Replace('0', '-'));
        }

        ButtonState checkDuolicationValue = deviationValue == 0 ? ButtonState.None : deviationValue < 0 ? ButtonState.On : ButtonState.Off;

        uiRankingUpMark.gameObject.SetActive(false);
        uiRankingUpValue.gameObject.SetActive(false);
        uiRankingDownMark.gameObject.SetActive(false);
        uiRankingDownValue.gameObject.SetActive(false);
        uiRankingNonChangeMark.gameObject.SetActive(false);
        if (checkDuolicationValue == ButtonState.On) {
			uiRankingUpMark.gameObject.SetActive(true);
			uiRankingUpValue.gameObject.SetActive(true);
			// {0:#,###} adds group separators, so 1234 becomes 1,234. Deviation is never 0 in this
			// branch, where that pattern would print nothing.
			uiRankingUpValue.text = string.Format("{0:#,###}", Mathf.Abs(deviationValue));

			// The up arrow is placed at y -6 and loops toward y 8 over 0.5 seconds; the down arrow
			// below runs the same motion in reverse. Only y changes.
			Vector3 pos = uiRankingUpMark.transform.localPosition;
			pos.y = -6;
			uiRankingUpMark.transform.localPosition = pos;
			pos.y = 8;
			TweenPosition tween = TweenPosition.Begin(uiRankingUpMark.gameObject, 0.5f, pos);
			tween.style = UITweener.Style.Loop;
        } else if(checkDuolicationValue == ButtonState.Off) {
			uiRankingDownMark.gameObject.SetActive(true);
			uiRankingDownValue.gameObject.SetActive(true);
			uiRankingDownValue.text = string.Format("{0:#,###}", Mathf.Abs(deviationValue));

			Vector3 pos = uiRankingDownMark.transform.localPosition;
			pos.y = 8;
			uiRankingDownMark.transform.localPosition = pos;
			pos.y = -6;
			TweenPosition tween = TweenPosition.Begin(uiRankingDownMark.gameObject, 0.5f, pos);
			tween.style = UITweener.Style.Loop;
        } else {
            uiRankingNonChangeMark.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Stage handler for the reward sequence. Start asks uiGetReward to show the rewards, GetReward
	/// recurses into the CoocooBox case, and CoocooBox finishes with OnCompleteAll. Any other
	/// stage, including the AllComplete raised by ShowButtonWithWait, is ignored here.
	/// </summary>
	private void OnCompleteReward(DungeonResultRewardType type) {
		switch(type) {
			case DungeonResultRewardType.Start:
				uiGetReward.UpdateReward();
				break;
			case DungeonResultRewardType.GetReward:
				OnCompleteReward(DungeonResultRewardType.CoocooBox);
				break;
			case DungeonResultRewardType.CoocooBox:
				OnCompleteAll();
				break;
		}
	}

    private void OnCompleteAll() {
		StartCoroutine(ShowButtonWithWait());
	}

	/// <summary>
	/// Waits 0.3 seconds. When the server reward carries a PVP offense reward, it waits 0.5 seconds
	/// more and opens that popup with the offense battle count from myRankInfo, which already holds
	/// the result data copied in ReadyReward. The buttons are revealed and AllComplete is raised
	/// right after opening the popup, without waiting for it to close.
	/// </summary>
	private IEnumerator ShowButtonWithWait() {
        yield return new WaitForSeconds(0.3f);

        if (LordUserManager.instance.dungeonServerReward.pvpOffenseReward != null)
        {
            yield return new WaitForSeconds(0.5f);
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPOffenseRewardPopup);
            PVPOffenseRewardPopup offenseRewardPopup = GUIManager.instance.GetWindow(WindowType.PVPOffenseRewardPopup) as PVPOffenseRewardPopup;
            if (offenseRewardPopup != null)
            {
                int offenseBattleCount = PVPManager.instance.myRankInfo.offenseBattleCount;

                offenseRewardPopup.SetData(LordUserManager.instance.dungeonServerReward.pvpOffenseReward, offenseBattleCount);
                offenseRewardPopup.OpenWindow();
            }
        }

        UpdateResultButtonState();

        EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
    }
	#endregion


	#region Event
	/// <summary>
	/// Visits the opponent by userId, passing the PVP window type and PVPResult mode to
	/// VisitManager.
	/// </summary>
	void OnVisitButtonPressed(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// 상대방 보기
		VisitManager.instance.VisitUnknownUser(WindowType.PVP, VisitMode.PVPResult, PVPManager.instance.oppPVPTeam.userId);
	}

    /// <summary>
    /// This is also the back-button action pushed in Init. It creates a loading screen under the
    /// GUI anchor that heads to the lobby with the PVP menu as the next target.
    /// </summary>
    void OnOKButtonPressed(GameObject go) {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// 로딩창 출력.
        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        LoadingGUI loadingGUIClone = Instantiate(widgetGUIPrefabs.loadingGUI) as LoadingGUI;
        UtilFunc.SetTransform(loadingGUIClone.gameObject, GUIManager.instance.uiAnchor.transform, widgetGUIPrefabs.loadingGUI.transform);

		loadingGUIClone.PlayLoadingToLobby(DungeonResultNextType.ToPVPmenu);
    }


    /// <summary>
    /// 친선경기에서 종료 함수 설정
    /// </summary>
    /// <param name="bIsFriendlyMatch"></param>
    public void setFriendlyPVP(bool bIsFriendlyMatch)
    {
        // Friendly matches show the friendly button panel and the reward notice and hide the
        // normal button panel; normal matches do the reverse.
        uiFriendlyMatch_Button.gameObject.SetActive(bIsFriendlyMatch);
        uiFriendlyMatch_Reward.gameObject.SetActive(bIsFriendlyMatch);
        uiNormalMatch_Button.gameObject.SetActive(!bIsFriendlyMatch);
    }

    /// <summary>
    /// Starts a rematch against the same opponent. It tears down the GameOver and DungeonResult
    /// windows and the current stage, signals a dungeon-to-dungeon scene change and clears caches,
    /// then starts a friendly game. The opponent's userId is read from the PVPManager singleton at
    /// the end, after the windows are gone.
    /// </summary>
    void OnRetryButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GameOver);
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.DungeonResult);

		GameStage.DestroyStage();

		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.DungeonToDungeon);

		UtilFunc.ClearCache(true, true);

		PVPManager.instance.StartFriendlyGame(PVPManager.instance.oppPVPTeam.userId);
    }
    #endregion
}
