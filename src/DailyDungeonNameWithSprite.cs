/*
 * Shows a daily region's localized name and the reward of its last dungeon. The reward appears
 * either as a sprite in uiRegionSprite or as a monster portrait, which is built once from a shared
 * prefab and then reused. UpdateDisplay first resets both visuals, then reads the dungeon table
 * entry to choose the reward source; OnDestroy removes the portrait it created.
 */
using UnityEngine;

public class DailyDungeonNameWithSprite : MonoBehaviour
{
	[SerializeField]
	UILabel uiRegionName;
	[SerializeField]
	UISprite uiRegionSprite;

	/// <summary>
	/// Created on the first monster reward with a valid ID and parented under this object. It is
	/// hidden at the start of every UpdateDisplay and destroyed in OnDestroy.
	/// </summary>
	private PortraitIconAsMonster monsterRewardIcon;

	void Awake ()
	{
	}

	void OnEnable()
	{}

	void OnDisable()
	{}

	void Start ()
	{}

	void OnDestroy()
	{
		if(monsterRewardIcon != null)
		{
			UtilFunc.Destroy(monsterRewardIcon.gameObject);
		}
	}

	public void UpdateDisplay( DailyRegionType type )
	{
		uiRegionName.text = StringTableManager.GetStringDailyRegionName(type);

		// Clearing the atlas and hiding the portrait first means a region with no dungeons, or no
		// usable reward, shows nothing left over from the previous region.
		uiRegionSprite.atlas = null;
		if(monsterRewardIcon != null)
		{
			monsterRewardIcon.gameObject.SetActive(false);
		}

		System.Collections.Generic.List<DungeonData> dungeonList = DungeonManager.instance.GetDungeonsInRegion((int)type);
		if(dungeonList == null || dungeonList.Count == 0)
		{
			uiRegionName.text = string.Empty;
			return;
		}

		// 보상을 위한 bossData
		DungeonData bossData = dungeonList[dungeonList.Count-1];
		// The reward lookup uses the table row of the last dungeon in the region list; with a
		// single dungeon that is also the first.
		DungeonListTable bossTable = DungeonListTableManager.GetData( bossData.dgId );
		RewardType rewardType = DungeonListTableManager.instance.GetRewardType( bossTable );

		if(rewardType == RewardType.Monster)
		{
			int monsterid = DungeonListTableManager.instance.GetRewardMonsterID(bossTable);
			// With no valid monster ID, the reward falls back to a named sprite from the monster
			// icon atlas; an invalid sprite name leaves the sprite blank.
			if(Global.IsInvalidValue(monsterid))
			{
				string spriteName =  DungeonListTableManager.instance.GetRewardSpriteName(bossTable);
				if(Global.IsInvalidValue(spriteName))
					return;

				uiRegionSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.MonsterIcon, spriteName);
				uiRegionSprite.spriteName = spriteName;
				uiRegionSprite.gameObject.SetActive(true);
			}
			else
			{
				if (monsterRewardIcon == null)
				{
					WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
					PortraitIconAsMonster prefab = prefabs.monsterIconPrefab;

					monsterRewardIcon = Instantiate(prefab) as PortraitIconAsMonster;

					UtilFunc.SetTransform( monsterRewardIcon.gameObject, this.transform, prefab.transform );
					monsterRewardIcon.transform.localPosition = Vector3.zero;
				}

				MonsterData data = MonsterDataManager.GetData(monsterid);
				monsterRewardIcon.UpdateDisplay(data);
				monsterRewardIcon.UpdateDisplayAtBoss(false);
				monsterRewardIcon.HideLevelOnOff(false);
				monsterRewardIcon.gameObject.SetActive(true);
			}
		}
		else
		{
			string spriteName = DungeonListTableManager.instance.GetRewardSpriteName(bossTable);
			if(Global.IsInvalidValue(spriteName))
				return;

			uiRegionSprite.atlas = AtlasManager.GetAtlasSelf(AtlasType.DungeonReward);
			uiRegionSprite.spriteName = spriteName;
		}
	}
}
