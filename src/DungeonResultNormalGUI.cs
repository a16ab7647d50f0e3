/*
 * Runs the result screen after a normal dungeon battle as a chain of reward steps. Init hides the
 * buttons and subscribes to reward and friend events, then ReadyReward posts Start through
 * EventGenerator. OnCompleteReward advances one step per notification: grade display, reward
 * direction, gene creature popups, item rewards, box opening, and then the exit buttons.
 * completeRewardStep records the latest step so repeat play can retry the dungeon once AllComplete
 * is reached. When a step has nothing to show, it is skipped by calling OnCompleteReward directly.
 * Button and back-button presses open a loading screen that leaves for the chosen destination.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DungeonResultNormalGUI : MonoBehaviour
{
	[SerializeField]
	DungeonResultAttackTeamGUI uiAttackTeamResult;
	[SerializeField]
	public DungeonResultGetRewardGUI uiGetReward;
	[SerializeField]
	public SpriteOnOff uiWorldMapButton;
	[SerializeField]
	public SpriteOnOff uiNextButton;
	[SerializeField]
	public SpriteOnOff uiRetryButton;
	[SerializeField]
	public UILabel uiDesc;

	bool isWin;
	bool isTutorialNextButton;

	/// <summary>
	/// Last step handed to OnCompleteReward; OnRepeatPlay retries the dungeon only when this holds
	/// AllComplete.
	/// </summary>
	DungeonResultRewardType completeRewardStep = DungeonResultRewardType.None;

	void Awake()
	{
		completeRewardStep = DungeonResultRewardType.None;

		// These button handlers and EventGenerator subscriptions are removed in OnDestroy, not
		// OnDisable, so they stay attached while the object is only hidden.
		UIEventListener.Get(uiWorldMapButton.gameObject).onClick += OnWorldMapButtonPressed;
		UIEventListener.Get(uiNextButton.gameObject).onClick += OnNextButtonPressed;
		UIEventListener.Get(uiRetryButton.gameObject).onClick += OnRetryButtonPressed;

		EventGenerator.instance.OnEndComposeDirect += OnCompleteCoocooBox;
		EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;

		if (uiDesc != null)
		{
			uiDesc.text = StringTableManager.GetString(UIText.DungeonResultGradeDesc);
		}
	}

	void OnEnable()
	{
		// Each time the screen is shown it tells repeat play to show its background and subscribes
		// to the end of reward popups. OnDisable drops that subscription, so popups ending while
		// the screen is hidden do not advance the chain.
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.ShowBackground);

		RewardPopupManager.instance.OnCompleteRewardDirection += OnFinishRewardPopup;
	}

	void OnDisable()
	{
		// The box-effect subscription is added only in the GetReward step; removing it here covers
		// a screen hidden while the box effect is still running.
		GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent -= OnStopCoocooBox;
		if (RewardPopupManager.instance != null)
		{
			RewardPopupManager.instance.OnCompleteRewardDirection -= OnFinishRewardPopup;
		}
	}

	void Start()
	{
		uiWorldMapButton.SetLabel(StringTableManager.GetString(UIText.CommonExit));
		uiRetryButton.SetLabel(StringTableManager.GetString(UIText.ReDoInDungeonResult));
		uiNextButton.SetLabel(StringTableManager.GetString(UIText.NextDungeonInDungeonResult));
	}

	void OnDestroy()
	{
		if (uiWorldMapButton != null)
		{
			UIEventListener.Get(uiWorldMapButton.gameObject).onClick -= OnWorldMapButtonPressed;
		}
		if (uiNextButton != null)
		{
			UIEventListener.Get(uiNextButton.gameObject).onClick -= OnNextButtonPressed;
		}
		if (uiRetryButton != null)
		{
			UIEventListener.Get(uiRetryButton.gameObject).onClick -= OnRetryButtonPressed;
		}

		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnDungeonResultReward -= OnCompleteReward;
			EventGenerator.instance.OnFriend -= UpdateFriend;
			EventGenerator.instance.OnEndComposeDirect -= OnCompleteCoocooBox;
			EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
		}

		// Both back-button actions are removed because Init pushes only one of them, depending on
		// the region.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnWorldMapButtonPressed);
			InputController.instance.RemoveAtPopupAction(OnNextButtonPressed);
		}
	}

	/// <summary>
	/// Called before ReadyReward: records the outcome, subscribes OnCompleteReward so the Start
	/// posted by ReadyReward reaches this screen, and hides every button and panel until the chain
	/// finishes.
	/// </summary>
	public void Init(bool win)
	{
		// Region 256 maps the back button to the Next handler; every other region maps it to the
		// world map handler.
		if (DungeonManager.instance.curRegionId != 256)
		{
			InputController.instance.PushPopup(OnWorldMapButtonPressed, false);
		}
		else if (DungeonManager.instance.curRegionId == 256)
		{
			InputController.instance.PushPopup(OnNextButtonPressed, false);
		}

		isWin = win;

		EventGenerator.instance.OnDungeonResultReward += OnCompleteReward;
		EventGenerator.instance.OnFriend += UpdateFriend;

		uiWorldMapButton.gameObject.SetActive(false);
		if (uiNextButton != null)
			uiNextButton.gameObject.SetActive(false);
		uiRetryButton.gameObject.SetActive(false);

		uiAttackTeamResult.gameObject.SetActive(false);
		uiGetReward.gameObject.SetActive(false);

	}

	/// <summary>
	/// Readies both reward panels, sets the Next button state and shows the attack team panel, then
	/// posts Start, which comes back to OnCompleteReward through the event subscribed in Init.
	/// </summary>
	public virtual void ReadyReward()
	{
		uiAttackTeamResult.ReadyReward();
		uiGetReward.ReadyReward(true);

		UpdateNextButton();

		uiAttackTeamResult.gameObject.SetActive(true);

		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.Start);
	}

	void UpdateNextButton()
	{
		if (uiNextButton == null)
		{
			return;
		}

		if (GameRule.CanNextDungeonButton(DungeonManager.instance.curDungeonId))
		{
			uiNextButton.state = ButtonState.On;
		}
		else
		{
			uiNextButton.state = ButtonState.Off;
		}
	}

	/// <summary>
	/// Instantiates a fresh loading widget from the prefab window, parents it under the GUI anchor
	/// using the prefab's transform, and starts the transition to nextType.
	/// </summary>
	void OpenLoadingGUI(DungeonResultNextType nextType)
	{
		WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		LoadingGUI loadingGUI = Instantiate(widgetGUI.loadingGUI) as LoadingGUI;
		UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.instance.uiAnchor.transform, widgetGUI.loadingGUI.transform);
		loadingGUI.PlayLoadingToLobby(nextType);
	}
	/// <summary>
	/// Hook for subclasses, run after the attack team result in the DungeonGrade step; empty here.
	/// </summary>
	protected virtual void UpdateReward()
	{
	}

	/// <summary>
	/// Receives each step through OnDungeonResultReward and picks the next one. It either posts
	/// that step, starts an effect whose callback continues the chain, or recurses directly when
	/// there is nothing to show. Direct recursion is not raised as an event by this call.
	/// </summary>
	protected void OnCompleteReward(DungeonResultRewardType type)
	{
		completeRewardStep = type;

		switch (type)
		{
			case DungeonResultRewardType.Start:
				EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.DungeonGrade);
				break;
			case DungeonResultRewardType.DungeonGrade:
				StartCoroutine(UpdateDisplayAtReward());
				break;
			case DungeonResultRewardType.DungeonReward:
				GUIManager.instance.rewardManager.PlayDirection(true);
				break;
			case DungeonResultRewardType.SkillOpen:
				// Each gene creature from the server reward is queued as a DNA recruit popup, and
				// OnFinishRewardPopup continues with RecruitHero after they play. With an empty
				// list, the step jumps straight to RecruitHero.
				List<InventoryCreatureData> geneCreatures = LordUserManager.instance.dungeonServerReward.rewardGeneCreatureContainer;
				for (int i = 0; i < geneCreatures.Count; ++i)
				{
					RewardPopupManager.instance.AddRewardHero(geneCreatures[i], RecruitType.DNA);
				}

				if (geneCreatures.Count > 0)
				{
					// Unlocks the back button while the popups run; OnFinishRewardPopup locks it
					// again.
					InputController.instance.isPopupBackButtonLock = false;
					RewardPopupManager.instance.PlayReward();
				}
				else
				{
					OnCompleteReward(DungeonResultRewardType.RecruitHero);
				}

				break;
			case DungeonResultRewardType.RecruitHero:
				uiGetReward.UpdateReward();
				break;
			case DungeonResultRewardType.GetReward:
				// When there is a box reward, the box effect plays on this panel. Either
				// OnStopCoocooBox or OnCompleteCoocooBox then calls CompleteCoocooBox to finish
				// the step.
				if (uiGetReward.GetCoocooBoxReward())
				{
					UIPanel nc_uipanel = gameObject.GetComponent<UIPanel>();
					GUIManager.instance.composeDirectManager.OnComposeEffectBeforeDestroyEvent += OnStopCoocooBox;
					GUIManager.instance.composeDirectManager.PlayCoocooBox(nc_uipanel, uiGetReward.firstIcon, OnCoocooBoxIconSettle);
				}
				else
				{
					OnCompleteReward(DungeonResultRewardType.CoocooBox);
				}
				break;
			case DungeonResultRewardType.CoocooBox:
				OnCompleteAll();
				break;
			// Final step: it is only stored in completeRewardStep, with no further action.
			case DungeonResultRewardType.AllComplete:
				break;
		}
	}

	/// <summary>
	/// A win waits 0.8 seconds before the attack team rewards show; a loss waits one frame.
	/// </summary>
	IEnumerator UpdateDisplayAtReward()
	{
		if (isWin)
		{
			yield return new WaitForSeconds(0.8f);
		}
		else
		{
			yield return null;
		}
		uiAttackTeamResult.UpdateReward();
		UpdateReward();
	}

	void OnCompleteAll()
	{
		StartCoroutine(ShowButtonWithWait());
	}

	IEnumerator ShowButtonWithWait()
	{
		// If some rewards went to mail, waits 0.9 seconds and shows an OK box whose result handler
		// continues to ButtonShowStep. During repeat play, that box closes itself after 2 seconds.
		if (LordUserManager.instance.dungeonServerReward.isNeedShowCheckMailMessageBox)
		{
			yield return new WaitForSeconds(0.9f);

			MessageBoxData messageBoxData = new MessageBoxData();

			messageBoxData.messageText = StringTableManager.GetString(ClientMessage.DungeonGetRewardAsMail);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			messageBoxData.OnResultHandler += OnResultNotifyRewardMail;

			if (RepeatPlayManager.instance.isRepeating)
			{
				messageBoxData.autoCloseTime = 2.0f;
			}

			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
		}
		else
		{
			yield return new WaitForSeconds(0.3f); // 결과 팝업이 오픈했을때 끊겨 보여서 추가.
			ButtonShowStep();
		}
	}

	void OnResultNotifyRewardMail(MessageBoxResult result)
	{
		ButtonShowStep();
	}

	/// <summary>
	/// Shows all three buttons and sets their states; the Next state is left as UpdateNextButton
	/// set it. Example: a win in region 256 turns Retry off and leaves World Map on only for
	/// dungeon 1048640. A win in any other region, or any loss, turns both on.
	/// </summary>
	protected void ButtonUpdateAfterReulst()
	{
		uiWorldMapButton.gameObject.SetActive(true);
		if (uiNextButton != null)
			uiNextButton.gameObject.SetActive(true);
		uiRetryButton.gameObject.SetActive(true);

		if (isWin)
		{
			if (DungeonManager.instance.curRegionId == 256)
			{
				uiRetryButton.state = ButtonState.Off;

				if (DungeonManager.instance.curDungeonId == 1048640)
				{
					uiWorldMapButton.state = ButtonState.On;
				}
				else
				{
					uiWorldMapButton.state = ButtonState.Off;
				}
			}
			else
			{
				uiWorldMapButton.state = ButtonState.On;
				uiRetryButton.state = ButtonState.On;
			}
		}
		else
		{
			uiWorldMapButton.state = ButtonState.On;
			uiRetryButton.state = ButtonState.On;
		}
	}

	/// <summary>
	/// Signals repeat play to enable its controls and move on, then shows the buttons. It either
	/// ends the chain with AllComplete or, for an eligible helper, first asks whether to send a
	/// friend request.
	/// </summary>
	protected virtual void ButtonShowStep()
	{
		EventGenerator.instance.RepeatPlay(RepeatPlayEvent.EnableControlButton);
		RepeatPlayManager.instance.ExcuteNextStep();

		ButtonUpdateAfterReulst();

		// AskFriend
		if (BattleManager.instance.tagManager.friendData != null)
		{
			long friendIndex = BattleManager.instance.tagManager.friendData.info.friend_idx;
			// A friend index of -9999999 skips the prompt and clears isTutorialDungeonList before
			// completing.
			if (friendIndex == -9999999L)
			{
				FriendManager.instance.isTutorialDungeonList = false;
				EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
			}
			else if (!RepeatPlayManager.instance.isRepeating && RepeatPlayManager.instance.IsShowResultStopReason(RepeatPlayManager.instance.repeatPlayStopReason) == false && FriendManager.instance.IsEnableAddFriend(friendIndex, false))
			{
				// This prompt appears only when not repeating, when the stop reason does not call
				// for a result display, and when the helper can be added as a friend. The back
				// button is unlocked while the box is open.
				InputController.instance.isPopupBackButtonLock = false;

				string desc = string.Format(StringTableManager.GetString(ClientMessage.TagAskFriendToDungeonMercenary), BattleManager.instance.tagManager.friendData.info.friend_nick);

				MessageBoxData messageBoxData = new MessageBoxData();
				messageBoxData.messageText = desc;
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				messageBoxData.OnResultHandler += OnAskFriendMessageBoxResult;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			}
			else
			{
				EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
			}
		}
		else
		{
			EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
		}
	}

	/// <summary>
	/// Relocks the back button. A cancel ends the chain at once, while a confirm sends the request
	/// without completing here; UpdateFriend posts AllComplete when a ConfirmAskRecommendUser
	/// friend event arrives.
	/// </summary>
	void OnAskFriendMessageBoxResult(MessageBoxResult result)
	{
		InputController.instance.isPopupBackButtonLock = true;
		if (result.resultType != MessageBoxResultType.Success)
		{
			EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
			return;
		}

		// 친구요청.
		LordFriend friend = BattleManager.instance.tagManager.friendData.info;
		FriendManager.instance.RequestAddFriend(friend.friend_idx, friend.friend_nick);
	}

	void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
		// Every other friend event type is ignored.
		switch (friendEventType)
		{
			// 추천유저 요청 후
			case FriendEventType.ConfirmAskRecommendUser:
				{
					EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.AllComplete);
				}
				break;
		}
	}

	void CompleteCoocooBox()
	{
		OnCompleteReward(DungeonResultRewardType.CoocooBox);
	}

	void OnCoocooBoxIconSettle()
	{
		uiGetReward.OnCoocooBoxIconSettle();
	}

	/// <summary>
	/// Called when the compose effect is about to be destroyed, whatever its type.
	/// </summary>
	void OnStopCoocooBox()
	{
		CompleteCoocooBox();
	}

	protected void OnCompleteCoocooBox(ComposeTypes type)
	{
		// Only the box-open compose ending finishes the box step; other compose types are ignored.
		if (type != ComposeTypes.CoocooBoxOpen)
		{
			return;
		}
		CompleteCoocooBox();
	}


	/// <summary>
	/// Fired when the queued reward popups finish; relocks the back button and continues with
	/// RecruitHero.
	/// </summary>
	protected void OnFinishRewardPopup()
	{
		InputController.instance.isPopupBackButtonLock = true;
		OnCompleteReward(DungeonResultRewardType.RecruitHero);
	}

	void RetryDungeon()
	{
		OpenLoadingGUI(DungeonResultNextType.NormalToDungeonDetailCurrent);
	}
	protected void OnRetryButtonPressed(GameObject go)
	{
		// Off buttons stay visible and pressable; a press only plays the cancel sound.
		if (uiRetryButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		RetryDungeon();
	}

	protected void OnNextButtonPressed(GameObject go)
	{
		// During repeat play, a press becomes BackButtonOnRepeat instead of leaving the screen. In
		// region 256, the back button also reaches this handler, because Init pushes it there.
		if (RepeatPlayManager.instance.isRepeating)
		{
			EventGenerator.instance.RepeatPlay(RepeatPlayEvent.BackButtonOnRepeat);
			return;
		}

		if (uiNextButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OpenLoadingGUI(DungeonResultNextType.NormalToDungeonDetailNext);
	}

	protected void OnWorldMapButtonPressed(GameObject go)
	{
		if (RepeatPlayManager.instance.isRepeating)
		{
			EventGenerator.instance.RepeatPlay(RepeatPlayEvent.BackButtonOnRepeat);
			return;
		}

		if (uiWorldMapButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OpenLoadingGUI(DungeonResultNextType.NormalToDungeonList);
	}

	void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		switch (repeatPlayEvent)
		{
			case RepeatPlayEvent.NextStep:
				{
					// On NextStep from repeat play, an active screen that has finished every
					// reward step restarts the same dungeon; otherwise the event is ignored.
					if (!gameObject.activeSelf)
					{
						return;
					}

					if (completeRewardStep == DungeonResultRewardType.AllComplete)
					{
						RetryDungeon();
					}
				}
				break;
		}
	}
}
