using UnityEngine;

/// <summary>
/// Builds the lobby screen and creates the lobby windows and pop-ups on request. Each window is
/// made once, when it is first asked for, and kept in registeredWindows by its type.
/// </summary>
public class LobbyGUIPrefabs : GUIPrefabs
{
	private void Awake()
	{
		EventGenerator.instance.OnGUIEvent += OnGUIEvent;
	}

	private void OnDestroy()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
		}
	}

	/// <summary>
	/// The main lobby and its lord info top bar always exist in the lobby; the rest come on request.
	/// </summary>
	public void CreateGUI()
	{
		registeredWindows[WindowType.MainLobby] = GUIManager.instance.CreateGUI<MainLobbyGUI>(WindowType.MainLobby, transform);
		registeredWindows[WindowType.LordInfo] = GUIManager.instance.CreateGUI<LordInfoGUI>(WindowType.LordInfo, transform);
	}

	private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
	{
		if (guiEvent == GUIEventType.Destory)
		{
			DestroyGUI(windowType);
			return;
		}

		if (guiEvent != GUIEventType.Create)
			return;

		// Create requests outside the lobby are left to the other sets.
		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
			return;

		// A window that exists already is kept.
		if (GUIManager.instance.GetWindow(windowType) != null)
			return;

		Transform parentTransform = transform;

		// Window types not listed here are not lobby windows and are ignored.
		switch (windowType)
		{
		case WindowType.AccountSyncBoxGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<AccountSyncBoxGUI>(windowType, parentTransform);
			break;
		case WindowType.Achievement:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<AchievementGUI>(windowType, parentTransform);
			break;
		case WindowType.AttendanceCheckPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<AttendanceCheckPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.AttendanceCheckPopupJPGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<AttendanceCheckPopupJPGUI>(windowType, parentTransform);
			break;
		case WindowType.AttendanceCheckRenewGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<AttendanceCheckRenewGUI>(windowType, parentTransform);
			break;
		case WindowType.CostumeGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<CostumeGUI>(windowType, parentTransform);
			break;
		case WindowType.CostumeStat:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<CostumeStatPopup>(windowType, parentTransform);
			break;
		case WindowType.CouponGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<OptionCouponPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.DailyDungeoninfoPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DailyDungeonInfoPopup>(windowType, parentTransform);
			break;
		case WindowType.DefenseDetailInfoGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DefenseDungeonDetailInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.DefenseList:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DefenseListGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonBoard:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonBoardGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonDaily:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DailyDungeonPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfinityNewSeasonPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonInfinityNewSeasonPopup>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfinityRankingPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonInfinityRankingPopupUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfinityRewardPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonInfinityRewardPopupUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfo:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonDetailInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfoDimension:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DimensionDungeonDetailInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfoGuildRaid:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidDungeonDetailInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfoNormal:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonDetailNormalInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonInfoScenario:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonDetailScenarioGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonList:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonListMenuGUI>(windowType, parentTransform);
			break;
		case WindowType.DungeonWorldMap:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonWorldMapGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentAlchemyExpect:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentAlchemyExpectGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentDictionary:
		case WindowType.EquipmentDictionaryJP:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentDictionaryUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentDisAssembly:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentDisAssemblyGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentDivert:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentDivertGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentDivertCheck:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentComposeCheckPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentGradeUp:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentGradeUpPopup>(windowType, parentTransform);
			break;
		case WindowType.EquipmentJPDivert:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentJPDivertGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentJPDivertCheck:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentJPDivertCheckPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentJPDivertInven:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentJPDivertInvenGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentJPMonthlySet:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentJPMonthlySetGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentMenu:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentMenuGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentSetBonusPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentSetBonusPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.EquipmentSmelt:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentSmeltPopup>(windowType, parentTransform);
			break;
		case WindowType.EquipmentTranscend:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentTranscendPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.EventBingo:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EventBingoGUI>(windowType, parentTransform);
			break;
		case WindowType.EventBingoInfo:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EventBingoInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.EventBingoLvRewardPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<BingoLvRewardInfoPopup>(windowType, parentTransform);
			break;
		case WindowType.EventBingoReward:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<EventBingoRewardGUI>(windowType, parentTransform);
			break;
		case WindowType.Expedetion:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ExpeditionGUI>(windowType, parentTransform);
			break;
		case WindowType.ExpedetionOrganizer:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ExpeditionOrganizerGUI>(windowType, parentTransform);
			break;
		case WindowType.ExpedetionReward:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ExpeditionRewardGUI>(windowType, parentTransform);
			break;
		case WindowType.FosterPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<FosterPopup>(windowType, parentTransform);
			break;
		case WindowType.FriendInfo:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<FriendGUI>(windowType, parentTransform);
			break;
		case WindowType.GrowStrongPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GrowStrongHelpTipGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildAttendPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildAttendPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildAttendRewardPopupUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildAttendRewardPopupUI>(windowType, parentTransform);
			break;
		case WindowType.GuildLobbyGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildLobbyGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildMarkPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildMarkPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildManagerGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildManagerGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildNagativePopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildNagativeDirectPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildNoMemberGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildNoMemberGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildRaidAllClearInfoPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidAllClearInfoPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildRaidMercenaryPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidMercenaryPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildRaidNewSeasonPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidNewSeasonPopup>(windowType, parentTransform);
			break;
		case WindowType.GuildRaidRankingPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidRankingPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildRaidRewardInfoPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidRewardInfoPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildRaidRewrdResultPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidRewardResultPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildSkillInfoPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildSkillInfoPopup>(windowType, parentTransform);
			break;
		case WindowType.GuildWelcomPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildWelcomPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.GuildWritePopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildNoticePopupGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroBoard:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroBoardGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroInfo:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroInfoMenuGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroInfoDetailInfo:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroInfoDetailInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroInfoEquipment:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroInfoEquipmentGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroInfoPotentailUP:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroInfoPotentialUPGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroInfoPotentialPrediction:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PotentialPredictionGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroInfoRebirth:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroInfoRebirthGUI>(windowType, parentTransform);
			break;
		case WindowType.HeroRebirthTicketPopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroRebirthTicketPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.InventoryAttackTeam:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<InventoryAttackTeamGUI>(windowType, parentTransform);
			break;
		case WindowType.InventoryCreature:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<InventoryCreatureGUI>(windowType, parentTransform);
			break;
		case WindowType.InventoryCreatureSmall:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<InventoryCreatureSmallGUI>(windowType, parentTransform);
			break;
		case WindowType.InventoryEquipment:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<InventoryEquipGUI>(windowType, parentTransform);
			break;
		case WindowType.InventoryMonster:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<InventoryMonsterGUI>(windowType, parentTransform);
			break;
		case WindowType.LaborartoryTopMenu:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<LaboratoryTopInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.LaboratoryGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<LaboratoryGUI>(windowType, parentTransform);
			break;
		case WindowType.LevelUpPackagePopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<LevelUpPackagePopupGUI>(windowType, parentTransform);
			break;
		case WindowType.LordInfo:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<LordInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.LordMasteryPurchase:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<LordMasteryPurchaseGUI>(windowType, parentTransform);
			break;
		case WindowType.LordMenu:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<LordMenuGUI>(windowType, parentTransform);
			break;
		case WindowType.Mail:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<MailGUI>(windowType, parentTransform);
			break;
		case WindowType.MonthlyDeliveryToastGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<MonthlyDeliveryToastGUI>(windowType, parentTransform);
			break;
		case WindowType.NewbieEvent:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<NewbieEventGUI>(windowType, parentTransform);
			break;
		case WindowType.Option:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<OptionGUI>(windowType, parentTransform);
			break;
		case WindowType.OptionJP:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<OptionJPGUI>(windowType, parentTransform);
			break;
		case WindowType.OverlapSkillPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<OverlapSKillDetailPopup>(windowType, parentTransform);
			break;
		case WindowType.PVP:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPGUI>(windowType, parentTransform);
			break;
		case WindowType.PVPGetReward:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPGetRewardGUI>(windowType, parentTransform);
			break;
		case WindowType.PVPGradeChangeInfoPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPGradeChangeInfoPopup>(windowType, parentTransform);
			break;
		case WindowType.PVPGradeRewardInfoPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPGradeRewardInfoPopup>(windowType, parentTransform);
			break;
		case WindowType.PVPLobby:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPLobbyGUI>(windowType, parentTransform);
			break;
		case WindowType.PVPNewSeasonOpenPopup:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPNewSeasonOpenPopup>(windowType, parentTransform);
			break;
		case WindowType.PackageItemDetailGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PackageItemDetailGUI>(windowType, parentTransform);
			break;
		case WindowType.PackageShopGroupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PackageShopGroupGUI>(windowType, parentTransform);
			break;
		case WindowType.PackageShopListGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PackageShopListGUI>(windowType, parentTransform);
			break;
		case WindowType.PackageShopMDGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PackageShopMDGUI>(windowType, parentTransform);
			break;
		case WindowType.PackageShopNewGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<PackageShopNewGUI>(windowType, parentTransform);
			break;
		case WindowType.Shop:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopGUI>(windowType, parentTransform);
			break;
		case WindowType.ShopEquipPopupBlack:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopEquipPopupBlack>(windowType, parentTransform);
			break;
		case WindowType.ShopEquipPopupEventGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopEquipPopupEventGUI>(windowType, parentTransform);
			break;
		case WindowType.ShopEquipPopupJewerly:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopEquipPopupJewerly>(windowType, parentTransform);
			break;
		case WindowType.ShopEquipPopupRainbow:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopEquipPopupRainbow>(windowType, parentTransform);
			break;
		case WindowType.ShopEquipPopupRainbowJP:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopEquipPopupRainbowJP>(windowType, parentTransform);
			break;
		case WindowType.ShopTopMenu:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopTopInfoGUI>(windowType, parentTransform);
			break;
		case WindowType.ShorTermAttendancePopupJPGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShortTermAttendaceCheckPopupJPGUI>(windowType, parentTransform);
			break;
		case WindowType.ShortTermDormantAttendancePopupGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShortTermDormantAttendancePopupGUI>(windowType, parentTransform);
			break;
		case WindowType.SmeltMaterialChange:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<SmeltMaterialChangeMenu>(windowType, parentTransform);
			break;
		case WindowType.SoulGearGUI:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<SoulGearGUI>(windowType, parentTransform);
			break;
		case WindowType.StackCount:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<StackCountPopupGUI>(windowType, parentTransform);
			break;
		case WindowType.SubScenario:
			registeredWindows[windowType] = GUIManager.instance.CreateGUI<SubScenarioMenuGUI>(windowType, parentTransform);
			break;
		}
	}
}
