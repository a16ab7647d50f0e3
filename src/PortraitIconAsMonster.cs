/*
 * Portrait icon for a creature or monster, filled from an inventory entry, from CreatureData with
 * a level, or from MonsterData. Each fill stores its source in the public data fields and clears
 * the others, sets dataID to the creature id, and then redraws the parts in turn: illustration,
 * job type, level, boss mark, new mark, count, EXP bonus and devil-souls marker.
 * UpdateDisplayAtImpssibleFlag works out whether the creature may be chosen as EXP material for
 * the creature in the inventory monster window. OnSelectIcon then blocks clicks while that
 * impossible state is set. Click and press handlers are attached in OnEnable and removed in
 * OnDisable.
 */
using UnityEngine;

public class PortraitIconAsMonster : PortraitIconBase
{
	[SerializeField]
	UILabel uiLevel;
	[SerializeField]
	UISprite uiJobType;
	[SerializeField]
	UISprite uiJobTypeBackground;
	[SerializeField]
	private GameObject uiSelect;
	[SerializeField]
	protected GameObject uiImpossibleIcon;
	[SerializeField]
	private GameObject uiSelectWithNumber;
	[SerializeField]
	private UILabel uiSelectNumber;
	[SerializeField]
	private GameObject uiNotExist;
	[SerializeField]
	private GameObject uiBossDisplay;
	[SerializeField]
	private UISprite uiDevilSouls;
	[SerializeField]
	private SpriteOnOff uiTypeOnOff;
	[SerializeField]
	private GameObject expBounus;
    [SerializeField]
    private UILabel uiCount;
    [SerializeField]
    private UILabel boostLabel;

	[HideInInspector]
    public InventoryMonsterData     creatureInvenData;
	[HideInInspector]
	public CreatureData	        creatureData;
	[HideInInspector]
	public MonsterData			monsterData;
	
	/// <summary>
	/// Holds the bonus flag between redraws; UpdateDisplayAtEXP stores it and toggles
	/// expBounus.
	/// </summary>
	private bool	isBounusEXP;
    
    [SerializeField]
    private UILabel uiRebirthTitle;
    
    [SerializeField]
    private UILabel uiNoHaved;
    [SerializeField]
    private UILabel uiNoImpossible;
	
	[HideInInspector]
	public JobType	jobType;

	/// <summary>
	/// This is written only by UpdateDisplayAtLevel.
	/// </summary>
	int _monsterLevel;
	
	// 레벨이 바뀔때 확인하기 위해
	public int monsterLevel
	{
		get
		{
			return _monsterLevel;
		}
	}
 	void Awake()
	{
		boostLabel.text = StringTableManager.GetString(UIText.Boost);
	}

	void OnEnable()
	{
		if( this.gameObject != null )
		{
			// Pairing this with the removal in OnDisable means each enable cycle adds exactly one
			// subscription.
			UIEventListener.Get(this.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnSelectIcon);
			UIEventListener.Get(this.gameObject).onPress += new UIEventListener.BoolDelegate(OnSelectLongTab);
		}
	}
	
	void OnDisable()
	{
		if( this.gameObject != null )
		{
			UIEventListener.Get(this.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnSelectIcon);
			UIEventListener.Get(this.gameObject).onPress -= new UIEventListener.BoolDelegate(OnSelectLongTab);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
        uiRebirthTitle.gameObject.SetActive(false);
        
        // uiNoHaved is null-checked and may be left unassigned; the other labels here are used
        // without a check.
        if (uiNoHaved != null)
            uiNoHaved.gameObject.SetActive(false);
        
        uiNoImpossible.text = StringTableManager.GetString(UIText.CommonDisableButton);
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// Only creatureData and dataID are reset here; creatureInvenData and monsterData keep their
	/// previous values. With creatureData null, the devil-souls marker is hidden.
	/// </summary>
	public override void UpdateDisplay()
	{
		base.UpdateDisplay();
		
		creatureData			= null;
		
		dataID					= -1;
		
		UpdateDisplayAtEXP(false);
		UpdateDisplayDevilSouls();
	}

	public override void UpdateDisplay(InventoryDataBase item)
	{
		// A null entry falls back to the full reset rather than drawing partial data.
		if (item == null)
		{
			UpdateDisplay();
			return;
		}

		base.UpdateDisplay(item);

		// curItem is read after the base call, cast to the monster inventory type, and its
		// creature data becomes the active source; monsterData is cleared.
		creatureInvenData		= curItem as InventoryMonsterData;
		creatureData			= creatureInvenData.data;
		monsterData				= null;
		
		dataID					= creatureData.creatureId;
		
		HideStatOnOff(true);

		UpdateDisplayAtCreatureData();
		UpdateDisplayAtState();
		UpdateDisplayAtLevel(creatureInvenData.level);
		UpdateDisplayAtBoss(false);
		UpdateDisplayAtNew(isNew);
		// -1 is passed so that the count label is hidden whenever Global.IsInvalidValue treats it
		// as invalid.
		UpdateDisplayAtCount(-1);
		// This re-applies the stored bonus flag, so a bonus set earlier survives the redraw.
		UpdateDisplayAtEXP(isBounusEXP);
		UpdateDisplayDevilSouls();
	}
	
	public override void UpdateDisplay(CreatureData data, int level = 1)
	{
		base.UpdateDisplay(data, level);

		creatureData			= data;
		monsterData				= null;
		
		dataID					= creatureData.creatureId;
		
		creatureInvenData		= null;
		
		HideStatOnOff(true);

		UpdateDisplayAtCreatureData();
		UpdateDisplayAtState();
		UpdateDisplayAtLevel(level);
		UpdateDisplayAtBoss(false);
		UpdateDisplayAtNew(isNew);
		UpdateDisplayAtCount(-1);
		UpdateDisplayAtEXP(isBounusEXP);
		UpdateDisplayDevilSouls();
	}
	
	public override void UpdateDisplay (MonsterData data)
	{
		base.UpdateDisplay (data);
		
		// The creature data is looked up by the monster's creature id. The boss mark is decided
		// last, from data.boss.
		creatureData			= CreatureDataManager.GetData(data.creatureid);
		monsterData				= data;
		
		dataID					= creatureData.creatureId;
		
		creatureInvenData		= null;
		
		HideStatOnOff(true);
		
		UpdateDisplayAtCreatureData();
		UpdateDisplayAtState();
		UpdateDisplayAtLevel(data.level);
		UpdateDisplayAtNew(isNew);
		UpdateDisplayAtCount(-1);
		UpdateDisplayAtEXP(isBounusEXP);
		UpdateDisplayDevilSouls();

		// Only the four boss types listed show the mark; any other value, including one with no
		// named member, hides it.
		MonsterType monsterType = (MonsterType)data.boss;
		switch(monsterType)
		{
		case MonsterType.NormalBossMonster:
		case MonsterType.BossMonster:
		case MonsterType.ChallengeBossMonster:
		case MonsterType.InfinityBossMonster:
			UpdateDisplayAtBoss(true);
			break;
		default:
			UpdateDisplayAtBoss(false);
			break;
		}
	}

	void UpdateDisplayAtCreatureData()
	{
		// For group types other than the four listed, the atlas isn't changed, but spriteName
		// still switches to the new icon.
		GameRule.CreatureNumberingInfo creatureInfo = GameRule.GetCreatureNumbering(creatureData.creatureId);
		switch ( creatureInfo.creatureGroupType )
		{
		case CreatureGroupType.Player:
		case CreatureGroupType.PlayerOther:
			uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, creatureData.creatureIcon);
			break;

		case CreatureGroupType.Monster:
		case CreatureGroupType.MonsterOther:
			uiCreatureIlust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.MonsterIcon, creatureData.creatureIcon);
			break;
		}

		uiCreatureIlust.spriteName = creatureData.creatureIcon;
		uiJobType.spriteName = SpriteManager.GetJobType(creatureInfo.jobType);
		jobType = creatureInfo.jobType;
		uiJobTypeBackground.color = ResourceManager.GetJobTypeColor(creatureInfo.jobType);

		// on/off
		if((creatureData.utilization == (int)CreatureUtilizationType.Battle) || (creatureData.utilization == (int)CreatureUtilizationType.HuntingPartyComposition))
		{
			// Battle and HuntingPartyComposition both show On, Reserve shows Off, and any other
			// utilization shows None.
			uiTypeOnOff.state = ButtonState.On;
		}
		else if((creatureData.utilization == (int)CreatureUtilizationType.Reserve))
		{
			uiTypeOnOff.state = ButtonState.Off;
		}
		else
		{
			uiTypeOnOff.state = ButtonState.None;
		}
	}

	public override void UpdateDisplayAtLevel(int level)
	{
		_monsterLevel = level;
		// The level is shown as a plain number; for example, 12 displays as "12".
		uiLevel.text = string.Format("{0}", level);
	}
	
	void UpdateDisplayAtState()
	{
		// This only re-stores the cached flag, because the override below doesn't touch
		// uiImpossibleIcon. The icon is drawn only by UpdateDisplayAtImpssibleFlag.
		UpdateDisplayAtImpossible(isImpossibleSelected);
	}
	
	public override void UpdateDisplayAtSelect(bool selected)
	{
		if (isSelected == selected && (isSelected == uiSelect.activeSelf))
		{
			return;
		}
		
		isSelected = selected;
		uiSelect.SetActive(isSelected);
	}

	public override void UpdateDisplayAtSelectWithNumber(bool selected, int number)
	{
		if ( isSelected == selected && ( isSelected == uiSelectWithNumber.activeSelf ) )
		{
			// The shown number is parsed back from the label. For example, if the label shows "3",
			// the call asks for 3 and the selection is unchanged, it returns early. The label must
			// hold an integer for this path to work.
			int trueOrFalse = int.Parse(uiSelectNumber.text);
			if (trueOrFalse == number)
			{
				return;
			}
		}

		isSelected = selected;
		
		uiSelectWithNumber.SetActive(isSelected);
		uiSelectNumber.text = string.Format("{0}", number);
	}

	public override void UpdateDisplayAtImpossible(bool impossible)
	{
		// Unlike the item icon, this override only records the flag and leaves drawing the icon to
		// the caller.
		isImpossibleSelected = impossible;
	}

	public override void UpdateDisplayAtExist(bool exist)
	{
		// uiNotExist is the inverse of exist, so exist false shows the not-exist overlay.
		if( isExist == exist && (!isExist == uiNotExist.activeSelf) )
		{
			return;
		}
		
		isExist = exist;
		uiNotExist.SetActive(!isExist);
	}
	
	public void UpdateDisplayAtBoss(bool isBoss)
	{
		uiBossDisplay.SetActive(isBoss);
	}
	
	public void UpdateDisplayAtEXP(bool isExpBounus)
	{
		if (isBounusEXP == isExpBounus && (isBounusEXP == expBounus.activeSelf))
		{
			return;
		}

		isBounusEXP = isExpBounus;
		expBounus.SetActive(isBounusEXP);
	}
	
	void UpdateDisplayDevilSouls()
	{
		if (creatureData == null)
		{
			uiDevilSouls.gameObject.SetActive(false);
			return;
		}
		else
		{
			// The marker appears only for creatures whose utilization is ExpComposition.
			if (creatureData.utilization == (int)CreatureUtilizationType.ExpComposition)
			{
				uiDevilSouls.gameObject.SetActive(true);
			}
			else
			{
				uiDevilSouls.gameObject.SetActive(false);
			}
		}
	}

	public override void HideOtherInfo(bool isHide)
	{
		uiTypeOnOff.gameObject.SetActive(!isHide);
		uiNew.SetActive(!isHide);
		// The marker is forced on or off here regardless of utilization, until
		// UpdateDisplayDevilSouls runs again.
		uiDevilSouls.gameObject.SetActive(!isHide);
	}
	
	public override void HideStatOnOff(bool isActive)
	{
		uiLevel.transform.parent.gameObject.SetActive(isActive);
		uiJobType.transform.parent.gameObject.SetActive(isActive);
	}
	
	public void HideLevelOnOff(bool isActive)
	{
        uiLevel.transform.parent.gameObject.SetActive(isActive);
	}

	public override void UpdateDisplayAtImpssibleFlag(ImpossibleSelectFlag flag)
	{
		// The flag is reset first, and each enabled check can only set it to true. With both flag
		// bits set, the icon shows if either check blocks the creature.
		isImpossibleSelected = false;
		if ( UtilFunc.HasFlag<ImpossibleSelectFlag>(flag, ImpossibleSelectFlag.InvenJobType) )
		{
			ImpossibleSelectedAsInvenJobType();
		}

		if ( UtilFunc.HasFlag<ImpossibleSelectFlag>(flag, ImpossibleSelectFlag.SpecificCreatureID) )
		{
			ImpossibleSelectedAsSpecificCreatureID();
		}

		uiImpossibleIcon.SetActive(isImpossibleSelected);
	}

	void ImpossibleSelectedAsInvenJobType()
	{
		// Both checks read the EXP-compose target from the inventory monster window. With no
		// target, nothing is blocked.
		InventoryMonsterGUI invenWindow = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
		
		if (invenWindow.expComposeCreature == null)
		{
			return;
		}

		if (invenWindow.expComposeCreature.jobType == JobType.None)
		{
			return;
		}

		// Only ExpComposition material is checked; other creatures stay selectable here.
		if (creatureData.utilization != (int)CreatureUtilizationType.ExpComposition)
		{
			return;
		}
		
		// Material is blocked when its job type differs from the target's job type.
		if (jobType != invenWindow.expComposeCreature.jobType)
		{
			UpdateDisplayAtImpossible(true);
		}
	}
	
	void ImpossibleSelectedAsSpecificCreatureID()
	{
		InventoryMonsterGUI invenWindow = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
		
		if (invenWindow.expComposeCreature == null)
		{
			return;
		}
		
		// Only creatures marked ExpCompositionSpecificID go through the id-specific rule.
		if (creatureData.utilization != (int)CreatureUtilizationType.ExpCompositionSpecificID)
		{
			return;
		}
		
		// 경험치 재료에 올릴수 있는지 확인한다.
		if (!GameRule.CanCreatureComposeEXPAtSpecific(creatureData.creatureId, invenWindow.expComposeCreature.dataId))
		{
			UpdateDisplayAtImpossible(true);
		}
	}

	public void UpdateDisplayAtCount(int count)
	{
		if (Global.IsInvalidValue(count))
		{
			uiCount.gameObject.SetActive(false);
		}
		else
		{
			uiCount.gameObject.SetActive(true);
		}

		// The text is written even while the label is hidden, so showing it later displays the
		// last count.
		uiCount.text = string.Format(StringTableManager.GetString(UIText.ItemCount), count);
	}

	protected override void OnSelectIcon(GameObject go)
	{
		// An impossible icon swallows the click, and the base handler isn't called. The message
		// appears only while the devil-souls marker is visible.
		if (isImpossibleSelected)
		{
			if (uiDevilSouls.gameObject.activeSelf)
			{
				// 재료 몬스터는 같은 직업 군만 선택가능합니다.
				AlarmManager.instance.AlarmClientMessage(ClientMessage.DevilSoulsOnlySameType, null, false);
			}

			return;
		}

		base.OnSelectIcon(go);
	}
}
