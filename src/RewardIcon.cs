/*
 * Shows one reward as an icon. Each ShowIconAs… or UpdateDisplayAt… call passes the reward data to
 * a portrait from UsePortrait, then calls SetDisplay. UsePortrait builds one portrait per widget
 * kind and keeps only that one active. SetDisplay stores the kind, ids, count and name and updates
 * the labels. OnClickIcon later reports those stored values through OnSelectedEvent. First-clear
 * rewards from a table row go through ShowByType, which picks the ShowIconAs… method from the
 * row's resource type.
 */
using UnityEngine;

/// <summary>
/// Icon of one reward (currency, item, equipment, hero, monster, gacha, gene, costume, skill)
/// with its count. Tapping it raises OnSelectedEvent with the reward kind and ids, and opens the
/// detail popup when isEnableDetailPopup is set.
/// </summary>
public class RewardIcon : MonoBehaviour
{
	/// <summary>
	/// instanceID is Global.INVALID_VALUE_LONG for rewards that have no instance of their own, such
	/// as costs, items and gachas.
	/// </summary>
	public delegate void OnSelectedHandler(RewardType type, int dataID, long instanceID);

	public event OnSelectedHandler OnSelectedEvent;

	#region Variable_Member

	[SerializeField]
	private Transform _uiIconParent = null;
	[SerializeField]
	private UILabel _uiCountLabel = null;
	[SerializeField]
	private UILabel _uiNameLabel = null;
	[SerializeField]
	private UISprite _uiBackground = null;
	[SerializeField]
	private GameObject _uiEffectParent = null;

	/// <summary>
	/// SetDisplay sets these fields together and ShowIconEmpty resets them, so a click always
	/// reports the last reward shown or the empty values.
	/// </summary>
	private RewardType _rewardType = RewardType.None;
	private int _dataID = Global.INVALID_VALUE;
	private long _instanceID = Global.INVALID_VALUE_LONG;
	private int _count = 0;
	private string _curRewardName = string.Empty;
	private EffectId _currentEffect;
	private PortraitIconBase _uiRewardIcon = null;
	/// <summary>
	/// Holds one portrait per widget kind. A null entry stays when the prefab could not be loaded,
	/// and UsePortrait tries that kind again on its next call, because it treats null the same as a
	/// missing key.
	/// </summary>
	private System.Collections.Generic.Dictionary<WidgetType, PortraitIconBase> _portraits = new System.Collections.Generic.Dictionary<WidgetType, PortraitIconBase>();
	private bool _isShowEffect = false;

	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// The portrait that shows the current reward (a hero, monster, equipment, item… portrait).
	/// </summary>
	public PortraitIconBase uiRewardIcon
	{
		get { return _uiRewardIcon; }
	}

	public RewardType rewardType
	{
		get { return _rewardType; }
	}

	public int dataID
	{
		get { return _dataID; }
	}

	public long instanceID
	{
		get { return _instanceID; }
	}

	public int count
	{
		get { return _count; }
	}

	/// <summary>
	/// Name of the reward shown last, for descriptions built around the icon.
	/// </summary>
	public string curRewardName
	{
		get { return _curRewardName; }
	}

	public bool isShowEffect
	{
		get { return _isShowEffect; }
	}

	public bool isEnableDetailPopup { get; set; }

	public InventorySelectModeType inventorySelectModeType { get; set; }

	#endregion // Property

	#region Function

	/// <summary>
	/// Paired with OnDisable so that exactly one handler is subscribed while the icon is enabled.
	/// Without the removal, each re-enable would add another handler and one tap would raise
	/// OnSelectedEvent several times.
	/// </summary>
	private void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick += OnClickIcon;
	}

	private void OnDisable()
	{
		UIEventListener.Get(gameObject).onClick -= OnClickIcon;
	}

	/// <summary>
	/// Shows the portrait of the kind (made from its widget prefab on first use) and hides the
	/// others.
	/// </summary>
	private PortraitIconBase UsePortrait(WidgetType widgetType)
	{
		PortraitIconBase portrait;
		// A portrait that Unity has destroyed compares equal to null, so it is rebuilt here
		// instead of being used.
		if (_portraits.TryGetValue(widgetType, out portrait) == false || portrait == null)
		{
			portrait = null;
			GameObject prefab = ResourceManager.LoadGUIPrefab(widgetType);
			if (prefab != null)
			{
				GameObject go = Object.Instantiate(prefab) as GameObject;
				go.name = prefab.name;
				// The portrait goes under _uiIconParent, or under the icon itself when none is
				// set, and copies the prefab's local position, rotation and scale.
				UtilFunc.SetTransform(go, _uiIconParent != null ? _uiIconParent : transform, prefab.transform);
				portrait = go.GetComponent<PortraitIconBase>();
			}
			_portraits[widgetType] = portrait;
		}

		// Only the chosen portrait stays active. When the prefab was missing, portrait is null, so
		// every cached portrait is hidden.
		foreach (PortraitIconBase other in _portraits.Values)
		{
			if (other != null)
			{
				other.gameObject.SetActive(other == portrait);
			}
		}
		_uiRewardIcon = portrait;
		return portrait;
	}

	private void OnClickIcon(GameObject go)
	{
		if (OnSelectedEvent != null)
		{
			OnSelectedEvent(_rewardType, _dataID, _instanceID);
		}
	}

	/// <summary>
	/// Keeps what the icon shows and updates sprite, name and count label. A count below 1 or
	/// showCount false hides the count.
	/// </summary>
	private void SetDisplay(RewardType type, int dataID, long instanceID, int count, string spriteName, string rewardName, bool showCount)
	{
		_rewardType = type;
		_dataID = dataID;
		_instanceID = instanceID;
		_count = count;
		_curRewardName = rewardName ?? string.Empty;

		// Reactivates a hidden icon. If the icon was inactive, this also runs OnEnable and
		// subscribes the click handler again.
		gameObject.SetActive(true);
		if (_uiNameLabel != null)
		{
			_uiNameLabel.text = _curRewardName;
		}
		if (_uiCountLabel != null)
		{
			// Example: count 0 with showCount true hides the label and clears its text; count 3
			// shows "x3".
			bool visible = showCount && count > 0;
			_uiCountLabel.gameObject.SetActive(visible);
			_uiCountLabel.text = visible ? string.Format("x{0}", count) : string.Empty;
		}
	}

	/// <summary>
	/// Hides the portrait.
	/// </summary>
	public void ClearIllust()
	{
		foreach (PortraitIconBase portrait in _portraits.Values)
		{
			if (portrait != null)
			{
				portrait.gameObject.SetActive(false);
			}
		}
		_uiRewardIcon = null;
	}

	/// <summary>
	/// An empty slot: nothing to show and nothing to select.
	/// </summary>
	public void ShowIconEmpty()
	{
		_rewardType = RewardType.None;
		_dataID = Global.INVALID_VALUE;
		_instanceID = Global.INVALID_VALUE_LONG;
		_count = 0;
		_curRewardName = string.Empty;
		ClearIllust();
		if (_uiCountLabel != null)
		{
			_uiCountLabel.text = string.Empty;
		}
		if (_uiNameLabel != null)
		{
			_uiNameLabel.text = string.Empty;
		}
	}

	public string ShowIconAsCost(RewardType type, int value, bool showCount = true, bool showName = true, bool showBackground = true, bool isBig = false, bool isNew = false, bool isEvent = false)
	{
		// Costs use the item portrait. The shown name is the enum name of the reward type.
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsItem);
		if (portrait != null)
		{
			portrait.UpdateDisplay(type, value, showCount);
		}
		SetDisplay(type, Global.INVALID_VALUE, Global.INVALID_VALUE_LONG, value, SpriteManager.GetRewardType(type), type.ToString(), showCount);
		if (_uiBackground != null)
		{
			_uiBackground.gameObject.SetActive(showBackground);
		}
		return _curRewardName;
	}

	public string ShowIconAsCoinEvent(EventCoinEventInfo info, int count, bool showCount = true, bool showName = true, bool showBackground = true, bool isBig = false)
	{
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsItem);
		if (portrait != null && info != null)
		{
			portrait.UpdateDisplay(info, count, showCount);
		}
		string name = string.Empty;
		// The title is chosen by the language's enum value as an index. Example: language 2 with
		// only two titles falls back to index 0. An empty list leaves the name empty.
		if (info != null && info.eventTitle.Count > 0)
		{
			int language = (int)GameConfig.instance.language;
			name = info.eventTitle[language < info.eventTitle.Count ? language : 0];
		}
		SetDisplay(RewardType.Coin, Global.INVALID_VALUE, Global.INVALID_VALUE_LONG, count, info != null ? info.coinSpriteName : string.Empty, name, showCount);
		return _curRewardName;
	}

	public string ShowIconAsItem(Item item, int count = 0, bool showCount = false, bool showName = true, bool isBig = false, bool isNew = false, bool isEvent = false)
	{
		if (item == null)
		{
			ShowIconEmpty();
			return string.Empty;
		}
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsItem);
		if (portrait != null)
		{
			portrait.UpdateDisplay(item, count, showCount);
		}
		SetDisplay(RewardType.Item, item.itemid, Global.INVALID_VALUE_LONG, count, item.itemImage, item.name, showCount);
		return _curRewardName;
	}

	public string ShowIconAsEquipment(int equipID, bool showName = true, long instanceID = -1L, bool isEnableSelect = false, bool isShowGrade = false)
	{
		EquipTable table = EquipTableManager.GetData(equipID);
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsEquip);
		if (portrait != null && table != null)
		{
			portrait.UpdateDisplay(table);
		}
		// Equipment passes count 0 and showCount false, so the count label is always hidden for
		// it.
		SetDisplay(RewardType.Equipment, equipID, instanceID, 0, table != null ? table.itemImage : string.Empty, table != null ? table.equipName : string.Empty, false);
		return _curRewardName;
	}

	public string ShowIconAsCreatue(int creatureID, bool showName = true, long instanceID = -1L, bool isEnableSelect = false)
	{
		CreatureData data = CreatureDataManager.GetData(creatureID);
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsPlayer);
		if (portrait != null && data != null)
		{
			portrait.UpdateDisplay(data);
		}
		SetDisplay(RewardType.Creature, creatureID, instanceID, 0, data != null ? SpriteManager.CreatureSpriteName(null, data, 5) : string.Empty, data != null ? data.name : string.Empty, false);
		return _curRewardName;
	}

	public string ShowIconAsMonster(int creatureID, bool showName = true, long instanceID = -1L, int level = -1, bool isEnableSelect = false)
	{
		CreatureData data = CreatureDataManager.GetData(creatureID);
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsMonster);
		if (portrait != null && data != null)
		{
			// The default level of -1 is passed to the portrait as level 1.
			portrait.UpdateDisplay(data, level > 0 ? level : 1);
		}
		SetDisplay(RewardType.Monster, creatureID, instanceID, 0, data != null ? SpriteManager.CreatureSpriteName(null, data, 5) : string.Empty, data != null ? data.name : string.Empty, false);
		// SetDisplay hid the count label because showCount is false. A positive level shows the
		// label again with the level, e.g. level 5 gives "Lv.5".
		if (_uiCountLabel != null && level > 0)
		{
			_uiCountLabel.gameObject.SetActive(true);
			_uiCountLabel.text = string.Format("Lv.{0}", level);
		}
		return _curRewardName;
	}

	public string ShowIconAsGacha(RewardType type, int shopID, int count = 1, bool showCount = false, bool showName = false, bool isBig = false)
	{
		ShopData shopData = ShopDataManager.GetData(shopID);
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsGacha);
		if (portrait != null && shopData != null)
		{
			portrait.UpdateDisplay(shopData, showCount);
		}
		SetDisplay(type, shopID, Global.INVALID_VALUE_LONG, count, shopData != null ? SpriteManager.GetSpriteAsShopData(shopData) : SpriteManager.GetRewardType(type), shopData != null ? shopData.name : string.Empty, showCount);
		return _curRewardName;
	}

	public string ShowIconAsGene(GeneData geneData, int count = 0, bool showCount = false)
	{
		if (geneData == null)
		{
			ShowIconEmpty();
			return string.Empty;
		}
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsItem);
		if (portrait != null)
		{
			portrait.UpdateDisplay(geneData, showCount, false);
		}
		// For genes, the instance id slot holds geneData.index, and the shown name is empty.
		SetDisplay(RewardType.Gene, geneData.geneID, geneData.index, count, string.Format("gene_{0}", geneData.geneID), string.Empty, showCount);
		return _curRewardName;
	}

	public string ShowIconAsCostume(CostumeData costumeData)
	{
		if (costumeData == null)
		{
			ShowIconEmpty();
			return string.Empty;
		}
		PortraitIconBase portrait = UsePortrait(WidgetType.PortraitIconAsCostume);
		if (portrait != null)
		{
			portrait.UpdateDisplay(costumeData);
		}
		SetDisplay(RewardType.Costume, costumeData.costumeNumber, Global.INVALID_VALUE_LONG, 0, costumeData.costumeIcon, costumeData.costumeName, false);
		return _curRewardName;
	}

	/// <summary>
	/// Shows the skill of a hero that a level-up opened.
	/// </summary>
	public void UpdateDisplayAtCreatureSkill(SkillData skillData, int index, long instanceID = -1L, bool isEnableSelect = false)
	{
		if (skillData == null)
		{
			ShowIconEmpty();
			return;
		}
		// A skill has no reward type. Its dataID holds the index, so a click reports (None, index,
		// instanceID).
		SetDisplay(RewardType.None, index, instanceID, 0, string.Format("skill_{0}", index), skillData.skillName, false);
	}

	/// <summary>
	/// Shows a lord skill and returns its name.
	/// </summary>
	public string UpdateDisplayAtLordSkill(int lordSkillID, bool isEnableSelect = false)
	{
		SetDisplay(RewardType.None, lordSkillID, Global.INVALID_VALUE_LONG, 0, string.Format("lordskill_{0}", lordSkillID), string.Empty, false);
		return _curRewardName;
	}

	/// <summary>
	/// Shows the first-clear reward of a dungeon from its table row and returns the reward name.
	/// </summary>
	public string UpdateDisplayAtReward(FirstRewardData data, bool isShowCount = false)
	{
		if (data == null)
		{
			ShowIconEmpty();
			return string.Empty;
		}

		// The table's resource type is read as a RewardType. Kinds not handled in ShowByType are
		// shown as a cost.
		RewardType type = (RewardType)data.resourceType;
		ShowByType(type, data.id, data.resourceCount, isShowCount);
		return _curRewardName;
	}

	/// <summary>
	/// Shows the first-clear reward the server granted and returns the reward name.
	/// </summary>
	public string UpdateDisplayAtReward(FirstClearReward reward)
	{
		if (reward == null)
		{
			ShowIconEmpty();
			return string.Empty;
		}

		// The first valid id wins, in the order item, gacha, monster. When none is valid, the slot
		// is shown empty. For item and monster rewards, the server's id is stored as the instance
		// id and dataID stays invalid, with no portrait update.
		if (Global.IsValidValue(reward.firstRewardItemID))
		{
			SetDisplay(RewardType.Item, Global.INVALID_VALUE, reward.firstRewardItemID, reward.firstRewardItemCount, SpriteManager.GetRewardType(RewardType.Item), string.Empty, true);
		}
		else if (Global.IsValidValue(reward.firstRewardGachaID))
		{
			// The gacha count is always shown here, because showCount is passed as true.
			ShowIconAsGacha(RewardType.Gacha, reward.firstRewardGachaID, reward.firstRewardGachaCount, true);
		}
		else if (Global.IsValidValue(reward.firstRewardMonsterID))
		{
			SetDisplay(RewardType.Monster, Global.INVALID_VALUE, reward.firstRewardMonsterID, 0, SpriteManager.GetRewardType(RewardType.Monster), string.Empty, false);
		}
		else
		{
			ShowIconEmpty();
		}
		return _curRewardName;
	}

	private void ShowByType(RewardType type, int id, int count, bool isShowCount)
	{
		switch (type)
		{
		case RewardType.Item:
			ShowIconAsItem(ItemManager.GetItem(id), count, isShowCount);
			break;
		case RewardType.Equipment:
			ShowIconAsEquipment(id);
			break;
		case RewardType.Creature:
			ShowIconAsCreatue(id);
			break;
		case RewardType.Monster:
			ShowIconAsMonster(id);
			break;
		case RewardType.Gacha:
			ShowIconAsGacha(type, id, count, isShowCount);
			break;
		// Any other kind, such as a currency, is shown as a cost, with count as the amount.
		default:
			ShowIconAsCost(type, count, isShowCount);
			break;
		}
	}

	/// <summary>
	/// Plays a highlight effect over the icon.
	/// </summary>
	public void ShowIconWithEffect(EffectId effectId, bool isLoop = false, bool isPlaySound = false)
	{
		// Records the effect and turns on the effect parent. The reward sound plays only when
		// isPlaySound is set.
		_currentEffect = effectId;
		_isShowEffect = true;
		if (_uiEffectParent != null)
		{
			_uiEffectParent.SetActive(true);
		}
		if (isPlaySound)
		{
			SoundManager.PlaySFX(UISoundType.Reward, gameObject);
		}
	}

	#endregion // Function
}
