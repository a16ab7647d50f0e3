/*
 * Drives the result screen shown after an infinity dungeon run, from the reward display through to
 * the exit and next-dungeon buttons. Init stores the win flag, registers the back action and the
 * OnDungeonResultReward handler, creates the loading screen and the reward icons, and hides both
 * buttons. ReadyReward shows the first-clear popup or the icon, then requests the Start stage.
 * OnCompleteReward advances through SkillOpen, RecruitHero and GetReward, and may wait for a
 * ranking reply or for the hero reward popups. OnCompleteAll then shows the reward, the mail
 * notice and any friend request, and finally reveals the buttons and raises AllComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DungeonResultInfinityGUI : MonoBehaviour
{
	[SerializeField] protected GameObject uiIconParent = null;
	[SerializeField] protected SpriteOnOff uiWorldMapButton = null;
	[SerializeField] protected SpriteOnOff uiNextButton = null;
	[SerializeField] protected UILabel uiWarningTitle = null;

	/// <summary>
	/// Instantiated by CreateIcon under uiIconParent and destroyed explicitly in OnDestroy.
	/// </summary>
	protected RewardIcon uiRewardIcon = null;
	protected LoadingGUI loadingGUI = null;
	protected bool isWin = false;
	/// <summary>
	/// Parented to this object's parent rather than to this object, which is why OnDestroy destroys
	/// it separately.
	/// </summary>
	[HideInInspector] protected FirstRewardPopupGUI uiFirstRewardResult = null;

	#region MonoBehaviour functions
	void Awake()
	{
		uiWarningTitle.text = StringTableManager.GetString(ClientMessage.DungeonInfinityNotReceiveReward);

		uiWorldMapButton.SetLabel(StringTableManager.GetString(UIText.CommonExit));
		uiNextButton.SetLabel(StringTableManager.GetString(UIText.NextDungeonInDungeonResult));

		UIEventListener.Get(uiWorldMapButton.gameObject).onClick += OnWorldMapButtonPressed;
		UIEventListener.Get(uiNextButton.gameObject).onClick += OnNextButtonPressed;
	}

	void OnEnable()
	{
		EventGenerator.instance.OnInfinityDungeonEvent += OnInfinityDungeonEvent;
		EventGenerator.instance.OnFriend += UpdateFriend;
		RewardPopupManager.instance.OnCompleteRewardDirection += OnFinishRewardPopup;
	}

	void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnInfinityDungeonEvent -= OnInfinityDungeonEvent;
			EventGenerator.instance.OnFriend -= UpdateFriend;
			RewardPopupManager.instance.OnCompleteRewardDirection -= OnFinishRewardPopup;
		}
	}

	void Start() { }

	void OnDestroy()
	{
		// This subscription is added in Init, not OnEnable, so OnDisable leaves it in place and it
		// is removed only here.
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnDungeonResultReward -= OnCompleteReward;
		if (uiWorldMapButton != null)
			UIEventListener.Get(uiWorldMapButton.gameObject).onClick -= OnWorldMapButtonPressed;
		if (uiNextButton != null)
			UIEventListener.Get(uiNextButton.gameObject).onClick -= OnNextButtonPressed;

		if (InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnWorldMapButtonPressed);

		if (uiRewardIcon != null)
			Destroy(uiRewardIcon.gameObject);

		if (uiFirstRewardResult != null)
			UtilFunc.Destroy(uiFirstRewardResult.gameObject);
	}
	#endregion

	#region public void
	/// <summary>
	/// Must run before ReadyReward, because ReadyReward uses uiRewardIcon and uiFirstRewardResult,
	/// which CreateIcon creates here.
	/// </summary>
	public void Init(bool isWin)
	{
		this.isWin = isWin;

		InputController.instance.PushPopup(OnWorldMapButtonPressed, false);
		// Removing the handler before adding it keeps exactly one subscription if Init is called
		// more than once.
		EventGenerator.instance.OnDungeonResultReward -= OnCompleteReward;
		EventGenerator.instance.OnDungeonResultReward += OnCompleteReward;

		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		loadingGUI = Instantiate(widgetGUIPrefabs.loadingGUI) as LoadingGUI;
		UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.instance.uiAnchor.transform,
			widgetGUIPrefabs.loadingGUI.transform);

		UpdateButton();
		CreateIcon();
	}

	public virtual void ReadyReward()
	{
		FirstClearReward firstClearReward = LordUserManager.instance.dungeonServerReward.firstClearReward;
		// The first-clear popup is shown only for a first clear that grants a creature.
		// OnCompleteFirstReward then continues with the same win/loss branch as the else path.
		if (firstClearReward.isFirstClear && firstClearReward.firstRewardCreatureID > 0)
		{
			// The back button lock is lifted while the popup is up and set again in
			// OnCompleteFirstReward.
			InputController.instance.isPopupBackButtonLock = false;
			SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
			uiFirstRewardResult.OnCompleteFirstRewardEvent += OnCompleteFirstReward;
			uiFirstRewardResult.UpdateDisplay();
		}
		else
		{
			uiRewardIcon.transform.parent.gameObject.SetActive(true);
			if (isWin == true)
				UpdateFirstReward();
			else
				UpdateReturnStamina();
		}
		// The Start stage is requested in both branches, so the reward sequence runs alongside the
		// first-clear popup rather than after it.
		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.Start);
	}

	void OnCompleteFirstReward()
	{
		InputController.instance.isPopupBackButtonLock = true;
		uiFirstRewardResult.OnCompleteFirstRewardEvent -= OnCompleteFirstReward;
		if (isWin == true)
			UpdateFirstReward();
		else
			UpdateReturnStamina();
	}

	/// <summary>
	/// Without a first clear, the icon's parent is hidden. With one, the reward is displayed, and a
	/// valid creature id also plays a random voice chosen by that creature's numbering.
	/// </summary>
	protected void UpdateFirstReward()
	{
		FirstClearReward firstClearReward = LordUserManager.instance.dungeonServerReward.firstClearReward;
		if (!firstClearReward.isFirstClear)
		{
			uiRewardIcon.transform.parent.gameObject.SetActive(false);
			return;
		}
		uiRewardIcon.UpdateDisplayAtReward(firstClearReward);
		if (Global.IsValidValue(firstClearReward.firstRewardCreatureID) == true)
		{
			InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(firstClearReward.firstRewardCreatureID);
			GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(item.dataId);
			string voiceName = SpeakManager.GetRandomVoiceAtCreature(numberingInfo.numbering);
			SoundManager.instance.PlayVoice(voiceName);
		}
	}

	/// <summary>
	/// On a loss, only the first score-grade reward is used, and only when it is stamina, which is
	/// shown as a cost icon. An empty or null list shows nothing.
	/// </summary>
	void UpdateReturnStamina()
	{
		List<ScoreGradeReward> list = LordUserManager.instance.dungeonServerReward.scoreGradeRewardContainer;
		if (list == null || list.Count == 0)
			return;

		ScoreGradeReward reward = list[0];
		if (reward.rewardType != RewardType.Stamina)
			return;

		uiRewardIcon.ShowIconAsCost(RewardType.Stamina, reward.rewardCount, true, true, true);
	}

	void CreateIcon()
	{
		// Returns early when the icon already exists, so repeated Init calls do not create
		// duplicates.
		if (uiRewardIcon != null)
			return;

		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		RewardIcon rewardIconPrefab = widgetGUIPrefabs.rewardIconPrefab;
		uiRewardIcon = Instantiate(rewardIconPrefab) as RewardIcon;
		UtilFunc.SetTransform(uiRewardIcon.gameObject, uiIconParent.transform, rewardIconPrefab.transform);
		uiRewardIcon.transform.localPosition = Vector3.zero;

		uiFirstRewardResult = Instantiate(widgetGUIPrefabs.firstRewardPrefab) as FirstRewardPopupGUI;
		if (uiFirstRewardResult != null)
		{
			UtilFunc.SetTransform(uiFirstRewardResult.gameObject, transform.parent,
				widgetGUIPrefabs.firstRewardPrefab.transform);
			// Keeps the prefab's x and y but moves it to the popup depth. It is closed straight
			// away and opened later by ReadyReward through UpdateDisplay.
			uiFirstRewardResult.transform.localPosition = new Vector3(uiFirstRewardResult.transform.localPosition.x,
				uiFirstRewardResult.transform.localPosition.y, GameDefs.PopupPosition.z);
			uiFirstRewardResult.CloseWindow();
		}
	}

	/// <summary>
	/// Three cases: a first clear shows the icon with the big effect and the warning title. A loss
	/// without a first clear shows the icon without the title. A win without a first clear hides
	/// the icon and shows the title.
	/// </summary>
	protected void UpdateReward()
	{
		FirstClearReward firstClearReward = LordUserManager.instance.dungeonServerReward.firstClearReward;
		if (firstClearReward.isFirstClear)
		{
			uiRewardIcon.gameObject.SetActive(true);

			SoundManager.PlaySFX(UISoundType.Reward, gameObject);
			uiRewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig);
			uiWarningTitle.gameObject.SetActive(true);
		}
		else if (isWin == false)
		{
			uiRewardIcon.gameObject.SetActive(true);
			SoundManager.PlaySFX(UISoundType.Reward, gameObject);

			uiWarningTitle.gameObject.SetActive(false);
		}
		else
		{
			uiWarningTitle.gameObject.SetActive(true);
			uiRewardIcon.gameObject.SetActive(false);
		}
	}

	protected virtual void UpdateButton()
	{
		// The Next state is decided now, but both buttons stay hidden until
		// CheckCanMoveInInfinityDungeon shows them.
		if (GameRule.CanNextDungeonButton(DungeonManager.instance.curDungeonId))
			uiNextButton.state = ButtonState.On;
		else
			uiNextButton.state = ButtonState.Off;

		uiNextButton.gameObject.SetActive(false);
		uiWorldMapButton.state = ButtonState.On;
		uiWorldMapButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each stage either ends here or hands on to the next one. SkillOpen goes to RecruitHero,
	/// either directly or after the hero popups finish in OnFinishRewardPopup. RecruitHero goes to
	/// GetReward, which leads to OnCompleteAll.
	/// </summary>
	protected virtual void OnCompleteReward(DungeonResultRewardType type)
	{
		switch (type)
		{
			case DungeonResultRewardType.Start:
				StartCoroutine(UpdateDisplayAtReawrdScenario());
				break;

			case DungeonResultRewardType.DungeonGrade:
				break;

			case DungeonResultRewardType.DungeonReward:
				break;

			case DungeonResultRewardType.SkillOpen:
				List<InventoryCreatureData> containers = LordUserManager.instance.dungeonServerReward.rewardGeneCreatureContainer;
				for (int i = 0; i < containers.Count; ++i)
					RewardPopupManager.instance.AddRewardHero(containers[i], RecruitType.DNA);
				// With heroes queued, the chain pauses until RewardPopupManager's completion event
				// calls OnFinishRewardPopup. With none, it continues at once.
				if (containers.Count > 0)
				{
					InputController.instance.isPopupBackButtonLock = false;
					RewardPopupManager.instance.PlayReward();
				}
				else
				{
					OnCompleteReward(DungeonResultRewardType.RecruitHero);
				}
				break;

			case DungeonResultRewardType.RecruitHero:
				OnCompleteReward(DungeonResultRewardType.GetReward);
				break;

			case DungeonResultRewardType.GetReward:
				FirstClearReward firstClearReward = LordUserManager.instance.dungeonServerReward.firstClearReward;
				// A winning first clear of the current last boss first requests the player's
				// ranking, and OnCompleteAll waits until OnInfinityDungeonEvent receives
				// ReceiveMyRank.
				if (isWin == true && firstClearReward.isFirstClear && DungeonInfinityManager.instance.IsCurrentLastBoss(DungeonManager.instance.curDungeonId))
					NetworkManager.instance.SendInfinityDungeonMyRankingRequest();
				else
					OnCompleteAll();
				break;
		}
	}

	protected void OnCompleteAll()
	{
		StartCoroutine(ShowButtonWithWait());
	}

	protected IEnumerator ShowButtonWithWait()
	{
		UpdateReward();

		if (isWin == true)
		{
			FirstClearReward firstClearReward = LordUserManager.instance.dungeonServerReward.firstClearReward;
			// Pauses 0.8 seconds after a first clear before any notice, so the reward effect
			// started in UpdateReward plays first.
			if (firstClearReward != null && firstClearReward.isFirstClear == true)
				yield return new WaitForSeconds(0.8f);
			// When a mail notice is needed, the friend check is deferred to that message's result
			// callback.
			if (LordUserManager.instance.dungeonServerReward.isNeedShowCheckMailMessageBox == true)
			{
				InputController.instance.isPopupBackButtonLock = false;
				AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonGetRewardAsMail, OnResultNotifyRewardMail);
			}
			else
				CheckQuestFriendAdd();
		}
		else
		{
			CheckQuestFriendAdd();
		}
	}

	void OnResultNotifyRewardMail(MessageBoxResult result)
	{
		CheckQuestFriendAdd();
	}

	void CheckQuestFriendAdd()
	{
		if (BattleManager.instance.tagManager.friendData != null)
		{
			var askFriendID = BattleManager.instance.tagManager.friendData.info.friend_idx;
			// A friend_idx equal to this fixed value skips the friend prompt and clears
			// isTutorialDungeonList before the buttons are shown.
			if (askFriendID == -9999999L)
			{
				FriendManager.instance.isTutorialDungeonList = false;
				CheckCanMoveInInfinityDungeon();
			}
			else if (FriendManager.instance.IsEnableAddFriend(askFriendID))
			{
				InputController.instance.isPopupBackButtonLock = false;
				string messageText = string.Format(StringTableManager.GetString(ClientMessage.TagAskFriendToDungeonMercenary), BattleManager.instance.tagManager.friendData.info.friend_nick);
				MessageBoxData messageBoxData = new MessageBoxData();
				messageBoxData.messageText = messageText;
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				messageBoxData.OnResultHandler += OnAskFriendMessageBoxResult;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			}
			else
			{
				CheckCanMoveInInfinityDungeon();
			}
		}
		else
		{
			CheckCanMoveInInfinityDungeon();
		}
	}

	/// <summary>
	/// The final step of every path: it reveals both buttons, re-enables tutorial button pushes and
	/// raises AllComplete.
	/// </summary>
	void CheckCanMoveInInfinityDungeon()
	{
		uiNextButton.gameObject.SetActive(true);
		uiWorldMapButton.gameObject.SetActive(true);
		TutorialManager.instance.SetStopPushButton(false);
		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
	}

	void OnAskFriendMessageBoxResult(MessageBoxResult result)
	{
		InputController.instance.isPopupBackButtonLock = true;
		// Any answer other than OK ends the sequence. OK sends a friend request, and the buttons
		// then wait for UpdateFriend.
		if (result.resultType != MessageBoxResultType.OK)
		{
			CheckCanMoveInInfinityDungeon();
			return;
		}

		LordFriend info = BattleManager.instance.tagManager.friendData.info;
		FriendManager.instance.RequestAddFriend(info.friend_idx, info.friend_nick);
	}

	/// <summary>
	/// Reacts only to ConfirmAskRecommendUser and ignores every other friend event.
	/// </summary>
	void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
		if (friendEventType != FriendEventType.ConfirmAskRecommendUser)
			return;

		CheckCanMoveInInfinityDungeon();
	}

	protected virtual IEnumerator UpdateDisplayAtReawrdScenario()
	{
		// A short 0.2 second delay, then the SkillOpen stage is requested.
		yield return new WaitForSeconds(0.2f);
		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.SkillOpen);
	}

	protected virtual void OnNextButtonPressed(GameObject go)
	{
		// An Off Next button ignores the press silently, while the world map button in the same
		// state plays a cancel sound.
		if (uiNextButton.state == ButtonState.Off)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// If the next dungeon cannot be entered, an alarm is shown and OnCloseAlarm sends the
		// player to the world map. Otherwise the level type is recomputed from the current region
		// and the infinity data is reset before loading.
		if(DungeonInfinityManager.instance.canEtnerNextDungeon == false)
			AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityReturnWorldMapByInit, OnCloseAlarm);
		else
		{
			DungeonInfinityManager.instance.currentInfinityLevelType = GameRule.instance.GetInfinityLevelType(DungeonManager.instance.curRegionId);
			DungeonInfinityManager.instance.DataInit(DungeonInfinityManager.instance.currentInfinityLevelType);

			loadingGUI.PlayLoadingToLobby(DungeonResultNextType.NormalToDungeonDetailNext);
		}
	}

	protected virtual void OnWorldMapButtonPressed(GameObject go)
	{
		if (uiWorldMapButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (DungeonInfinityManager.instance.canEtnerNextDungeon == false)
			AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityReturnWorldMapByInit, OnCloseAlarm);
		else
		{
			DungeonInfinityManager.instance.currentInfinityLevelType = GameRule.instance.GetInfinityLevelType(DungeonManager.instance.curRegionId);
			DungeonInfinityManager.instance.DataInit(DungeonInfinityManager.instance.currentInfinityLevelType);

			// Shares the same branching as the Next button, but loads toward the dungeon list
			// instead of the next dungeon's detail.
			loadingGUI.PlayLoadingToLobby(DungeonResultNextType.NormalToDungeonList);
		}
	}

	void OnCloseAlarm(MessageBoxResult result)
	{
		loadingGUI.PlayLoadingToLobby(DungeonResultNextType.NormalToDungeonWorldMap);
	}

	/// <summary>
	/// Only ReceiveMyRank matters here; it resumes the chain that GetReward paused for the ranking
	/// request.
	/// </summary>
	void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
	{
		if (dungeonEvent != InfinityDungeonEvent.ReceiveMyRank)
			return;

		OnCompleteAll();
	}

	void OnFinishRewardPopup()
	{
		// Relocks the back button that the SkillOpen stage unlocked for the hero popups, then
		// continues at RecruitHero.
		InputController.instance.isPopupBackButtonLock = true;
		OnCompleteReward(DungeonResultRewardType.RecruitHero);
	}
	#endregion
}
