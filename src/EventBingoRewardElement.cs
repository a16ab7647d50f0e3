// file:EventBingoRewardElement.cs
using UnityEngine;

/// <summary>
/// Row of the bingo reward list. UpdateDisplay fills the title, the description and one reward
/// icon, and a click on the row or on its icon opens the detail window that fits the reward type.
/// </summary>
public class EventBingoRewardElement : cUIScrollListBase 
{
    [SerializeField] private UILabel uiItemTitle        = null;
    [SerializeField] private UILabel uiItemDesc         = null;
    [SerializeField] private GameObject uiIconParents   = null;
    [SerializeField] private SpriteOnOff uiSetOnOff     = null;

    /// <summary>
    /// Created on the first UpdateDisplay and reused for every later update of the same row.
    /// </summary>
    RewardIcon rewardIcon           = null;
    private ServerResourceType itemType;
    /// <summary>
    /// Id handed to the detail windows; it starts at -1 and is checked with Global.IsInvalidValue
    /// before any window opens. itemCount is set only for monster and gene rewards.
    /// </summary>
    private int itemValue           = -1;
    private int itemCount           = -1;

    private void Awake()
    {
    }

    /// <summary>
    /// Row clicks go to the same handler as icon clicks.
    /// </summary>
    void OnEnable()
    {
        UIEventListener.Get(gameObject).onClick += OnSelectedIcon;
    }

    private void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnSelectedIcon;
    }

    private void Start()
    {	
    }

    /// <summary>
    /// Only the icon handler is removed here; the row handler is removed in OnDisable.
    /// </summary>
    private void OnDestroy()
    {
		if (rewardIcon != null && rewardIcon.uiRewardIcon != null)
            UIEventListener.Get(rewardIcon.uiRewardIcon.gameObject).onClick -= OnSelectedIcon;
    }

    /// <summary>
    /// value1 is the amount for currencies and the data id for every other type; value2 is the
    /// count handed to the icon for monsters, genes and items. When Global.IsInvalidValue(line)
    /// holds, the title shows the level; otherwise it shows the line number.
    /// </summary>
    public void UpdateDisplay(int level, ServerResourceType type, int value1, int value2, int line = -1)
    {
        if (rewardIcon == null)
        {
            WidgetGUIPrefabs prefabGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            rewardIcon = Instantiate(prefabGUI.rewardIconPrefab) as RewardIcon;
            UtilFunc.SetTransform(rewardIcon.gameObject, uiIconParents.transform, prefabGUI.rewardIconPrefab.transform);
            rewardIcon.gameObject.transform.localPosition = Vector3.zero;
            rewardIcon.gameObject.SetActive(true);
        }
        SetOnOff(true);
        itemType = type;

        if(Global.IsInvalidValue(line))
            uiItemTitle.text = string.Format(StringTableManager.GetString(UIText.BingoRewardListCheckItem), level);
        else
            uiItemTitle.text = string.Format(StringTableManager.GetString(UIText.BingoRewardListLineItem), line);

        // A type not listed here leaves the icon, the description and the stored id from the
        // previous call.
        switch (type)
        {
            case ServerResourceType.Cash:
            case ServerResourceType.Gold:
            case ServerResourceType.FriendShipPoint:
            case ServerResourceType.Manastone:
			case ServerResourceType.Coin:
			case ServerResourceType.Stamina:
                RewardType rewardType = EnumFunctions.instance.GetRewardType(type);
                rewardIcon.ShowIconAsCost(rewardType, DataFunc.ConvertDecToHex(value1), true, true, true, false, false, false);
                // Currencies store 0 as the id rather than their amount.
                itemValue = 0;

                switch (type)
                {
                    case ServerResourceType.FriendShipPoint:
                        uiItemDesc.text = StringTableManager.GetString(UIText.CommonMailFriendshipBox);                        
                        break;
                    case ServerResourceType.Cash:
                        uiItemDesc.text = StringTableManager.GetString(UIText.CommonCash);
                        break;
                    case ServerResourceType.Manastone:
                        uiItemDesc.text = StringTableManager.GetString(UIText.CommonManaStone);
                        break;
                    case ServerResourceType.Gold:
                        uiItemDesc.text = StringTableManager.GetString(UIText.CommonGold);
                        break;
					case ServerResourceType.Stamina:
						uiItemDesc.text = StringTableManager.GetString(UIText.CommonEnergy);
                        break;
					case ServerResourceType.Coin:
						uiItemDesc.text = StringTableManager.GetString(UIText.CommonCoin);
						break;
                }
                break;
            case ServerResourceType.Monster:
                CreatureData data = CreatureDataManager.GetData(value1);
                itemValue = value1;
                itemCount = value2;
                rewardIcon.ShowIconAsMonster(data.creatureId, true, -1, value2, true);
                uiItemDesc.text = data.name;
                break;
            case ServerResourceType.Equipment:
                EquipTable equipTable = EquipTableManager.GetData(value1);
                itemValue = value1;
                rewardIcon.ShowIconAsEquipment(equipTable.equipId, true);
                uiItemDesc.text = equipTable.equipName;
                break;
            case ServerResourceType.Costume:
                // Stored already converted with ConvertDecToHex, the form the costume branch of
                // OnSelectedIcon passes straight to GetDataWithValue.
                CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, DataFunc.ConvertDecToHex(value1));
                itemValue = DataFunc.ConvertDecToHex(value1);
                rewardIcon.ShowIconAsCostume(costumeData);
                uiItemDesc.text = costumeData.costumeName;
                break;
            case ServerResourceType.Item:
                Item item = ItemManager.GetItem(value1);
                itemValue = value1;
                rewardIcon.ShowIconAsItem(item, value2, true, true, false, false, false);
                uiItemDesc.text = item.name;
                break;
            case ServerResourceType.Gene:
                GeneData geneData = GeneDataManager.instance.GetGeneData(value1);
                // The gene data's geneID is looked up as a creature, so the description can name
                // that creature.
                CreatureData geneCreatureData = CreatureDataManager.GetData(geneData.geneID);
                itemValue = value1;
                itemCount = value2;
                rewardIcon.ShowIconAsGene(geneData, value2, true);
                uiItemDesc.text = string.Format(StringTableManager.GetString(UIText.GetCreatureGene), geneCreatureData.name);
                break;
            case ServerResourceType.Gacha:
            case ServerResourceType.GachaSet:
            case ServerResourceType.GuildGacha:
                ShopData gachaShopData = ShopDataManager.GetData(value1);
                itemValue = value1;
                rewardIcon.ShowIconAsGacha(RewardType.Gacha, gachaShopData.shopId, 1, false, false, true);
                uiItemDesc.text = gachaShopData.name;
                break;
        }

        // Removed before adding, so a row updated more than once keeps a single handler on the icon.
        UIEventListener.Get(rewardIcon.uiRewardIcon.gameObject).onClick -= OnSelectedIcon;
        UIEventListener.Get(rewardIcon.uiRewardIcon.gameObject).onClick += OnSelectedIcon;
    }

    public void SetOnOff(bool on)
    {
        if(on)
            uiSetOnOff.state = ButtonState.On;
        else
            uiSetOnOff.state = ButtonState.Off;
    }

    /// <summary>
    /// Picks the window by the RewardType mapped from the stored server type.
    /// </summary>
    void OnSelectedIcon(GameObject go)
    {
        if (Global.IsInvalidValue(itemValue)) return;

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        RewardType rewardType = EnumFunctions.instance.GetRewardType(itemType);

        switch (rewardType)
        {
			case RewardType.Gold:
			case RewardType.RedRuby:
			case RewardType.ManaStone:
			case RewardType.FriendshipPoint:
			case RewardType.Stamina:
			case RewardType.Gacha:
			case RewardType.Coin:
			case RewardType.Gene:
			case RewardType.Item:
                // The popup is created through the event generator first, then fetched and filled,
                // so UpdateDisplay runs on the new window.
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardDetailPopup);
                RewardDetailPopup rewardDetailPopup = GUIManager.instance.GetWindow(WindowType.RewardDetailPopup) as RewardDetailPopup;
                rewardDetailPopup.UpdateDisplay(rewardType, itemValue);
                break;
            case RewardType.Monster:
                MonsterDetailPopup monsterDetailPopup = GUIManager.instance.OpenAndReturnWindow(WindowType.MonsterDetailPopup) as MonsterDetailPopup;
                monsterDetailPopup.UpdateDisplayAsCreatureDataID(InventorySelectModeType.Ingredient, itemValue, itemCount);
                break;
            case RewardType.Equipment:
                EquipmentInfoPopupGUI equipmentInfoPopupGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
                EquipTable equipTable = EquipTableManager.GetData(itemValue);

                // The window is opened before the lookup and is left unfilled when no equipment
                // entry exists.
                if(equipTable != null)
                    equipmentInfoPopupGUI.UpdateDisplay(equipTable, false);
                break;
            case RewardType.Costume:
                CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, itemValue);
                InventoryCreatureData inventoryData = InventoryCreatureManager.instance.GetItemAsSameCreature(costumeData.creatureId);

                // Leaves both bingo windows and moves to the costume screen, showing the costume
                // on the player's own creature when one exists.
                GUIManager.instance.CloseWindow(WindowType.EventBingoReward);
                GUIManager.instance.CloseWindow(WindowType.EventBingo);
                GUIManager.instance.OpenWindow(WindowType.CostumeGUI);

                CostumeGUI costumeGUI = GUIManager.instance.GetWindow(WindowType.CostumeGUI) as CostumeGUI;

                if(inventoryData == null)
                {
                    CreatureData creatureData = CreatureDataManager.GetData(costumeData.creatureId);

                    // For the lord creature, the shown costume is replaced with the lord's current
                    // costume data.
                    if (GameRule.instance.IsLordTableID(creatureData.creatureId))
                        costumeData = LordUserManager.instance.lordData.costumeData;

                    costumeGUI.SetCreatureCostume(creatureData, costumeData, true);
                }
                else
                {
                    costumeGUI.SetCreatureCostume(inventoryData, true);
                }                
                break;
        }
    }
}
