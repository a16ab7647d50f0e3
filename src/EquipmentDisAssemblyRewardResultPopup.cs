/*
 * Shows a disassembly outcome read from the shared result container. It totals gold, smelt
 * materials per type and option-change stones into reward slots, and jumps the alchemy gauge to
 * the current count for the result's grade. If the result has equipment instances, a stone
 * direction first returns reward icons that are tweened into slots, and the first finished tween
 * starts the finishing direction. The OK button, hidden until that direction ends, broadcasts
 * CloseDisassemblyResult and closes. Disabling clears the shared result and destroys the reward
 * icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentDisAssemblyRewardResultPopup : WindowGUI
{
	private const float gauageDirectionTime = 0.5f;

	[SerializeField] UILabel						uiPopupTitle;
	[SerializeField] UILabel						uiResultDesc;
	[SerializeField] SpriteAndCount[]				uiRewards;
	[SerializeField] UILabel						uiAlchemyPointLabel;
    [SerializeField] TweenSliderWithLoop         uiCurrentAlchemyPointGause;
	[SerializeField] SpriteOnOff					uiAlchemyCount;
	[SerializeField] UIButton						uiButtonOK;

	[SerializeField] GameObject[]					uiRewardEquipParent;
	[SerializeField] float							equipRewardIconMovingTime;

    int alchemyGaugeFullCount = 0;

    /// <summary>
    /// Set at the start of OnFinishDirection so that only the first of several tween completions
    /// starts it; reset on disable.
    /// </summary>
    bool isFinishingDirection = false;

    List<RewardIcon> rewardEquipIcons = new List<RewardIcon>();

	protected override void Awake ()
	{
		uiPopupTitle.text		= StringTableManager.GetString(UIText.EquipDisassemblyResultTitle);

		uiButtonOK.titleText	= StringTableManager.GetString(UIText.OK);
	}
	
	protected override void OnEnable()
	{
        // Hidden until OnFinishDirection reveals it; the back key is routed to the same OK
        // handler.
        uiButtonOK.gameObject.SetActive(false);
		UIEventListener.Get(uiButtonOK.gameObject).onClick += OnOKButtonPressed;
		InputController.instance.PushPopup(OnOKButtonPressed);
	}

	protected override void OnDisable()
	{
		// Clearing the shared result here means no window can read this disassembly's data after
		// the popup is disabled.
		EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
		result.Clear();

        for (int i = 0; i < rewardEquipIcons.Count; i++)
        {
            UtilFunc.Destroy(rewardEquipIcons[i].gameObject);
        }
        rewardEquipIcons.Clear();

        alchemyGaugeFullCount = 0;

        isFinishingDirection = false;

        if (InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);

		if (uiButtonOK != null)
			UIEventListener.Get(uiButtonOK.gameObject).onClick -= OnOKButtonPressed;
	}

	protected override void Start ()
	{
	}

	protected override void OnDestroy()
	{
    }

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	public override  bool CloseWindow()
	{
		return base.CloseWindow();
	}

	public void UpdateDisplay()
	{
		EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
		LordUser lordUser = LordUserManager.instance.lordUser;

		uiResultDesc.text	= string.Format(StringTableManager.GetString(UIText.EquipDisassemblyResultDesc), result.disassembles.Count);

		int rewardGold = 0;
		Dictionary<SmeltMaterialType, int>	scroll = new Dictionary<SmeltMaterialType, int>();
		OptionChangeStoneType				stone = OptionChangeStoneType.None;
		int stoneReward = 0;
		for (int i=0; i<result.disassembles.Count; i++)
		{
			DisassemblyRewardResult disassemblyResult = result.disassembles[i];

			rewardGold	+= disassemblyResult.reward_gold;

			if (disassemblyResult.smelt_item_count > 0)
			{
				SmeltMaterialType type = GameRule.instance.GetSmeltType(disassemblyResult.smelt_item_id);
				if (scroll.ContainsKey(type) == false)
					scroll.Add(type, 0);

				scroll[type]	+= disassemblyResult.smelt_item_count;
			}
			
			// The stone type comes from the first entry with a positive convert count, and later
			// entries add their counts under that type.
			if (disassemblyResult.convert_item_count > 0)
			{
				if (stone == OptionChangeStoneType.None)
					stone	= GameRule.instance.GetOptionChangeStoneType(disassemblyResult.convert_item_id);

				stoneReward	+= disassemblyResult.convert_item_count;
			}

		}

		// Slot 0 always shows gold, even when the total is 0. Smelt types follow in dictionary
		// order, then stones. For example, gold plus two smelt types plus stones turns slots 0 to
		// 3 On and the rest Off.
		int rewardIndex = 0;
		
		string iconID = SpriteManager.GetRewardType(RewardType.Gold);
		uiRewards[rewardIndex].UpdateDisplay(iconID, rewardGold);

        rewardIndex++;

        foreach (SmeltMaterialType smeltType in scroll.Keys)
		{
			if (scroll[smeltType] > 0)
			{
				iconID = SpriteManager.GetSmeltMaterialType(smeltType);
				uiRewards[rewardIndex].UpdateDisplay(iconID, scroll[smeltType]);
				
				rewardIndex++;
			}
		}

		if (stoneReward > 0)
		{
			iconID = SpriteManager.GetOptionChangeStoneType(stone);
			uiRewards[rewardIndex].UpdateDisplay(iconID, stoneReward);
			
			rewardIndex++;
		}

		for (int i=0; i<uiRewards.Length; i++)
		{
			SpriteOnOff item = uiRewards[i].GetComponent<SpriteOnOff>();
			if (i >= rewardIndex)
			{
				item.state = ButtonState.Off;
				continue;
			}

			item.state = ButtonState.On;	
		}

		uiAlchemyPointLabel.text = string.Format(StringTableManager.GetString(UIText.EquipDisAssemblyAlchemyPoint), result.equipGrade);

		int	itemID	= ItemManager.instance.GetAlchemyItemID(result.equipGrade);
		int count 	= InventoryItemManager.instance.GetItemCount(itemID);

		AlchemyTable alchemyTable = AlchemyTableManager.GetDataWithValue(0, result.equipGrade);

		// For example, 30 points against an alchemyMax of 100 gives 0.3, and 150 clamps to 1.
		float gauge = Mathf.Clamp((float)count / (float)alchemyTable.alchemyMax, 0.0f, 1f);
		
        // With a near-zero duration and equal start and end values, the slider jumps straight to
        // the gauge value instead of animating.
        uiCurrentAlchemyPointGause.duration = 0.01f;
        uiCurrentAlchemyPointGause.UpdateSliderWithLoop(gauge, gauge, 0);

		if (result.equipInstanceList.Count > 0)
		{
			StartCoroutine(OnStartStoneDirection());
		}
		else
		{
			StartCoroutine(OnFinishDirection());
		}
		
	    // Keeps the back key from closing the popup until OnFinishDirection unlocks it two seconds
	    // into the finishing direction.
	    InputController.instance.isPopupBackButtonLock = true;

	}

    /// <summary>
    /// Plays the effect and sound, waits two seconds, then unlocks the back key and shows OK.
    /// </summary>
    IEnumerator OnFinishDirection()
    {
        isFinishingDirection = true;

        EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, GUIManager.anchorGameObject, true);

        SoundManager.PlaySFX(UISoundType.LaboratoryGetManaStoneJackpot, gameObject); 
        yield return new WaitForSeconds(2f);

        InputController.instance.isPopupBackButtonLock = false;
        uiButtonOK.gameObject.SetActive(true);
    }

    /// <summary>
    /// After half a second it hands this popup's UIPanel to the compose direct manager, which later
    /// calls OnStoneDirectionIconSettle with the reward icons.
    /// </summary>
    private IEnumerator OnStartStoneDirection()
	{
		yield return new WaitForSeconds(0.5f);

       
        EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;

		string countFormatString = StringTableManager.GetString(UIText.ItemCount);
		int			max = result.rewardAlchemyCount;
		for (int i = max; i >= 0; i--)
		{
			string alchemyCountString = string.Format(countFormatString, i);
			if (uiAlchemyCount != null)
			{
				uiAlchemyCount.SetLabel(alchemyCountString);
			}
		}

		UIPanel panel = this.gameObject.GetComponent<UIPanel>();

		GUIManager.instance.composeDirectManager.PlayEquipAssembleStone(panel, OnStoneDirectionIconSettle);
	}

    /// <summary>
    /// Setting transform.parent keeps world position, so each icon's localPosition becomes its
    /// offset from slot i, and the tween slides it to zero, into the slot. The icons are added to
    /// rewardEquipIcons and destroyed on disable.
    /// </summary>
    void OnStoneDirectionIconSettle(List<RewardIcon> rewardIcons)
    {
        for (int i = 0; i < rewardIcons.Count; i++)
        {
            rewardIcons[i].gameObject.transform.parent = uiRewardEquipParent[i].transform;
            rewardIcons[i].isEnableDetailPopup = true;
            rewardEquipIcons.Add(rewardIcons[i]);
       
            TweenPosition tween = rewardIcons[i].gameObject.AddComponent<TweenPosition>();
            tween.from = rewardIcons[i].gameObject.transform.localPosition;
            tween.to = Vector3.zero;
            tween.duration = equipRewardIconMovingTime;
            tween.ResetToBeginning();
            tween.OnCompleteEvent += OnCompleteTween;

            tween.enabled = true;

        }
    }

    /// <summary>
    /// Every icon's tween calls this; the flag lets only the first completion start the finishing
    /// direction.
    /// </summary>
    public void OnCompleteTween()
    {
        if (isFinishingDirection == true)
            return;

        StartCoroutine(OnFinishDirection());
    }

    void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        
		// Broadcast before CloseWindow, so listeners see it while the shared result is still
		// filled.
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CloseDisassemblyResult);
		CloseWindow();
	}

	public GameObject	uiButtonOkGo	{ get { return uiButtonOK.gameObject; } }
}
