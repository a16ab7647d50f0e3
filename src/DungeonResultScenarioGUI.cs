/*
 * Shows the result of a scenario dungeon, reusing the reward chain of its base class with a
 * shorter step order. ReadyReward sets the episode title and first-clear marker, may play a
 * first-clear creature display, and then posts Start. Start plays the reward direction after 0.2
 * seconds, SkillOpen posts CoocooBox, and CoocooBox calls OnCompleteAll. Only the World Map and
 * Next buttons are hooked up, and both leave through the existing loadingGUI.
 */
using UnityEngine;

public class DungeonResultScenarioGUI : DungeonResultInfinityGUI
{
	[SerializeField]
	UILabel uiTitle;
	[SerializeField]
	UILabel uiScenarioTitle;
	[SerializeField]
	UILabel uiCompleteTitle;
	[SerializeField]
	public SpriteOnOff uiSpecialReward;

	/// <summary>
	/// Hooks only the World Map and Next buttons; OnDestroy removes the same handlers.
	/// </summary>
	void Awake()
	{
		uiWorldMapButton.SetLabel(StringTableManager.GetString(UIText.CommonExit));
		uiNextButton.SetLabel(StringTableManager.GetString(UIText.NextDungeonInDungeonResult));
		uiScenarioTitle.text = StringTableManager.GetString(UIText.ScenarioTitle);
		uiCompleteTitle.text = StringTableManager.GetString(UIText.CommonClear);
		uiWarningTitle.text = StringTableManager.GetString(ClientMessage.NotReceiveAlreayClearInScenarioDungeon);

		UIEventListener.Get(uiWorldMapButton.gameObject).onClick += OnWorldMapButtonPressed;
		UIEventListener.Get(uiNextButton.gameObject).onClick += OnNextButtonPressed;
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	void Start()
	{
	}

	void OnDestroy()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnDungeonResultReward -= OnCompleteReward;
		}

		if (uiWorldMapButton != null)
		{
			UIEventListener.Get(uiWorldMapButton.gameObject).onClick -= OnWorldMapButtonPressed;
		}
		if (uiNextButton != null)
		{
			UIEventListener.Get(uiNextButton.gameObject).onClick -= OnNextButtonPressed;
		}

		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnWorldMapButtonPressed);
		}
		// Destroys the reward icon and first reward panel objects together with this screen.
		if (uiRewardIcon != null)
		{
			Destroy(uiRewardIcon.gameObject);
		}
		if (uiFirstRewardResult != null)
		{
			UtilFunc.Destroy(uiFirstRewardResult.gameObject);
		}
	}

	public override void ReadyReward()
	{
		// NGUI color tags show the quoted episode name in yellow, then reset to white.
		uiTitle.text = string.Format("[ffff00]\"{0}\"[ffffff]", DungeonManager.instance.curDungeon.epiName);

		FirstRewardData firstReward = FirstRewardDataManager.GetData(DungeonManager.instance.curDungeonId);
		FirstClearReward firstClearReward = LordUserManager.instance.dungeonServerReward.firstClearReward;

		// First-clear marker: on a first-clear win with reward data, On or Off depending on the
		// special effect; None on a win that is not a first clear; Off on a loss.
		if (isWin)
		{
			if (firstReward != null && firstClearReward != null && firstClearReward.isFirstClear)
			{
				bool isSpecialReward = Global.IsValidValue(firstReward.specialeffect) ? true : false;
				if (isSpecialReward)
				{
					uiSpecialReward.state = ButtonState.On;
				}
				else
				{
					uiSpecialReward.state = ButtonState.Off;
				}
			}
			else
			{
				uiSpecialReward.state = ButtonState.None;
			}
		}
		else
		{
			uiSpecialReward.state = ButtonState.Off;
		}
		uiSpecialReward.SetLabel(StringTableManager.GetString(UIText.DungeonFirstRewardTitleNormal));

		// A first-clear creature reward plays its own display with the back button unlocked, and
		// OnCompleteFirstReward resumes the chain, so Start is posted on exactly one of the two
		// paths.
		if (firstClearReward != null && firstClearReward.isFirstClear && firstClearReward.firstRewardCreatureID > 0)
		{
			InputController.instance.isPopupBackButtonLock = false;

			SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);

			uiFirstRewardResult.OnCompleteFirstRewardEvent += OnCompleteFirstReward;
			uiFirstRewardResult.UpdateDisplay();
		}
		else
		{
			UpdateFirstReward();
			EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.Start);
		}
	}

	void OnCompleteFirstReward()
	{
		InputController.instance.isPopupBackButtonLock = true;

		// Unsubscribes before continuing, so a later completion event from the panel does not post
		// Start again.
		uiFirstRewardResult.OnCompleteFirstRewardEvent -= OnCompleteFirstReward;
		UpdateFirstReward();
		EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.Start);
	}

	protected override void UpdateButton()
	{
		if (GameRule.CanNextDungeonButton(DungeonManager.instance.curDungeonId))
		{
			uiNextButton.state = ButtonState.On;
		}
		else
		{
			uiNextButton.state = ButtonState.Off;
		}

		uiNextButton.gameObject.SetActive(true);
		uiWorldMapButton.gameObject.SetActive(true);

		// Same world map rule as the normal result: region 256 leaves it on only for dungeon
		// 1048640, and every other region turns it on.
		if (DungeonManager.instance.curRegionId == 256)
		{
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
		}
	}

	protected override System.Collections.IEnumerator UpdateDisplayAtReawrdScenario()
	{
		yield return new WaitForSeconds(0.2f);
		GUIManager.instance.rewardManager.PlayDirection(true);
	}

	protected override void OnCompleteReward(DungeonResultRewardType type)
	{
		// Unlisted steps, including AllComplete, do nothing here, so the chain advances only when
		// Start, SkillOpen and CoocooBox arrive.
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
				EventGenerator.instance.UpdateDungeonResultReward(DungeonResultRewardType.CoocooBox);
				break;
			case DungeonResultRewardType.RecruitHero:
				break;
			case DungeonResultRewardType.GetReward:
				break;
			case DungeonResultRewardType.CoocooBox:
				OnCompleteAll();
				break;
		}
	}

	protected override void OnNextButtonPressed(GameObject go)
	{
		// Unlike World Map, an Off Next button returns silently, without the cancel sound.
		if (uiNextButton.state == ButtonState.Off)
		{
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		loadingGUI.PlayLoadingToLobby(DungeonResultNextType.NormalToDungeonDetailNext);
	}

	protected override void OnWorldMapButtonPressed(GameObject go)
	{
		if (uiWorldMapButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		loadingGUI.PlayLoadingToLobby(DungeonResultNextType.NormalToDungeonList);
	}
}
