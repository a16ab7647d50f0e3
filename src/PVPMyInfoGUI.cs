/*
 * Shows the local player's PVP summary from PVPManager.instance.myRankInfo and myPVPTeam: honour
 * points, rank and rank percentage, battle record, offense and defense counts, grade icon, team
 * combat power and four team portraits. Awake localizes the fixed labels and hooks the three
 * buttons, and OnDestroy unhooks them and destroys the portraits. InitUI must run before
 * UpdateMyPVPTeamInfo, because that method indexes creatureIcons[0..3] and only
 * CreateCreatureIcons fills that list. The reward and compose handlers act only when their
 * SpriteOnOff state is On, and UpdateMyRankInfo and SetEnablePVPTeamComposition set those states.
 */
using UnityEngine;
using System.Collections.Generic;


public class PVPMyInfoGUI : WindowGUI
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	// Inspector Fields
	///////////////////////////////////////////////////////////////////////////////////////////////

	[SerializeField]
	private UILabel					uiMyHonorPointLabel;
	[SerializeField]
	private UILabel					uiMyHonorPointValue;
	[SerializeField]
	private UILabel					uiMyRankLabel;
	[SerializeField]
	private UILabel					uiMyRankValue;
	[SerializeField]
	private UILabel					uiMyRankPercentValue;
	[SerializeField]
	private UILabel					uiMyBattleHistoryLabel;
	[SerializeField]
	private UILabel					uiMyBattleHistoryValue;
	[SerializeField]
	private UILabel					uiMyOffenseBattleCount;
	[SerializeField]
	private UILabel					uiMyDefenseBattleCount;
	[SerializeField]
	private SpriteOnOff				uiHonorShopButton;
	[SerializeField]
	private SpriteOnOff				uiGetRewardButton;
	[SerializeField]
	private UILabel					uiMyCombatPower;
	[SerializeField]
	private SpriteOnOff				uiComposePVPTeamButton;
 	[SerializeField]
	private GameObject[]			myCreatureIconParents = new GameObject[4];
	[SerializeField]
	private SpriteOnOff[]			uiCreatureIconOnOffs = new SpriteOnOff[4];
    [SerializeField]
    private UISprite               uiGradeIcon;


	/// <summary>
	/// Portraits in slot order, filled by CreateCreatureIcons. They are emptied and destroyed only
	/// by DestroyCreatureIcons.
	/// </summary>
	private List<PortraitIconAsPlayer>	creatureIcons = new List<PortraitIconAsPlayer>();


	///////////////////////////////////////////////////////////////////////////////////////////////
	// Mono Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

	protected override void Awake()
	{
		// The fixed labels are set once here, and their values are filled later by
		// UpdateMyRankInfo.
		LocalizeDisplayText();

		// Each subscription here has a matching unsubscription in OnDestroy, so the button's
		// listener does not call back into a destroyed window.
		if (uiHonorShopButton != null)		UIEventListener.Get(uiHonorShopButton.gameObject).onClick += OnHonorShopButtonPressed;
		if (uiComposePVPTeamButton != null)	UIEventListener.Get(uiComposePVPTeamButton.gameObject).onClick += OnComposePVPTeamButtonPressed;
		if (uiGetRewardButton != null)		UIEventListener.Get(uiGetRewardButton.gameObject).onClick += OnGetRewardButtonPressed;
	}

	protected override void OnDestroy()
	{
		if (uiHonorShopButton != null)		UIEventListener.Get(uiHonorShopButton.gameObject).onClick -= OnHonorShopButtonPressed;
		if (uiComposePVPTeamButton != null)	UIEventListener.Get(uiComposePVPTeamButton.gameObject).onClick -= OnComposePVPTeamButtonPressed;
		if (uiGetRewardButton != null)		UIEventListener.Get(uiGetRewardButton.gameObject).onClick -= OnGetRewardButtonPressed;

		// The portraits were created with Instantiate in CreateCreatureIcons, so they are
		// destroyed explicitly here.
		DestroyCreatureIcons();
	}

	
	///////////////////////////////////////////////////////////////////////////////////////////////
	// Private Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

	protected void LocalizeDisplayText()
	{
		uiMyHonorPointLabel.text		= StringTableManager.GetString(UIText.HonourPoint);
		uiMyRankLabel.text				= StringTableManager.GetString(UIText.PVPRankLabel);
		uiMyBattleHistoryLabel.text		= StringTableManager.GetString(UIText.PVPBattleHistoryLabel);
		uiHonorShopButton.SetLabel(StringTableManager.GetString(MenuType.PVPHonorShop));
		uiComposePVPTeamButton.SetLabel(StringTableManager.GetString(UIText.PVPComposeTeam));
	}

	private void CreateCreatureIcons()
	{
		// The player icon prefab comes from the shared WidgetGUIPrefabs window. A null result from
		// GetWindow or from the cast would throw at the first Instantiate.
		WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		// The count of four matches the slot arrays. Calling this again without
		// DestroyCreatureIcons appends four more icons, while creatureIcons[0..3] still refer to
		// the first set.
		for (int i = 0; i < 4; i++)
		{
			PortraitIconAsPlayer creatureIcon = Instantiate(widgetPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
			// Parents the icon under slot i using the prefab's transform as reference, then resets
			// the local position so the icon sits at the slot's origin.
			UtilFunc.SetTransform(creatureIcon.gameObject, myCreatureIconParents[i].transform, widgetPrefabs.playerIconPrefab.transform);
			creatureIcon.transform.localPosition = Vector3.zero;
			// With no argument, UpdateDisplay shows the empty state until UpdateMyPVPTeamInfo
			// supplies creature data.
			creatureIcon.UpdateDisplay();

			creatureIcons.Add(creatureIcon);
		}
	}

	private void DestroyCreatureIcons()
	{
		for (int i = 0; i < creatureIcons.Count; i++)
		{
			// Unity's null check also skips icons whose objects were already destroyed.
			if (creatureIcons[i] != null)
			{
				UtilFunc.Destroy(creatureIcons[i].gameObject);
			}
		}

		// Emptying the list lets a later InitUI start again from index 0.
		creatureIcons.Clear();
	}


	///////////////////////////////////////////////////////////////////////////////////////////////
	// Public Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

	public void InitUI()
	{
		CreateCreatureIcons();
	}
	
	public void DisposeUI()
	{
		// Releases only each portrait's illustration. The icon objects stay in creatureIcons for
		// reuse, unlike DestroyCreatureIcons, which removes them.
		for (int i = 0; i < creatureIcons.Count; i++)
		{
			if (creatureIcons[i] != null)
			{
				creatureIcons[i].ClearIllust();
			}
		}
	}

	public void UpdateMyRankInfo(bool isPVPTeamRegistered)
	{
		uiMyHonorPointValue.text		= string.Format(StringTableManager.GetString(UIText.ScoreInteger), PVPManager.instance.myRankInfo.honourPoint);

		// A rank is shown only when it is positive and at least one offense battle was fought. For
		// example, rank 15 with 0 offense battles falls to the placeholder branch.
		if (PVPManager.instance.myRankInfo.rank > 0 && PVPManager.instance.myRankInfo.offenseBattleCount > 0)
		{
			uiMyRankValue.text			= GameRule.instance.GetRankingString(PVPManager.instance.myRankInfo.rank);
			// The "P" format multiplies by 100 and appends a percent sign, so a rankRate of 0.1234
			// shows as about 12.34%.
			uiMyRankPercentValue.text	= string.Format("{0:P}", PVPManager.instance.myRankInfo.rankRate);
		}
		else
		{
			// Formats the rank template with 0 and then turns every '0' character into '-'. For
			// example, a template "{0}th" gives "-th", and any zero written in the template text
			// itself also becomes '-'.
			uiMyRankValue.text			= string.Format(StringTableManager.GetString(UIText.RankInteger), 0).Replace('0', '-');
			uiMyRankPercentValue.text	= "0%";
		}

		// Joins the total, win and loss texts with the win-rate label and the rate in brackets.
		// winBattleRate is a fraction, so 0.5 appears as 50.00%.
		uiMyBattleHistoryValue.text		= string.Format("{0} {1} {2} {3}({4:P})",
			string.Format(StringTableManager.GetString(UIText.PVPTotalBattleCount), PVPManager.instance.myRankInfo.totalBattleCount),
			string.Format(StringTableManager.GetString(UIText.PVPWinBattleCount), PVPManager.instance.myRankInfo.winBattleCount),
			string.Format(StringTableManager.GetString(UIText.PVPLoseBattleCount), PVPManager.instance.myRankInfo.loseBattleCount),
			StringTableManager.GetString(UIText.PVPWinBattleRate),
			PVPManager.instance.myRankInfo.winBattleRate);

		uiMyOffenseBattleCount.text		= string.Format(StringTableManager.GetString(UIText.FrequencyInteger), PVPManager.instance.myRankInfo.offenseBattleCount);
		uiMyDefenseBattleCount.text		= string.Format(StringTableManager.GetString(UIText.FrequencyInteger), PVPManager.instance.myRankInfo.defenseBattleCount);

		// Team registration drives both the honour shop button and, through
		// SetEnableGetRewardButton, the reward button.
		uiHonorShopButton.state = isPVPTeamRegistered ? ButtonState.On : ButtonState.Off;


        SetEnableGetRewardButton(isPVPTeamRegistered);

        // When the grade has no guide entry, the icon is hidden rather than left showing a
        // previous grade.
        PvPGradeGuide pvpGradeGuide = PvPGradeGuideManager.GetData(PVPManager.instance.myRankInfo.grade);
        if (pvpGradeGuide != null)
        {
            uiGradeIcon.gameObject.SetActive(true);
            uiGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(pvpGradeGuide.gradeIcon);
            uiGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(pvpGradeGuide.gradeIcon);
        }
        else
        {
            uiGradeIcon.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// The season reward can be claimed while one is waiting for a registered team.
    /// </summary>
    public void SetEnableGetRewardButton(bool isEnable)
    {
        // The button is On only when the caller enables it and myRankInfo.hasSeasonReward is true.
        // OnGetRewardButtonPressed reads this state before sending anything.
        uiGetRewardButton.state = (isEnable && PVPManager.instance.myRankInfo.hasSeasonReward) ? ButtonState.On : ButtonState.Off;
    }

	public void UpdateMyPVPTeamInfo()
	{
		// Shows the whole team's combat power from GetTeamCP, not a per-member value.
		uiMyCombatPower.text	= GameRule.instance.GetCombatString(HeroStatType.CombatPower, PVPManager.instance.myPVPTeam.GetTeamCP());

		for (int i = 0; i < 4; i++)
		{
			// Reads member i of the team marked by playedTeamIndex. An invalid uid means the slot
			// is empty.
			long uid = PVPManager.instance.myPVPTeam.GetMember(PVPManager.instance.myPVPTeam.playedTeamIndex, i);
			if (Global.IsInvalidValue(uid))
			{
				// The display is reset before hiding, so the previous creature does not show if
				// the slot is activated again.
				creatureIcons[i].UpdateDisplay();
				creatureIcons[i].gameObject.SetActive(false);
				uiCreatureIconOnOffs[i].state = ButtonState.Off;
			}
			else
			{
				InventoryCreatureData id = InventoryCreatureManager.instance.GetItem(uid);
				// A valid uid that is missing from the inventory skips the slot. Its icon,
				// visibility and frame state stay as they were.
				if (id == null) continue;

				creatureIcons[i].UpdateDisplay(id);
				creatureIcons[i].gameObject.SetActive(true);
				uiCreatureIconOnOffs[i].state = ButtonState.On;
			}
		}
	}

	public void SetEnablePVPTeamComposition(bool isEnable)
	{
		uiComposePVPTeamButton.state = isEnable ? ButtonState.On : ButtonState.Off;
	}
	

	public void OpenComposePVPTeamGUI()
	{
		// With fewer than four creatures in the inventory, a message is shown and this window
		// stays open.
		if (InventoryCreatureManager.instance.count < 4)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPTeam));
			return;
		}

		// Window Transfer
		{
            // The PVP window is deactivated before the attack-team inventory is created.
            // SetBackMenu then records the PVPTeamToPVPMenu route back.
            GUIManager.instance.GetWindow(WindowType.PVP).gameObject.SetActive(false);

            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryAttackTeam);
			InventoryAttackTeamGUI invenGUI = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
	
			// Opens the inventory in PVP-team mode, limited to the team's maxSelectMemeberCount
			// members.
			invenGUI.Init(InventoryKind.PVPTeam, PVPManager.instance.myPVPTeam.maxSelectMemeberCount);
			invenGUI.SetBackMenu(AttackTeamTransferMenuType.PVPTeamToPVPMenu);
			invenGUI.OpenInventory();
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
	// Event Methods
	///////////////////////////////////////////////////////////////////////////////////////////////


    private void OnHonorShopButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        // Records the honour tab as the one to open before the shop data request is sent.
        ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.Honor, 0, -1);
        NetworkManager.instance.SendShopDataList();
    }

    private void OnGetRewardButtonPressed(GameObject go)
    {
        // An Off button still receives clicks. It plays the cancel sound and sends nothing.
        if (uiGetRewardButton.state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Only the request is sent here; this method does not change the button state.
        NetworkManager.instance.SendReqMyPVPReward();
    }

    private void OnComposePVPTeamButtonPressed(GameObject go)
	{
		// Same gate as the reward button: an Off state only plays the cancel sound.
		if (uiComposePVPTeamButton.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OpenComposePVPTeamGUI();
	}
}
