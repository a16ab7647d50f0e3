/*
 * Fills one reward row for a given stage of the dungeon whose id DungeonManager currently holds.
 * It fetches the DefenseReward and shows only one reward kind, checked in the order equipment,
 * gene, item, and falls back to gold. For that kind it sets the icon, its description label and
 * the stage title from rewardTitle.
 */
using UnityEngine;

public class DefenseRewardElement : MonoBehaviour
{
	[SerializeField]UILabel uiStage;
	[SerializeField]UILabel uiRewardDesc;
	[SerializeField]RewardIcon uiRewardIcon;
	
	#region MonoBehaviour
	void Awake()
	{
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
	}
	#endregion //MonoBehaviour
	
	#region Public
	public void UpdateDisplay(int stage)
	{
		int regionId = DungeonManager.instance.curDungeonId;
		
		DefenseReward defenseReward = DefenseRewardManager.instance.GetDefenseReward(regionId, stage, false);
		string rewardDesc = string.Empty;
		// Returns before touching any widget, so a reused row keeps the previous stage's text and
		// icon.
		if(defenseReward == null) {
			return;
		}
		
		// Equipment wins: a reward that also carries an item shows only the equipment, with a
		// detail popup limited to viewing.
		if(defenseReward.equipmentId.IsValidValue() == true)
		{
			rewardDesc = uiRewardIcon.ShowIconAsEquipment(defenseReward.equipmentId, true);
			uiRewardIcon.isEnableDetailPopup = true;
			uiRewardIcon.inventorySelectModeType = InventorySelectModeType.DetailInfoWithoutFunction;
		}
		else if(defenseReward.geneId.IsValidValue() == true && defenseReward.geneNum.IsValidValue() == true)
		{
			// geneId serves both for the gene lookup and as the creature id whose name goes into
			// the description.
			GeneData geneData = GeneDataManager.instance.GetGeneData(defenseReward.geneId);
			uiRewardIcon.ShowIconAsGene(geneData, defenseReward.geneNum, true);
			CreatureData cData = CreatureDataManager.GetData(defenseReward.geneId);

			rewardDesc = string.Format(StringTableManager.GetString(UIText.GetCreatureGene), cData.name);
		}
		else if(defenseReward.itemId.IsValidValue() == true && defenseReward.itemNum.IsValidValue() == true)
		{
			Item itemBase = ItemManager.GetItem(defenseReward.itemId);
			uiRewardIcon.ShowIconAsItem(itemBase, defenseReward.itemNum, true);
			rewardDesc = itemBase.name;
		}
		else
		{
			// Reached whenever no equipment, and no gene or item with both id and count valid, is
			// present.
			uiRewardIcon.ShowIconAsCost(RewardType.Gold, defenseReward.rewardGold, true);
			rewardDesc = StringTableManager.GetString(RewardType.Gold);
		}
		
		uiStage.text = defenseReward.rewardTitle;
		
		uiRewardDesc.text = rewardDesc;
	}
	#endregion //Public
	
	#region Private
	#endregion  //Private
	
	#region Event
	#endregion  //Event
}
