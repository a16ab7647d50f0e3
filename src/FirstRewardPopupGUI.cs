/*
 * Shows the first-clear reward for the current dungeon by driving two child popups: one for reward
 * icons and one for recruited creatures. UpdateDisplay asks EventGenerator to create both
 * children, hooks OnClose to their close events, opens this window, and then plays at most one
 * reward. A lord skill comes first, then the server's first-clear reward in a fixed priority
 * order. When there is nothing to show, it fires the completion event and closes at once. Closing
 * through a child or the input back action runs OnClose, which notifies listeners, closes and
 * unhooks the children, and can destroy this object. OnEnable and OnDisable lift the tutorial's
 * button-push lock while the popup is up and put it back afterwards.
 */
using UnityEngine;

public class FirstRewardPopupGUI : WindowGUI
{
	public delegate void OnCompleteFirstRewardHandler()	;
	/// <summary>
	/// Raised from OnClose, and from UpdateDisplay when there is no reward to show, so listeners
	/// learn that the reward step is over either way.
	/// </summary>
	public event OnCompleteFirstRewardHandler OnCompleteFirstRewardEvent;
	
	private RewardIconPopupGUI uiRewardIcon;
    private RewardRecruitPopupGUI uiRecruitUI;
    
	/// <summary>
	/// Set through ShowInShop. When true, the next OnDisable only clears this flag and leaves the
	/// tutorial push lock lifted.
	/// </summary>
	private bool IsShowInShop = false;
	
	/// <summary>
	/// When true, OnClose destroys this popup's GameObject after closing it.
	/// </summary>
	private bool _isSelfDestory = false;
	public bool isSelfDestory
	{
		get { return _isSelfDestory; }
		set { _isSelfDestory = value; }
	}

	/// <summary>
	/// Records whether the tutorial had button pushes locked when this popup was enabled, so that
	/// OnDisable knows whether to lock them again.
	/// </summary>
	private bool IsTutorialLock = false;

	protected override void Awake()
	{

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void OnEnable()
	{
		IsTutorialLock = TutorialManager.instance.IsLockPushButton;

		// Unlocks button pushes so the player can dismiss this popup while a tutorial is running.
		if(IsTutorialLock)
		{
			TutorialManager.instance.SetStopPushButton(false);
		}
	}

	protected override void OnDisable()
	{
		// Shop case: the flag is consumed, and the tutorial lock stays lifted for this disable.
		if(IsShowInShop)
		{
			IsShowInShop = false;
		}
		else
		{
			if(IsTutorialLock)
			{
				IsTutorialLock = false;
				TutorialManager.instance.SetStopPushButton(true);
			}
		}
	}
	
	protected override void Start ()
	{
		
	}

	public override bool OpenWindow()
	{
		// 키입력 처리를 위해서 위치가 중요함. okBtn 보다 앞에 있어야함.
		InputController.instance.PushPopup(OnTouchedPressed);

		return base.OpenWindow();	
	}
	
	public override bool CloseWindow()
	{
		// 키입력 처리를 위해서 위치가 중요함. okBtn 보다 뒤에 있어야함.
		if(InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnTouchedPressed);		
		}

		// Asks for both child popup types to be destroyed, then closes and unhooks any child
		// references this popup acquired in UpdateDisplay.
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.RewardIconPopup);
			EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.RewardRecruitPopup);
		}

		if(uiRewardIcon != null)
		{
			uiRewardIcon.CloseWindow();
			// Unhooking stops a later close of the child from running OnClose again after this
			// popup has already closed.
			uiRewardIcon.OnCloseRewardEvent -= OnClose;
		}

		if(uiRecruitUI != null)
		{
			uiRecruitUI.CloseWindow();
			uiRecruitUI.OnCloseRewardEvent -= OnClose;
		}
		
		return base.CloseWindow();
	}
	
	/// <summary>
	/// Must be called before the popup is disabled to have any effect on that OnDisable.
	/// </summary>
	public void ShowInShop(bool IsShop)
	{
		IsShowInShop = IsShop;
	}
	
	/// <summary>
	/// Requires DungeonManager.curDungeonId to be set. The children are created, fetched and hooked
	/// on every call, before any reward is chosen.
	/// </summary>
	public void UpdateDisplay()
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardIconPopup);

		uiRewardIcon = GUIManager.instance.GetWindow(WindowType.RewardIconPopup) as RewardIconPopupGUI;

		uiRewardIcon.OnCloseRewardEvent += OnClose;
		
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardRecruitPopup);

        uiRecruitUI = GUIManager.instance.GetWindow(WindowType.RewardRecruitPopup) as RewardRecruitPopupGUI;

        uiRecruitUI.OnCloseRewardEvent += OnClose;

		OpenWindow();
		
		//지급되는 리워드 계산
		bool IsSpecialEffect = false;
		// The lord-skill check runs only when reward data exists for this dungeon. That data also
		// decides whether the icon popup plays the special effect.
		FirstRewardData data = FirstRewardDataManager.GetData(DungeonManager.instance.curDungeonId);

		if(data != null)
		{
			IsSpecialEffect = (true == Global.IsValidValue(data.specialeffect)) ? true : false;
            // A lord skill takes priority and returns early, so the server's first-clear reward is
            // not shown in this case.
            if (IsGetLordSkill() == true)
            {
                uiRewardIcon.PlayReward(RewardType.LordSkill, -1, false, IsSpecialEffect);
                return;
            }
		}

		FirstClearReward reward = LordUserManager.instance.dungeonServerReward.firstClearReward;

		// Not a first clear: complete and close right away without showing anything.
		if(!reward.isFirstClear)
		{
			if(OnCompleteFirstRewardEvent != null)
			{
				OnCompleteFirstRewardEvent();
			}

			CloseWindow();
			return;
		}

		// 소환권 증정(시나리오 첫진행)
		if(Global.IsValidValue(reward.firstRewardCreatureID))
		{
            // Only the first matching reward is shown, in this order: creature, gold, cash,
            // equipment, mana stone, monster, item, PVP stamina, gacha, set gacha. For example, a
            // reward with gold 100 and cash 5 plays only Gold 100.
            GetCreature(reward.firstRewardCreatureID, reward.recuritType);
		}
		else if(reward.firstRewardGold > 0)
		{
            uiRewardIcon.PlayReward(RewardType.Gold, reward.firstRewardGold, false, IsSpecialEffect);
            
		}
		else if(reward.firstRewardCash > 0)       
		{
			uiRewardIcon.PlayReward(RewardType.Cash, reward.firstRewardCash, false, IsSpecialEffect);
            
		}
		else if(reward.firstRewardEquipmentID > 0)
		{
            // Equipment and monster rewards pass an ID with a fixed count of 1, while gold, cash
            // and mana stone pass only the amount.
            uiRewardIcon.PlayReward(RewardType.Equipment, reward.firstRewardEquipmentID, 1, false, IsSpecialEffect);

		}
		else if(reward.firstRewardManaStone > 0)
		{
            uiRewardIcon.PlayReward(RewardType.ManaStone, reward.firstRewardManaStone, false, IsSpecialEffect);

		}
		else if(reward.firstRewardMonsterID > 0)
		{
            uiRewardIcon.PlayReward(RewardType.Monster, reward.firstRewardMonsterID, 1, false, IsSpecialEffect);

		}
		else if(reward.firstRewardItemID > 0)
		{
            uiRewardIcon.PlayReward(RewardType.Item, reward.firstRewardItemID, reward.firstRewardItemCount, false, IsSpecialEffect);     
		}
		else if(reward.firstRewardPVPStamina > 0)   // 비동기 스태미나
		{
            uiRewardIcon.PlayReward(RewardType.PVPStamina, reward.firstRewardPVPStamina, false, IsSpecialEffect);
		}
		else if(reward.firstRewardGachaCount > 0)		// 복권 정보 추가
		{
            // Gacha tickets pass the gacha ID and count, with the special effect always off.
            uiRewardIcon.PlayReward(RewardType.GachaTicket, reward.firstRewardGachaID, reward.firstRewardGachaCount, false, false);
		}
		else if(reward.firstRewardSetGachaCount > 0)	// 복권 세트 정보 추가
		{
            uiRewardIcon.PlayReward(RewardType.GachaTicket, reward.firstRewardSetGachaID, reward.firstRewardSetGachaCount, false, false);
		}
		else
		{
			// A first clear with every reward field empty ends the same way as a non-first clear.
			if(OnCompleteFirstRewardEvent != null)
			{
				OnCompleteFirstRewardEvent();
			}
			
			CloseWindow();
			return;
		}	
	}


    /// <summary>
    /// Returns true only when the lord has learned a skill and the manager maps the current dungeon
    /// to a valid skill index.
    /// </summary>
    private bool IsGetLordSkill()
    {
        if ( LordActiveSkillManager.instance.HaveLearnedSkill() == false )
            return false;

        int skillIndex = LordActiveSkillManager.instance.GetTakeLordSkillWithDungeonID(DungeonManager.instance.curDungeonId);

        if (Global.IsInvalidValue(skillIndex)) return false;
        
        return true;
    }

    /// <summary>
    /// Looks up the creature the server granted in the local inventory by instance ID, and hands it
    /// to the recruit popup together with the recruit type.
    /// </summary>
    private void GetCreature(long instanceID, RecruitType type)
    {
        // 서버에서 보내준 소환수 정보 받아서 새로고침 
        InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(instanceID);
        uiRecruitUI.PlayReward(item, type);   
    }

	/// <summary>
	/// Input back action registered in OpenWindow. It plays the OK sound and then takes the normal
	/// close path.
	/// </summary>
	private void OnTouchedPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		OnClose();
	}

	
	private void OnClose()
	{
		if(OnCompleteFirstRewardEvent != null)
		{
			OnCompleteFirstRewardEvent();
		}
		
		// Runs after the completion handlers, so they are called while the learned-skill info is
		// still present.
		LordActiveSkillManager.instance.ClearLearnedSkillInfo();

		CloseWindow();

        // Destroy comes last, after CloseWindow has unhooked the input action and the children.
        if (_isSelfDestory)
        {
            UtilFunc.Destroy(gameObject);
        }
	}
}
