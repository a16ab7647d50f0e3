/*
 * Creates a looting icon at a transform and fills it with a portrait icon for the reward.
 * CreateLootingIcon instantiates the prefab, places it at the parent's world position with no
 * rotation, parents it and calls SetLooting. SetLooting picks the portrait prefab and data by
 * reward type, then parents the portrait under the looting icon with the frame and stats hidden.
 */
using UnityEngine;

public class LootingIconGUI : MonoBehaviour
{
	public static void CreateLootingIcon(Character target, UnityEngine.Transform parentTransform, RewardType rewardType, int count, int tableID = -1)
	{
		var widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		var lootingIcon = Instantiate(widgetPrefabs.lootingIcon) as LootingIconGUI;
		UnityEngine.Transform transform = lootingIcon.transform;
		transform.localRotation = Quaternion.identity;
		transform.rotation = Quaternion.identity;
		transform.localPosition = Vector3.zero;
		// The world position is set before parenting. Assigning Transform.parent keeps the world
		// position, so the icon stays on the parent.
		transform.position = new Vector3(parentTransform.position.x, parentTransform.position.y, parentTransform.position.z);
		transform.parent = parentTransform;
		lootingIcon.SetLooting(rewardType, count, tableID);
	}
	
	public void SetLooting(RewardType rewardType, int count, int tableID)
	{
		var widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		PortraitIconBase portraitIcon = null;
		switch (rewardType)
		{
			// Currencies do not use tableID; they show count on the item icon.
			case RewardType.Gold:
			case RewardType.RedRuby:
			case RewardType.ManaStone:
			case RewardType.Stamina:
				portraitIcon = Instantiate(widgetPrefabs.itemIconPrefab) as PortraitIconAsItem;
				portraitIcon.UpdateDisplay(rewardType, count, true);
				portraitIcon.BoxColliderOnOFF(false);
				break;
					
			case RewardType.Monster:
				var creatureInfo = CreatureDataManager.GetData(tableID);
				portraitIcon = Instantiate(widgetPrefabs.monsterIconPrefab) as PortraitIconAsMonster;
				// A monster reward always shows a count of 1, whatever count was passed.
				portraitIcon.UpdateDisplay(creatureInfo, 1);
				break;
					
			case RewardType.Equipment:
				// Initialize equipment to classify equpment's type
				var equipTable = EquipTableManager.GetData(tableID);
				portraitIcon = Instantiate(widgetPrefabs.equipIconPrefab) as PortraitIconAsEquip;
				portraitIcon.UpdateDisplay(equipTable);
				break;
			
			case RewardType.Gene: //寵物
				GeneData geneData = GeneDataManager.instance.GetGeneData(tableID);
				portraitIcon = Instantiate(widgetPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
				portraitIcon.UpdateDisplay(geneData, true, false);
				(portraitIcon as PortraitIconAsPlayer).HideGeneCount(false);
				(portraitIcon as PortraitIconAsPlayer).GeneMode(false);
				break;
			
			case RewardType.Item:
				Item itemData = ItemManager.GetDataWithValue(ItemValueType.ItemTable, tableID);
				
				portraitIcon = Instantiate(widgetPrefabs.itemIconPrefab) as PortraitIconAsItem;
				portraitIcon.UpdateDisplay(itemData, count, true);
				break;
			
			default:
				// Unlisted reward types return before the shared setup below, so no portrait is
				// created.
				return;
		}

		{
			// Every portrait type uses the item icon prefab's transform as its template, then its
			// local position is reset to zero.
			UtilFunc.SetTransform(portraitIcon.gameObject, gameObject.transform, widgetPrefabs.itemIconPrefab.transform);

			portraitIcon.gameObject.transform.localPosition = Vector3.zero;
			portraitIcon.gameObject.SetActive(true);
			// Hide frame, stat
			portraitIcon.ShowFrame(false);
			portraitIcon.HideStatOnOff(false);
		}
	}
}
