/*
 * A popup showing the offense reward the player has reached and the next one up, each as a row of
 * reward icons placed into inspector slots. SetData stores the reached reward and the offense
 * count and fills the condition and description texts, and OpenWindow then builds the icons
 * through UpdateDisplay, so SetData must come first. The next tier is found by
 * GetOffenseReward(true), which sorts the Join reward table by valueMin and takes the first entry
 * above the count. Closing removes the back-key popup action and requests the window's
 * destruction.
 */
using UnityEngine;
using System.Collections.Generic;


public class PVPOffenseRewardPopup : WindowGUI
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	// Inspector Fields
	///////////////////////////////////////////////////////////////////////////////////////////////

	[SerializeField]
	private UILabel					uiCurrentTitle;
	[SerializeField]
	private UILabel					uiCurrentCondition;
	[SerializeField]
	private UILabel					uiCurrentDescription;
	/// <summary>
	/// Slots for the reached reward's icons, filled in order.
	/// </summary>
	[SerializeField]
	private List<Transform>			currentRewardParents;
	[SerializeField]
	private UILabel					uiNextTitle;
	[SerializeField]
	private UILabel					uiNextCondition;
	[SerializeField]
	private UILabel					uiNextDescription;
	[SerializeField]
	private List<Transform>			nextRewardParents;
	[SerializeField]
	private UIButton				uiCloseButton;
	[SerializeField]
	private UILabel					uiCloseButtonLabel;


	[SerializeField]
	private List<GameObject>		uiNextWindows;


	/// <summary>
	/// The reward whose icons fill the current grid. When it is null, the current grid gets no
	/// icons.
	/// </summary>
	private PvpReward				offenseReward;
	/// <summary>
	/// The offense battle count used to look up both tiers in the Join reward table.
	/// </summary>
	private int						currentOffenseCount;


	///////////////////////////////////////////////////////////////////////////////////////////////
	// Mono Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

	protected override void Awake()
	{
		uiCurrentTitle.text	= StringTableManager.GetString(UIText.PVPOffenseReward);
		uiNextTitle.text	= StringTableManager.GetString(UIText.PVPNextOffenseReward);

		uiCloseButtonLabel.text = StringTableManager.GetString(UIText.OK);

		// Unsubscribed in OnDestroy.
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{ }

	protected override void OnDisable()
	{ }
	
	protected override void Start()
	{ }

	protected override void OnDestroy()
	{
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
        }
	}

	public override bool OpenWindow()
	{
		// Registers the close handler as the current popup action before opening. CloseWindow
		// removes the same delegate.
		InputController.instance.PushPopup(OnCloseButtonPressed);

		bool result = base.OpenWindow();

		// Each call instantiates a new set of icons for both grids.
		UpdateDisplay();

		return result;
	}

	public override bool CloseWindow()
	{
		// Checked for null here, unlike in OpenWindow.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		bool result = base.CloseWindow();

		// Requested after the base close, so the window is not reused. Showing it again needs a
		// new window and a new SetData call.
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.PVPOffenseRewardPopup);

		return result;
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
	// Private Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

    private List<RewardIcon> GetRewardIcons(PvpReward _offenseReward)
	{
		// Each reward field with a valid, non-zero amount gets one icon, in this order: gold, mana
		// stone, red ruby, coin, stamina, item, gacha1, gacha2. For example, a reward with gold
		// 500 and coin 3 yields two icons, gold first.
		WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        List<RewardIcon> rewardIcons = new List<RewardIcon>();

		if (Global.IsValidValue(_offenseReward.gold) && _offenseReward.gold != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
            rewardIcon.ShowIconAsCost(RewardType.Gold, _offenseReward.gold, true, false, true);
			// Icons start inactive and unparented. UpdateDisplay parents and shows only those that
			// fit a slot, and the rest stay inactive.
			rewardIcon.gameObject.SetActive(false);
            rewardIcons.Add(rewardIcon);
		}
		if (Global.IsValidValue(_offenseReward.manastoneNum) && _offenseReward.manastoneNum != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
            rewardIcon.ShowIconAsCost(RewardType.ManaStone, _offenseReward.manastoneNum, true, false, true);
			rewardIcon.gameObject.SetActive(false);
            rewardIcons.Add(rewardIcon);
		}
		if (Global.IsValidValue(_offenseReward.cashNum) && _offenseReward.cashNum != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
            rewardIcon.ShowIconAsCost(RewardType.RedRuby, _offenseReward.cashNum, true, false, true);
			rewardIcon.gameObject.SetActive(false);
            rewardIcons.Add(rewardIcon);
		}
		if (Global.IsValidValue(_offenseReward.coin) && _offenseReward.coin != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
			rewardIcon.ShowIconAsCost(RewardType.Coin, _offenseReward.coin, true, false, true);
			rewardIcon.gameObject.SetActive(false);
			rewardIcons.Add(rewardIcon);
		}
		if (Global.IsValidValue(_offenseReward.stamina) && _offenseReward.stamina != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
            rewardIcon.ShowIconAsCost(RewardType.PVPStaminaPotion, _offenseReward.stamina, true, false, true);
			rewardIcon.gameObject.SetActive(false);
            rewardIcons.Add(rewardIcon);
		}
		// For items and gachas, validity is tested on the code and non-zero on the count. The
		// currency fields test one value for both.
		if (Global.IsValidValue(_offenseReward.itemCode) && _offenseReward.itemCount != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
            rewardIcon.ShowIconAsItem(ItemManager.GetItem(_offenseReward.itemCode), _offenseReward.itemCount, true, true);
			rewardIcon.gameObject.SetActive(false);
            rewardIcons.Add(rewardIcon);
		}
		if (Global.IsValidValue(_offenseReward.gacha1) && _offenseReward.gacha1Num != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
            rewardIcon.ShowIconAsGacha(RewardType.Gacha, _offenseReward.gacha1, _offenseReward.gacha1Num, true, false, true);
			rewardIcon.gameObject.SetActive(false);
            rewardIcons.Add(rewardIcon);
		}
		if (Global.IsValidValue(_offenseReward.gacha2) && _offenseReward.gacha2Num != 0)
		{
			RewardIcon rewardIcon = Instantiate(widgetPrefabs.rewardIconPrefab) as RewardIcon;
            rewardIcon.ShowIconAsGacha(RewardType.Gacha, _offenseReward.gacha2, _offenseReward.gacha2Num, true, false, true);
			rewardIcon.gameObject.SetActive(false);
            rewardIcons.Add(rewardIcon);
		}

        return rewardIcons;
	}

    private void UpdateDisplay()
    {
        WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // 현재 도달한 보상 grid
        if (offenseReward != null)
        {
            // Returns a freshly instantiated list on every call.
            List<RewardIcon> rewardIcons = GetRewardIcons(offenseReward);
            if (rewardIcons != null && rewardIcons.Count > 0)
            {
                List<Transform> parents = currentRewardParents;
                // One slot per icon; icons beyond the slot count are not placed.
                for (int i = 0; i < rewardIcons.Count && i < parents.Count; i++)
                {
                    parents[i].gameObject.SetActive(true);
                    UtilFunc.SetTransform(rewardIcons[i].gameObject, parents[i].transform, widgetPrefabs.rewardIconPrefab.transform);
                    rewardIcons[i].gameObject.SetActive(true);
                    // Only the current grid plays the small reward effect; icons in the next grid
                    // appear without it.
                    rewardIcons[i].ShowIconWithEffect(EffectId.RewardIconEffectSmall);
                }
            }
        }

        // 다음 보상 grid
        PvpReward nextOffenseReward = GetOffenseReward(true);
        if (nextOffenseReward != null)
        {
            List<RewardIcon> rewardIcons = GetRewardIcons(nextOffenseReward);
            if (rewardIcons != null && rewardIcons.Count > 0)
            {
                List<Transform> parents = nextRewardParents;
                // Same slot cap as the current grid: icons beyond nextRewardParents.Count are not
                // placed.
                for (int i = 0; i < rewardIcons.Count && i < parents.Count; i++)
                {
                    parents[i].gameObject.SetActive(true);
                    UtilFunc.SetTransform(rewardIcons[i].gameObject, parents[i].transform, widgetPrefabs.rewardIconPrefab.transform);
                    rewardIcons[i].gameObject.SetActive(true);
                }
            }
        }
    }

	///////////////////////////////////////////////////////////////////////////////////////////////
	// Public Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

    public PvpReward GetOffenseReward(bool isNext = false)
	{ 
		// Resolves the table index for the current count. An invalid index returns null for both
		// the current and the next request.
		int dataIndex = PvpRewardManager.instance.GetDataIndexByValue(PVPRewardType.Join, currentOffenseCount);
        if (Global.IsInvalidValue(dataIndex))
		{
			return null;
		}

		if (isNext)
        {
            var offenceRewardDataList = PvpRewardManager.instance.GetDataList(PVPRewardType.Join);
            if (offenceRewardDataList == null)
            {
                return null;
            }

            // 기존의 리스트가 valueMin, valueMax 별로 정렬되어 있지 않아서 1차로 정렬시키고
            var sortedList = new List<PvpReward>();
            // Copying into a new list keeps the Sort below from reordering the manager's own list.
            foreach (var offenceReward in offenceRewardDataList)
            {
                sortedList.Add(offenceReward);
            }

            sortedList.Sort((PvpReward e1, PvpReward e2) =>
            {
                return e1.valueMin.CompareTo(e2.valueMin);
            });

            // 다시 Iter돌리면서 값 전달
            foreach (var offenceReward in sortedList)
            {
                // Returns the first tier whose valueMin exceeds the count. For example, with tiers
                // at valueMin 1, 10 and 30 and a count of 10, tier 30 is returned, since 10 is not
                // greater than 10.
                if (offenceReward.valueMin > currentOffenseCount)
                {
                    return offenceReward;
                }
            }

            sortedList.Clear();
            // No higher tier exists, so the caller hides the next-reward windows.
            return null;
        }

		// The current tier comes from the table entry at the resolved index, not from the reward
		// passed to SetData.
		return PvpRewardManager.GetDataAtIndex(dataIndex);
	}

	public void SetData(PvpReward offenseReward, int currentOffenseCount)
	{
		this.offenseReward			= offenseReward;
		this.currentOffenseCount	= currentOffenseCount;

		// The texts come from the table lookup, while the icons come from the offenseReward passed
		// in, so the two can differ if the caller passes another reward.
		PvpReward currentOffenseReward = GetOffenseReward(false);
		if (currentOffenseReward != null)
		{
			uiCurrentCondition.text		= currentOffenseReward.title;
			uiCurrentDescription.text	= currentOffenseReward.description;
		}
		else
		{
			uiCurrentCondition.text		= string.Empty;
			uiCurrentDescription.text	= string.Empty;
		}

		PvpReward nextOffenseReward = GetOffenseReward(true);
		if (nextOffenseReward != null)
		{
			uiNextCondition.text		= nextOffenseReward.title;
			uiNextDescription.text		= nextOffenseReward.description;

			// The list is optional, and each entry is checked for null before being shown.
			if (uiNextWindows != null)
			{
				foreach (GameObject go in uiNextWindows)
				{
					if (go != null) go.SetActive(true);
				}
			}
		}
		else
		{
			uiNextCondition.text		= string.Empty;
			uiNextDescription.text		= string.Empty;

			if (uiNextWindows != null)
			{
				foreach (GameObject go in uiNextWindows)
				{
					if (go != null) go.SetActive(false);
				}
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
	// Event Methods
	///////////////////////////////////////////////////////////////////////////////////////////////
	
	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
