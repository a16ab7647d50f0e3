/*
 * Exposes GUI prefabs as read-only properties, each keyed by a WidgetType value passed to
 * ResourceManager.LoadGUIPrefab and, in most cases, narrowed to one component with GetComponent.
 * No field holds a result, so every read calls LoadGUIPrefab again, and any reuse of what comes
 * back is up to ResourceManager. The class keeps no state of its own and calls none of the
 * inherited WindowGUI members, so its properties can be read in any order. Callers get the
 * component typed for the widget they build, or a bare GameObject for the few entries that have no
 * script to look up.
 */
using UnityEngine;

/// <summary>
/// Derives from WindowGUI, so instances are MonoBehaviour components attached to a GameObject, yet
/// no getter reads that object or any inherited member; every result comes from ResourceManager
/// alone.
/// </summary>
public class WidgetGUIPrefabs : WindowGUI
{
	public LoadingGUI loadingGUI
	{
		get
		{
			// LoadGUIPrefab's result is used as a GameObject. GetComponent then gives the
			// LoadingGUI on that object itself, or null if it has none, and a null GameObject
			// would make the call throw. Every component getter in this class follows this same
			// two-step lookup.
			return ResourceManager.LoadGUIPrefab(WidgetType.LoadingGUI).GetComponent<LoadingGUI>();
		}
	}

	public LootingIconGUI lootingIcon
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.LootingIconGUI).GetComponent<LootingIconGUI>();
		}
	}

	public ScenarioSkipButton scenarioSkipPrefab
	{
		get
		{
			// The scenario and tutorial skip buttons have separate keys and component types, so a
			// change to one prefab leaves the other getter's result untouched.
			return ResourceManager.LoadGUIPrefab(WidgetType.ScenarioSkipButton).GetComponent<ScenarioSkipButton>();
		}
	}

	public TutorialKeepProcessButton tutorialKeepProcessButton
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.TutorialKeepProcessButton ).GetComponent<TutorialKeepProcessButton>();
		}
	}

	public TutorialSkipButton tutorialSkipPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.TutorialSkipButton).GetComponent<TutorialSkipButton>();
		}
	}

	public ScenarioTitleGUI ScenarioTitleGUI
	{
		get
		{
			// The property carries its type's own name; C# still resolves ScenarioTitleGUI inside
			// GetComponent<> to the type, because a member named like its type may still be used
			// as that type.
			return ResourceManager.LoadGUIPrefab(WidgetType.ScenarioTitleGUI).GetComponent<ScenarioTitleGUI>();
		}
	}

	public TurnMessageGUI turnMessagePrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.TurnMessageGUI).GetComponent<TurnMessageGUI>();
		}
	}

	public CharacterHUDGUI hudGUIPrefab
	{
		get
		{
			// The key is HudGUI while the component read is CharacterHUDGUI; the pairing between a
			// WidgetType value and a component exists only in getters like this one, so renaming
			// either side means updating it here.
			return ResourceManager.LoadGUIPrefab(WidgetType.HudGUI).GetComponent<CharacterHUDGUI>();
		}
	}

	public GameObject criticalDamagedPrefab
	{
		get
		{
			// No component is looked up: reading gameObject on a GameObject returns that same
			// object, so the result equals what LoadGUIPrefab returned, except that a null result
			// throws here instead of passing through.
			return ResourceManager.LoadGUIPrefab( WidgetType.CriticalDamagedGUI ).gameObject;
		}
	}

	public GameObject ClearRegionLordCharacter
	{
		get
		{
			// Returned as loaded with no extra step, so a null from LoadGUIPrefab reaches the
			// caller unchanged.
			return ResourceManager.LoadGUIPrefab(WidgetType.ClearRegionLordCharacter);
		}
	}

	public EffectStringPopupGUI buffTilePopupGUIPrefab
	{
		get
		{
			// The property name and the key name differ; the lookup uses only the
			// EffectStringPopupGUI key and component.
			return ResourceManager.LoadGUIPrefab( WidgetType.EffectStringPopupGUI ).GetComponent<EffectStringPopupGUI>();
		}
	}

	public StatRiseDirect statRiseDirect
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.StatRiseDirect ).GetComponent<StatRiseDirect>();
		}
	}

	public TweenPosition levelUpDirect
	{
		get
		{
			// The component read is the position tween on the loaded object rather than a
			// dedicated script, so callers get only that tween for the level-up effect.
			return ResourceManager.LoadGUIPrefab( WidgetType.LevelUpDirect ).GetComponent<TweenPosition>();
		}
	}

	public ExpeditionStartGUI expeditionStartGUI
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.ExpeditionStart ).GetComponent<ExpeditionStartGUI>();
		}
	}

	public EffectStringBossDirectingGUI effectBossDirectingGUI
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.EffectStringBossDirectingGUI ).GetComponent<EffectStringBossDirectingGUI>();
		}
	}

	public PortraitIconAsPlayer playerIconPrefab
	{
		get
		{
			// If the loaded object lacks PortraitIconAsPlayer, GetComponent gives null and the
			// next line throws, so unlike the plain getters this one needs the component present.
			PortraitIconAsPlayer portraitIconAsPlayer = ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsPlayer).GetComponent<PortraitIconAsPlayer>();

			// Forces local scale to (1, 1, 1) on the object LoadGUIPrefab handed back before
			// returning it, so any scale it held is replaced on every read; for example, a scale
			// of (0.8, 0.8, 1) becomes (1, 1, 1).
			portraitIconAsPlayer.gameObject.transform.localScale = Vector3.one;

			return portraitIconAsPlayer;
		}
	}

	public PortraitIconAsPlayerInven playerInvenIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsPlayerInven).GetComponent<PortraitIconAsPlayerInven>();
		}
	}

	public PortraitIconAsMonster monsterIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsMonster).GetComponent<PortraitIconAsMonster>();
		}
	}

	public PortraitIconAsEquip equipIconPrefab
	{
		get
		{
			PortraitIconAsEquip portraitIconAsEquip = ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsEquip).GetComponent<PortraitIconAsEquip>();

			// Same reset as playerIconPrefab, written through the component's transform shortcut
			// instead of gameObject.transform; both reach the one Transform.
			portraitIconAsEquip.transform.localScale = Vector3.one;

			return portraitIconAsEquip;
		}
	}

	public PortraitIconAsItem itemIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsItem).GetComponent<PortraitIconAsItem>();
		}
	}

	public PortraitIconAsGacha gachaIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsGacha).GetComponent<PortraitIconAsGacha>();
		}
	}

	public PortraitIconAsConstume constumeIconPrefab
	{
		get
		{
			// The key is spelled PortraitIconAsCostume and the component PortraitIconAsConstume;
			// each must match its own declaration, so a rename of one does not carry over to the
			// other.
			return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsCostume).GetComponent<PortraitIconAsConstume>();
		}
	}

	public PortraitIconAsSoulGear soulGearIconPrefab
	{
		get
		{
			PortraitIconAsSoulGear portraitIconAsSoulGear = ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsSoulGear).GetComponent<PortraitIconAsSoulGear>();

			// Third of the getters that reset scale; the remaining PortraitIconAs getters here
			// return their object at whatever scale it already has.
			portraitIconAsSoulGear.transform.localScale = Vector3.one;

			return portraitIconAsSoulGear;
		}
	}

	public ModelCreatureAsPlayer modelCreaturePrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ModelCreatureAsPlayer).GetComponent<ModelCreatureAsPlayer>();
		}
	}

	public InventoryCreatureSmallItem creatureSmallItemPrefab
	{
		get
		{
			// Key CreatureSmallItem maps to the InventoryCreatureSmallItem component; only this
			// getter ties the two together.
			return ResourceManager.LoadGUIPrefab(WidgetType.CreatureSmallItem).GetComponent<InventoryCreatureSmallItem>();
		}
	}

	public RewardIcon rewardIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.RewardIcon).GetComponent<RewardIcon>();
		}
	}

	public BuffInfoElement buffInfoElementPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.BuffInfoElement).GetComponent<BuffInfoElement>();
		}
	}

	public CreatureSkillIcon creatureSkillIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.CreatureSkillIcon).GetComponent<CreatureSkillIcon>();
		}
	}

	public SkillInfoElement creatureSkillElementPrefab
	{
		get
		{
			// The property name says creature skill element, while the key and component are the
			// generic SkillInfoElement.
			return ResourceManager.LoadGUIPrefab(WidgetType.SkillInfoElement).GetComponent<SkillInfoElement>();
		}
	}

	public SkillTargetTileIcon skillTargetTileIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.SkillTargetTileIcon).GetComponent<SkillTargetTileIcon>();
		}
	}

	public BuffDebuffIcon buffDebuffGUIPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.BuffDebuffIcon).GetComponent<BuffDebuffIcon>();
		}
	}

	public LordSkillIcon lordSkillIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.LordSkillIcon).GetComponent<LordSkillIcon>();
		}
	}

	public LordMasteryIcon lordMasteryIconPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.LordMasteryIcon).GetComponent<LordMasteryIcon>();
		}
	}

	public EmoticonIcon emoticonGUIPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.EmoticonIcon).GetComponent<EmoticonIcon>();
		}
	}

	public SubSceneElement subSceneElementPrefab
	{
		get
		{
			// The dungeon element getters below each load their own key; the guild raid and
			// infinity variants are separate component types, not settings of DungeonElement.
			return ResourceManager.LoadGUIPrefab( WidgetType.SubSceneElement ).GetComponent<SubSceneElement>();
		}
	}

	public DungeonElement dungeonElementPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.DungeonElement ).GetComponent<DungeonElement>();
		}
	}

	// 길드 레이드 던전.
	public DungeonGuildRaidElement dungeonGuildRaidElementPrefab
	{
		get
		{
			// Key and component use the same words in a different order, GuildRaidDungeonElement
			// against DungeonGuildRaidElement.
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidDungeonElement).GetComponent<DungeonGuildRaidElement>();
		}
	}

	public DungeonInfinityElement dungeonInfinityElementPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.DungeonInfinityElement ).GetComponent<DungeonInfinityElement>();
		}
	}

	public FriendListItem friendListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.FriendListItem).GetComponent<FriendListItem>();
		}
	}

	public ShopListItem shopListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopListItem).GetComponent<ShopListItem>();
		}
	}

	public ShopListItem miniShopListItem
	{
		get
		{
			// Loads the MiniShopListItem prefab but reads the same ShopListItem component as
			// shopListItem, so the two getters differ only in the prefab they load, and both
			// prefabs must carry that component for a non-null result.
			return ResourceManager.LoadGUIPrefab(WidgetType.MiniShopListItem).GetComponent<ShopListItem>();
		}
	}

	public ShopEquipListItemBlack shopEquipListItemBlack
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipListItemBlack).GetComponent<ShopEquipListItemBlack>();
		}
	}

	public ShopEquipPopupBlackListItem shopEquipPopupBlackListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipPopupBlackListItem).GetComponent<ShopEquipPopupBlackListItem>();
		}
	}

	public ShopEquipPopupJPMonthlyListItem shopEquipPopupJPMonthlyListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipPopupJPMonthlyListItem).GetComponent<ShopEquipPopupJPMonthlyListItem>();
		}
	}

	public ShopEquipPopupRainbowListItem shopEquipPopupRainbowListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipPopupRainbowListItem).GetComponent<ShopEquipPopupRainbowListItem>();
		}
	}

	public ShopEquipPopupRainbowListItemJP shopEquipPopupRainbowListItemJP
	{
		get
		{
			// The JP variant has its own key and component type, separate from
			// shopEquipPopupRainbowListItem, so each prefab can be changed independently.
			return ResourceManager.LoadGUIPrefab( WidgetType.ShopEquipPopupRainbowListItemJP ).GetComponent<ShopEquipPopupRainbowListItemJP>();
		}
	}


	public ShopEquipListItem shopEquipItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipListItem).GetComponent<ShopEquipListItem>();
		}
	}

	public ShopCoinListItem shopCoinItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopCoinListItem).GetComponent<ShopCoinListItem>();
		}
	}

	public ShopCostumeListItem shopCostumeItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopCostumeListItem).GetComponent<ShopCostumeListItem>();
		}
	}


	[SerializeField]
	public ExpeditionListItem expeditionListItem
	{
		get
		{
			// Like every getter here, this reads nothing stored on the component; the value comes
			// fresh from LoadGUIPrefab at each access.
			return ResourceManager.LoadGUIPrefab(WidgetType.ExpeditionListItem).GetComponent<ExpeditionListItem>();
		}
	}

	[SerializeField]
	public ExpeditionOrganizerListItem expeditionOrganizerListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.ExpeditionOrganizerListItem).GetComponent<ExpeditionOrganizerListItem>();
		}
	}

	public DimensionDungeonElement dimensionDungeonElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.DimensionDungeonElement ).GetComponent<DimensionDungeonElement>();
		}
	}

	public DailyDungeonRegionItem dailyRegionItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.DailyRegionItem ).GetComponent<DailyDungeonRegionItem>();
		}
	}

	public DailyDungeonListItem dailyDungeonItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.DailyDungeonItem ).GetComponent<DailyDungeonListItem>();
		}
	}

	public CostumeListItem costumeListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.CostumeItem).GetComponent<CostumeListItem>();
		}
	}

	// 소울기어
	public SoulGearListItem soulGearListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.SoulGearItem ).GetComponent<SoulGearListItem>();
		}	
	}

	public OverlapSkillDetailListItem overlapSkillDetailListItem
	{
		get
		{
			// Key OverlapSkillItem pairs with OverlapSkillDetailListItem; the names differ, so
			// search by either one to find this getter.
			return ResourceManager.LoadGUIPrefab( WidgetType.OverlapSkillItem ).GetComponent<OverlapSkillDetailListItem>();
		}	
	}

	public HeroInfoEquipmentElement heroInfoEquipmentElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.HeroInfoEquipmentElement).GetComponent<HeroInfoEquipmentElement>();
		}
	}

	public EquipmentSetElement equipmentSetElement
	{
		get
		{
			// The key is written EquipmentSetElemnt and, for equipSetBonusElement below,
			// EquipmentSetBounusElement; lookups use those exact WidgetType member names.
			return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentSetElemnt).GetComponent<EquipmentSetElement>();
		}
	}

	public PVPMatchingListItem pvpMatchingListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PVPMatchingListItem).GetComponent<PVPMatchingListItem>();
		}
	}

	public PVPRankingListItem pvpRankingListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PVPRankingListItem).GetComponent<PVPRankingListItem>();
		}
	}

	public PVPRewardListItem pvpRewardListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PVPRewardListItem).GetComponent<PVPRewardListItem>();
		}
	}

	public PVPBattleHistoryListItem pvpBattleHistoryListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PVPBattleHistoryListItem).GetComponent<PVPBattleHistoryListItem>();
		}
	}

	public EquipmentSetBonusElement equipSetBonusElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentSetBounusElement).GetComponent<EquipmentSetBonusElement>();
		}
	}

	public BoardListItem boardListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.BoardListItem).GetComponent<BoardListItem>();
		}
	}

	public AchievementListItem achievementListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.AchievementListItem).GetComponent<AchievementListItem>();
		}
	}

	public PackageShopListItem packageShopListItem
	{
		get
		{
			// The package shop getters from here through packageShopGroupListItem each read a
			// distinct component type, one per key.
			return ResourceManager.LoadGUIPrefab(WidgetType.PackageShopListItem).GetComponent<PackageShopListItem>();
		}
	}

	// 새 상점에서 패키지 list 만들기.
	public PackageShopNewListItem packageShopNewListItem
	{
		get
		{
			// These package shop keys begin with a lowercase letter, unlike most WidgetType
			// members used here; the getters use them exactly as declared.
			return ResourceManager.LoadGUIPrefab(WidgetType.packageShopNewListItem).GetComponent<PackageShopNewListItem>();
		}
	}
	public PackageShopNewMainElement packageShopNewMainElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.packageShopNewMainElement).GetComponent<PackageShopNewMainElement>();
		}
	}
	public PackageShopNewSubElement packageShopNewSubElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.packageShopNewSubElement).GetComponent<PackageShopNewSubElement>();
		}
	}

	public PackageItemDetailElement packageItemDetailElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.packageItemDetailElement).GetComponent<PackageItemDetailElement>();
		}
	}
	public ShopCheckPackagesItem shopCheckPackagesItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.shopCheckPackagesItem).GetComponent<ShopCheckPackagesItem>();
		}
	}
	public PackageShopGroupListItem packageShopGroupListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PackageShopGroupListItem).GetComponent<PackageShopGroupListItem>();
		}
	}

	public EquipmentDictionaryElement equipmentDictionaryElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentDictionaryElement).GetComponent<EquipmentDictionaryElement>();
		}
	}

	public OwnPropertyListItem ownPropertyListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.OwnPropertyListItem).GetComponent<OwnPropertyListItem>();
		}
	}

	public DungeonInfinityRewardElement dungeonInfinityRewardelement
	{
		get
		{
			// The property names here read Rewardelement and RakingElement, while the keys put
			// InfinityDungeon first; callers must use the property names as written.
			return ResourceManager.LoadGUIPrefab(WidgetType.InfinityDungeonRewardElement).GetComponent<DungeonInfinityRewardElement>();
		}
	}

	public DungeonInfinityRankingElement dungeonInfinityRakingElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.InfinityDungeonRankingElement).GetComponent<DungeonInfinityRankingElement>();
		}
	}



	// 길드레이드 캐릭터 엘레멘트.
	public GuildRaidCharacterInfoElement guildRaidCharacterInfoElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidCharacterInfoElement).GetComponent<GuildRaidCharacterInfoElement>();
		}
	}
	// 길드레이드 맵 보너스 엘레멘트.
	public GuildRaidMapBonusListElement guildRaidMapBonusListElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidMapBonusListElement).GetComponent<GuildRaidMapBonusListElement>();
		}
	}

	// 길드레이드 랭킹 엘레멘트.
	public GuildRaidRankingListElement guildRaidRankingListElemet
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidRankingListElement).GetComponent<GuildRaidRankingListElement>();
		}
	}

	// 길드레이드 보상 리스트 엘레멘트.
	public GuildRaidRewardListItem guildRaidRewardListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidRewardListItem).GetComponent<GuildRaidRewardListItem>();
		}
	}
	
	//20150822 길드 레이드 용병
	public GuildRaidMercenaryListItem guildRaidMyMercenaryListItem
	{
		get
		{
			// The key names a list element and the component a list item, and only the property
			// name carries My.
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidMyMercenaryListElement).GetComponent<GuildRaidMercenaryListItem>();
		}
	}

	// 언어 리스트
	public OptionLanguageListItem optionLanguageListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.optionLanguageListItem).GetComponent<OptionLanguageListItem>();
		}
	}
	//20150922 길드 방어전
	public DefenseRewardElement defenseRewardElement
	{
		get
		{
			// The guild defense getters load one key per element type: reward, region and dungeon.
			return ResourceManager.LoadGUIPrefab(WidgetType.DefenseRewardElement).GetComponent<DefenseRewardElement>();
		}
	}

	public DefenseRegionElement defenseRegionElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.DefenseRegionElement).GetComponent<DefenseRegionElement>();
		}
	}

	public DefenseDungeonElement defenseDungeonElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.DefenseDungeonElement).GetComponent<DefenseDungeonElement>();
		}
	}

	// PVP 등급 분류 페이즈 2에 추가됨.
	public PVPGradeRewardListItem pvpGradeRewardListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.PVPGradeRewardListItem).GetComponent<PVPGradeRewardListItem>();
		}
	}



	public EventBingoRewardElement eventBingoRewardElement
	{
		get
		{
			// Event bingo reward and bingo level reward use keys and component types separate from
			// BingoElement itself.
			return ResourceManager.LoadGUIPrefab( WidgetType.EventBingoRewardElement ).GetComponent<EventBingoRewardElement>();
		}
	}

	public BingoElement bingoElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.BingoElement ).GetComponent<BingoElement>();
		}
	}

	public BingoLvRewardElement bingoLvRewardElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.BingoLvRewardElement ).GetComponent<BingoLvRewardElement>();
		}
	}

	public FirstRewardPopupGUI firstRewardPrefab
	{
		get
		{
			// The popup is read straight from its key, as with the other popup-style getters near
			// the top of the class.
			return ResourceManager.LoadGUIPrefab(WidgetType.FirstRewardPopupGUI).GetComponent<FirstRewardPopupGUI>();
		}
	}

	public LevelUPRewardDirectOpenSkillElement getSkillElementPrefab
	{
		get
		{
			// The get-prefixed members in this group are properties, read without parentheses, and
			// each loads a key named exactly like its component.
			return ResourceManager.LoadGUIPrefab(WidgetType.LevelUPRewardDirectOpenSkillElement).GetComponent<LevelUPRewardDirectOpenSkillElement>();
		}
	}

	public RebirthRewardDirectFriendlyElement getFriendlyElementPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.RebirthRewardDirectFriendlyElement).GetComponent<RebirthRewardDirectFriendlyElement>();
		}
	}

	public LevelUPRewardDirectLordElement getLordLevelUPElementPrefab
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.LevelUPRewardDirectLordElement).GetComponent<LevelUPRewardDirectLordElement>();
		}
	}

	public DungeonRewardDirectChallengeElement getDungeonRewardElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.DungeonRewardDirectChallengeElement).GetComponent<DungeonRewardDirectChallengeElement>();
		}
	}

	public AttackTeamSlotDirectElement getAttackTeamSlotElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.AttackTeamSlotDirectElement).GetComponent<AttackTeamSlotDirectElement>();
		}
	}

	public ComposeDirectRebirthGUI rebirthDirect
	{
		get
		{
			// Key RebirthDirect reads a ComposeDirectRebirthGUI component, the one pairing in this
			// reward group whose names differ.
			return ResourceManager.LoadGUIPrefab( WidgetType.RebirthDirect ).GetComponent<ComposeDirectRebirthGUI>();
		}
	}

	public ExpeditionArtifactDirectElement getExpeditionArtifactElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.ExpeditionArtifactDirectElement ).GetComponent<ExpeditionArtifactDirectElement>();
		}
	}

	public GameObject shopDirect2DCamera
	{
		get
		{
			// Like ClearRegionLordCharacter, returns the loaded GameObject itself with no
			// component lookup, so a null load passes straight to the caller.
			return ResourceManager.LoadGUIPrefab(WidgetType.ShopDirect2DCamera);
		}
	}

	public GachaIcon shopGachaIconNormal
	{
		get
		{
			// The three gacha getters share the GachaIcon type but load the Normal, Gold and
			// GoldUpgrade keys, so callers tell the icons apart only by which property they read.
			return ResourceManager.LoadGUIPrefab( WidgetType.ShopGachaEquipIconNormal ).GetComponent<GachaIcon>();
		}
	}

	public GachaIcon shopGachaUniqueIcon
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.ShopGachaEquipIconGold ).GetComponent<GachaIcon>();
		}
	}

	public GachaIcon shopGachaLengend
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.ShopGachaEquipIconGoldUpgrade ).GetComponent<GachaIcon>();
		}
	}

	public AttendanceCheckElement attendanceCheckElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.AttendanceCheckElement ).GetComponent<AttendanceCheckElement>();
		}
	}

	public EquipmentDetailPopup equipmentDetailPopupInEquipMenu
	{
		get
		{
			// The three equipment detail popups load separate keys and read three distinct
			// component types, so each popup prefab must carry its own matching script.
			return ResourceManager.LoadGUIPrefab( WidgetType.EquipmentDetailPopupInEquipMenu ).GetComponent<EquipmentDetailPopup>();
		}
	}

	public EquipmentDetailWithSetPopup equipmentDetailSetPopupInEquipMenu
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.EquipmentDetailSetPopupInEquipMenu ).GetComponent<EquipmentDetailWithSetPopup>();
		}
	}

	public EquipmentDetailWithPlatinumPopup equipmentDetailPlatinumPopupInEquipMenu
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.EquipmentDetailPlatinumPopupInEquipMenu ).GetComponent<EquipmentDetailWithPlatinumPopup>();
		}
	}

	public GuildNoMemberListItem guildNoMemberListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.GuildNoMemberListItem ).GetComponent<GuildNoMemberListItem>();
		}
	}

	public GuildMemberListItem guildMemberListItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.GuildMemberListItem ).GetComponent<GuildMemberListItem>();
		}
	}

	public GuildMemberLobbyListItem guildMemberLobbyItem
	{
		get
		{
			// The key is spelled GuildMemeberLobyItem and is used as declared.
			return ResourceManager.LoadGUIPrefab( WidgetType.GuildMemeberLobyItem ).GetComponent<GuildMemberLobbyListItem>();
		}
	}

	public GuildLogViewListItem guildLogViewItem
	{
		get
		{
			return ResourceManager.LoadGUIPrefab( WidgetType.GuildLogViewItem ).GetComponent<GuildLogViewListItem>();
		}
	}

	public GuildAttendanceListItem guildAttandanceItem
	{
		get
		{
			// Property guildAttandanceItem loads GuildAttendRewardListItem and reads
			// GuildAttendanceListItem; the three names differ, so the lookup depends on both exact
			// spellings.
			return ResourceManager.LoadGUIPrefab( WidgetType.GuildAttendRewardListItem ).GetComponent<GuildAttendanceListItem>();
		}
	}

	public PortraitIconAsGuildFlagSmall guildPortraitFlagSmall
	{
		get
		{
			// The one guild-flag portrait getter; like most portrait getters it makes no scale
			// reset.
			return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsGuildFlagSmall).GetComponent<PortraitIconAsGuildFlagSmall>();
		}	
	}

	public IconGuildMarkElement guildMarkElement
	{
		get
		{
			// The two mark getters load GuildMarkElement and GuildColorMarkElement but read
			// Icon-prefixed components, with Color placed differently in the key and the type.
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildMarkElement).GetComponent<IconGuildMarkElement>();			
		}
	}

	public IconGuildMarkColorElement guildMarkColorElement
	{
		get
		{
			return ResourceManager.LoadGUIPrefab(WidgetType.GuildColorMarkElement).GetComponent<IconGuildMarkColorElement>();
		}
	}

}
