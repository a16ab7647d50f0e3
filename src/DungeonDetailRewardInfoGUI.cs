/*
 * Fills the reward panel for the dungeon and region that DungeonManager currently holds, choosing
 * a layout through uiRewardUIType. Daily dungeons get a row of pooled icons, infinity dungeons a
 * tip text, and all others gold and exp labels plus an optional title reward icon. UpdateDisplay
 * takes no arguments and reads DungeonManager itself, so the current dungeon must be set before it
 * is called. Icons are cloned from the WidgetGUIPrefabs prefab when first needed, reused by later
 * calls, hidden when surplus, and destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonDetailRewardInfoGUI : MonoBehaviour 
{	
	#region [inspector]	
	[SerializeField] SpriteOnOff uiRewardUIType;	// off:파밍형 / on:일반 / none:미사용
	
	// 일반 보상
	[SerializeField] UILabel uiNormalRewardGold;
	[SerializeField] UILabel uiNormalRewardEXP;
	[SerializeField] UILabel uiNormalRewardLordEXP;
	[SerializeField] GameObject uiNormalRewardIconParent;
	
	// 파밍형 보상
	[SerializeField] UIScrollView uiDailyDungeonRewardScollView;
	
	// 저항맵 보상
	[SerializeField] UILabel uiDesc;
	
	[SerializeField] UILabel uiNormalClearRewardTitle; // "클리어 보상" for normal dungeon
	[SerializeField] UILabel uiNormalPossibleRewardTitle; // "추가 획득 가능 보상" for normal dungeon
	[SerializeField] UILabel uiDailyClearRewardTitle; // "클리어 보상" for daily dungeon
	[SerializeField] UILabel uiTipTitle; // "보상/INFO" title
	#endregion
	
	#region [member variable]	
	/// <summary>
	/// The single title-reward icon for normal dungeons. Created on first use and kept afterwards.
	/// </summary>
	private RewardIcon rewardIcon;
	/// <summary>
	/// A pool that only grows. Index i holds the i-th icon shown in the current daily layout.
	/// </summary>
	private List<RewardIcon> dailyRewardIcons = new List<RewardIcon>(); // 파밍형 보상 아이콘 RewardIcon 담는 리스트
	/// <summary>
	/// Only x is used: icon i sits at x = 100 * i, so the third icon lands at 200.
	/// </summary>
	private Vector2 gapPosition = new Vector2(100f, 0f); // 파밍형 보상 아이콘 간격 위치
	#endregion
	

	#region MonoBehaviour Functions
	void Awake()
	{
		uiNormalClearRewardTitle.text = StringTableManager.GetString(UIText.DungeonNormalBasicRewardTitle); // 일반 클리어 보상
		uiNormalPossibleRewardTitle.text = StringTableManager.GetString(UIText.DungeonNormalPossibleRewardTitle); // 일반 추가 획득 가능 보상
		uiDailyClearRewardTitle.text = StringTableManager.GetString(UIText.DungeonNormalPossibleRewardTitle); // 파밍 클리어 보상
	}
	
    void OnEnable()
    {
		// Scrolls back to the start each time the panel is shown.
		uiDailyDungeonRewardScollView.ResetPosition();
    }
	
	void OnDisable()
    {
	
    }

	void Start () 
	{
	
	}
	
	void OnDestroy()
    {
		if(rewardIcon != null)
		{
			UtilFunc.Destroy( rewardIcon.gameObject );
		}
		
		for(int i=0; i<dailyRewardIcons.Count; ++i)
		{
			if(dailyRewardIcons[i] != null)
			{
				UtilFunc.Destroy( dailyRewardIcons[i].gameObject );
			}
		}
	}
	
	#endregion
	
	
	#region member Functions
	public void UpdateDisplay()
	{	
		RegionData regionData = DungeonManager.instance.curRegion;
		DungeonData dungeonData = DungeonManager.instance.curDungeon;
		DungeonReward reward = DungeonRewardManager.GetData(dungeonData.dgId);
		
		uiTipTitle.text = StringTableManager.GetString(UIText.DungeonNoramlTipTitle);
		
		// DailyDungeon maps to Off, InfinityDungeon to None, and every other region type to On.
		RegionType regionType = (RegionType)regionData.regionType;
		if( regionType == RegionType.DailyDungeon )		
		{
			uiRewardUIType.state = ButtonState.Off;
            ShowDailyDungeonRewardIcon(reward);
		}
		else if( regionType == RegionType.InfinityDungeon )
		{
			uiRewardUIType.state = ButtonState.None;
			
			InfinityDungeonData infinityDungeonData = DungeonInfinityManager.instance.GetInfinityDungeonData( dungeonData.dgId );
			// A missing infinity entry leaves the tip empty instead of throwing.
			uiDesc.text = (infinityDungeonData==null) ? string.Empty : infinityDungeonData.dungeonTip;
		}
		else
		{
			// The labels are zeroed, but the method returns before setting uiRewardUIType or the
			// title icon, so those keep what the previous call left.
			if( reward == null )
			{
				uiNormalRewardGold.text = string.Format(StringTableManager.GetString(UIText.StatInteger), 0);
			    uiNormalRewardEXP.text = string.Format(StringTableManager.GetString(UIText.StatInteger), 0);
			    uiNormalRewardLordEXP.text = string.Format(StringTableManager.GetString(UIText.StatInteger), 0);
				return;
			}
			
			uiRewardUIType.state = ButtonState.On;
			uiNormalRewardGold.text = string.Format(StringTableManager.GetString(UIText.StatInteger), reward.mainRewardGold);
			uiNormalRewardEXP.text = string.Format(StringTableManager.GetString(UIText.StatInteger), reward.mainRewardCreaturerexp);
			uiNormalRewardLordEXP.text = string.Format(StringTableManager.GetString(UIText.StatInteger), reward.mainRewardPlayerexp);

			// 일반 던전의 획득 가능 보상
			ShowNormalDungeonPossibleRewardIcon(dungeonData.dgId);
		}
		
	}

    private void ShowNormalDungeonPossibleRewardIcon( int dungeonID )
	{
        // No title reward entry hides the whole icon area. The icon is created only when an entry
        // exists and is then reused.
        DungeonTitleReward dungeonTitleReward = DungeonTitleRewardManager.GetData(dungeonID);
        if (dungeonTitleReward == null)
        {
            uiNormalRewardIconParent.gameObject.SetActive(false);
            return ;
        }

        uiNormalRewardIconParent.gameObject.SetActive(true);

        // 선점형 몬스터 보상
        RewardIcon icon = rewardIcon;

        if (icon == null)
        {
            WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

            RewardIcon rewardIconPrefab = widgetGUIPrefabs.rewardIconPrefab;

            icon = Instantiate(rewardIconPrefab) as RewardIcon;
            rewardIcon = icon;

            UtilFunc.SetTransform(icon.gameObject, uiNormalRewardIconParent.transform, rewardIconPrefab.transform);
            icon.gameObject.SetActive(true);
        }

        // Each handled category value picks a different portrait type. The cast that follows
        // assumes the matching Show call set uiRewardIcon to that type.
        if(dungeonTitleReward.category == 18)
        {
            icon.ShowIconAsCreatue(dungeonTitleReward.mainTitleIcon);
            PortraitIconAsPlayer portrait = icon.uiRewardIcon as PortraitIconAsPlayer;
            portrait.HideStatOnOff(true);
            portrait.GeneMode(false);
            portrait.HideGeneCount(false);
        }
		else if(dungeonTitleReward.category == 15)
        {
			CreatureData creatureData = CreatureDataManager.GetData(dungeonTitleReward.mainTitleIcon);
			// When the creature or item behind mainTitleIcon is missing, the area is hidden and
			// the already created icon is kept.
			if(creatureData==null)
			{
				uiNormalRewardIconParent.gameObject.SetActive(false);
				return;
			}
			
            icon.ShowIconAsMonster(dungeonTitleReward.mainTitleIcon);
            PortraitIconAsMonster portrait = icon.uiRewardIcon as PortraitIconAsMonster;
            portrait.HideLevelOnOff(false);
        }
        else if(dungeonTitleReward.category == 17)
        {
			Item item = ItemManager.GetItem(dungeonTitleReward.mainTitleIcon);
			if(item==null)
			{
				uiNormalRewardIconParent.gameObject.SetActive(false);
				return;
			}
			
			icon.ShowIconAsItem(item);
        }
        else
        {
            // Any category value without a branch hides the area.
            uiNormalRewardIconParent.gameObject.SetActive(false);
        }

	}

    /// <summary>
    /// A null reward switches the panel to None. Otherwise each valid field appends icons in a
    /// fixed order: mana stone, equipment list, exp creature, monster list, gene, item, item table,
    /// stamina, gold. iconCount is a 1-based running count, and index iconCount - 1 is filled. For
    /// example, a mana stone plus two equipment ids give counts 1, 2 and 3, filling indices 0, 1
    /// and 2.
    /// </summary>
    private void ShowDailyDungeonRewardIcon(DungeonReward reward)
    {
        if (reward == null)
        {
            uiRewardUIType.state = ButtonState.None;
            return;
        }

        int iconCount = 0;

        // 마나석
        if (Global.IsValidValue(reward.rewardManastoneChance))
        {
            iconCount++;
			// CreateDailyReardIcon makes sure the pool holds at least iconCount entries before
			// that index is used.
			CreateDailyReardIcon(iconCount);
            dailyRewardIcons[iconCount - 1].ShowIconAsCost(RewardType.ManaStone, 0, false, true, true);

        }

        // 장비
        if (Global.IsValidValue(reward.rewardEquipTable))
        {
            List<int> equipIDList = EquipRewardManager.GetEquipPossible(reward.rewardEquipTable);
            for (int i = 0; i < equipIDList.Count; i++)
            {
                iconCount++;

				CreateDailyReardIcon(iconCount);
                dailyRewardIcons[iconCount - 1].ShowIconAsEquipment(equipIDList[i]);
            }
            equipIDList.Clear();
        }

        // 정수
        if (Global.IsValidValue(reward.rewardExpcreatureId))
        {
            iconCount++;

			CreateDailyReardIcon(iconCount);
            dailyRewardIcons[iconCount - 1].ShowIconAsMonster(reward.rewardExpcreatureId);
            PortraitIconAsMonster monsterIcon = dailyRewardIcons[iconCount - 1].uiRewardIcon as PortraitIconAsMonster;
            monsterIcon.HideLevelOnOff(false);
        }

        // 몬스터
        if (Global.IsValidValue(reward.rewardRebirthgolemTable))
        {
            List<int> monsterIDList = RandomRewardTableManager.GetMonsterPossible(reward.rewardRebirthgolemTable);
            for (int i = 0; i < monsterIDList.Count; i++)
            {
                iconCount++;

				CreateDailyReardIcon(iconCount);
                dailyRewardIcons[iconCount - 1].ShowIconAsMonster(monsterIDList[i]);
                PortraitIconAsMonster monsterIcon = dailyRewardIcons[iconCount - 1].uiRewardIcon as PortraitIconAsMonster;
                monsterIcon.HideLevelOnOff(false);
            }
            monsterIDList.Clear();
        }

        // 핵
        if (Global.IsValidValue(reward.rewardGeneId))
        {
            GeneData geneData = GeneDataManager.instance.GetGeneData(reward.rewardGeneId);
            iconCount++;

			CreateDailyReardIcon(iconCount);
			dailyRewardIcons[iconCount - 1].ShowIconAsGene(geneData);
        }

        // 아이템
        if (Global.IsValidValue(reward.rewardItemId))
        {
            Item item = ItemManager.GetItem(reward.rewardItemId);
            iconCount++;

			CreateDailyReardIcon(iconCount);
            dailyRewardIcons[iconCount - 1].ShowIconAsItem(item);
        }

        // 아이템 테이블
        if (Global.IsValidValue(reward.rewardItemTable))
        {
            List<int> itemIDList = RandomRewardTableManager.GetPossibleItem(reward.rewardItemTable);
            for (int i = 0; i < itemIDList.Count; i++)
            {
                Item item = ItemManager.GetItem(itemIDList[i]);
                // Ids that ItemManager cannot resolve are skipped without using up a slot.
                if (item == null) continue;

                iconCount++;

				CreateDailyReardIcon(iconCount);
				dailyRewardIcons[iconCount - 1].ShowIconAsItem(item);
            }
            itemIDList.Clear();
        }


        // 요구치 확률형 보상(현재 스테미나, 골드만 있음.)
        if (Global.IsValidValue(reward.rewardEnergy))
        {
            iconCount++;

			CreateDailyReardIcon(iconCount);
            dailyRewardIcons[iconCount - 1].ShowIconAsCost(RewardType.Stamina, 0, false, true, true);
        }

        if (Global.IsValidValue(reward.rewardGoldChance))
        {
            iconCount++;

			CreateDailyReardIcon(iconCount);
            dailyRewardIcons[iconCount - 1].ShowIconAsCost(RewardType.Gold, 0, false, true, true);
        }


        // Icons are laid out left to right using gapPosition, then shown.
        Vector3 position = Vector3.zero;
        for (int i = 0; i < iconCount; i++)
        {
            position.x = gapPosition.x * i;
            dailyRewardIcons[i].transform.localPosition = position;

            dailyRewardIcons[i].gameObject.SetActive(true);
        }

        // 더이상 필요없는 RewardIcon 은 비활성화 시켜둠.
        for (int i = iconCount; i < dailyRewardIcons.Count; i++)
        {
            // Leftovers from an earlier, longer reward list are hidden rather than destroyed, so a
            // later call can reuse them.
            dailyRewardIcons[i].gameObject.SetActive(false);
        }
    }

	private void CreateDailyReardIcon(int currentCount)
	{
		// Returns early when the pool already has currentCount icons. Otherwise it adds exactly
		// one, so callers must raise the count by one each time, as ShowDailyDungeonRewardIcon
		// does.
		if(dailyRewardIcons.Count>=currentCount) return;
		
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        RewardIcon rewardIcon = widgetGUIPrefabs.rewardIconPrefab;

        RewardIcon dailyRewardIcon = Instantiate(rewardIcon) as RewardIcon;

        UtilFunc.SetTransform(dailyRewardIcon.gameObject, uiDailyDungeonRewardScollView.transform, rewardIcon.transform);
		// Pool icons are parented to the scroll view and drawn at 0.8 scale.
		dailyRewardIcon.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        dailyRewardIcon.gameObject.SetActive(true);

		dailyRewardIcons.Add(dailyRewardIcon);
	}
	#endregion
	
}
