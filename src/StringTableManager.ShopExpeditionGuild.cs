/*
 * Turns UI message enums and a few numeric IDs into localized text by mapping each case to a fixed
 * string-table ID and calling GetStringAtValue. Each method is a switch with no shared state. A
 * value without a case yields an empty string, and a few error cases return fixed English text
 * that bypasses the table. Several cases in different methods point at the same ID, so changing
 * the text behind one ID changes every case that uses it.
 */
using UnityEngine;

public partial class StringTableManager : ScriptableObject
{
    /// <summary>
    /// BuyItem, for example, looks up 8194. Most IDs here sit between 8193 and 8262, but some cases
    /// use distant IDs such as 8966, 27000 or 77843, so a new case's ID cannot be inferred from its
    /// neighbours.
    /// </summary>
    public static string GetString(ShopPopupMessage messageType)
    {
        switch (messageType)
        {
            case ShopPopupMessage.DoYouBuyStamina:
                return StringTableManager.GetStringAtValue(8193);

            case ShopPopupMessage.BuyItem:
                return StringTableManager.GetStringAtValue(8194);

			case ShopPopupMessage.BuyCostumeWithoutFitInHero:
				return StringTableManager.GetStringAtValue(8241);

            case ShopPopupMessage.CompletedItemBuy:
                return StringTableManager.GetStringAtValue(8195);

            case ShopPopupMessage.CompletedItemBuyWithMail:
                return StringTableManager.GetStringAtValue(8336);

            case ShopPopupMessage.BuyJewerlyFirst:
                return StringTableManager.GetStringAtValue(8197);

			case ShopPopupMessage.BuyDailyLimitCount:
				return StringTableManager.GetStringAtValue(8966);

            // These two use 27000 and 27001, outside the 82xx block of the neighbouring cases.
            case ShopPopupMessage.BuyPeriodLimitCount:
                return StringTableManager.GetStringAtValue(27000);

            case ShopPopupMessage.BuyRebirthMaterialMonster:
                return StringTableManager.GetStringAtValue(27001);

            case ShopPopupMessage.CompletedCostumePutOn:
                return StringTableManager.GetStringAtValue(8257);
            
            case ShopPopupMessage.BuyPromotionItem:
                return StringTableManager.GetStringAtValue(8209);

            case ShopPopupMessage.DoYouBuyCash:
                return StringTableManager.GetStringAtValue(8211);

            case ShopPopupMessage.NotEnoughFriendPoint:
                return StringTableManager.GetStringAtValue(8212);

            case ShopPopupMessage.AddJewerly:
                return StringTableManager.GetStringAtValue(8216);

            case ShopPopupMessage.ItemNationalCount:
                return StringTableManager.GetStringAtValue(8217);

            case ShopPopupMessage.ItemNationalPrice:
                return StringTableManager.GetStringAtValue(8224);

            case ShopPopupMessage.ItemJewelPrice:
                return StringTableManager.GetStringAtValue(8225);

            case ShopPopupMessage.StaminaRechargeComplete:
                return StringTableManager.GetStringAtValue(8226);

            case ShopPopupMessage.CompleteSellItem:
                return StringTableManager.GetStringAtValue(8227);

            case ShopPopupMessage.FailSelectedItems:
                return StringTableManager.GetStringAtValue(8228);

            case ShopPopupMessage.ExtendEquipInventory:
                return StringTableManager.GetStringAtValue(8229);

            case ShopPopupMessage.ExtendMonInventory:
                return StringTableManager.GetStringAtValue(8230);

            case ShopPopupMessage.CompleteExtendInventory:
                return StringTableManager.GetStringAtValue(8231);

            case ShopPopupMessage.CompleteExtendFriendSlot:
                return StringTableManager.GetStringAtValue(8560);

            case ShopPopupMessage.CurrentCountDesc:
                return StringTableManager.GetStringAtValue(8232);

            case ShopPopupMessage.ItemPriceSale:
                return StringTableManager.GetStringAtValue(8244);

            case ShopPopupMessage.ConfirmBuyStaminPotionDesc:
                return StringTableManager.GetStringAtValue(8245);

            case ShopPopupMessage.DoYouBuyGold:
                return StringTableManager.GetStringAtValue(8246);

            case ShopPopupMessage.DoYouBuyManastone:
                return StringTableManager.GetStringAtValue(8247);

            case ShopPopupMessage.DoYouBuyPVPStamina:
                return StringTableManager.GetStringAtValue(8248);

            case ShopPopupMessage.PVPStaminaChargeCompleted:
                return StringTableManager.GetStringAtValue(8249);

            case ShopPopupMessage.CurrentPurchableCountDesc:
                return StringTableManager.GetStringAtValue(8256);

            case ShopPopupMessage.DoBuyCashToEnterDungeon:
                return StringTableManager.GetStringAtValue(8258);

			case ShopPopupMessage.DailyPurchasedItem:
				return StringTableManager.GetStringAtValue(8259);

			case ShopPopupMessage.LaboratoryPaidCollectionGold:
				return StringTableManager.GetStringAtValue(8260);

			case ShopPopupMessage.LaboratoryPaidReceiptEnergy:
				return StringTableManager.GetStringAtValue(8261);

			case ShopPopupMessage.LaboratoryPaidDrawManastone:
				return StringTableManager.GetStringAtValue(8262);

			case ShopPopupMessage.GeneCompleteBuy:
				return StringTableManager.GetStringAtValue(26929);

			case ShopPopupMessage.AddFristBonus:
				return StringTableManager.GetStringAtValue(27008);

			case ShopPopupMessage.LaboratoryPaidGeneCultureCharge:
				return StringTableManager.GetStringAtValue(77843);
		}

        // Any ShopPopupMessage without a case, including a new enum value not added here, returns
        // an empty string rather than throwing.
        return string.Empty;
    }

    /// <summary>
    /// Five artifact types map to 24585 and 24592 through 24595; the first ID is not adjacent to
    /// the other four, so a new artifact needs its ID chosen explicitly.
    /// </summary>
    public static string GetString(ExpeditionArtifactType expeditionArtifactType)
    {
        switch (expeditionArtifactType)
        {
            case ExpeditionArtifactType.GiantGemstone:
                return StringTableManager.GetStringAtValue(24585);

            case ExpeditionArtifactType.GoldenPeerie:
                return StringTableManager.GetStringAtValue(24592);

            case ExpeditionArtifactType.OldSword:
                return StringTableManager.GetStringAtValue(24593);

            case ExpeditionArtifactType.SealedMagicBoock:
                return StringTableManager.GetStringAtValue(24594);

            case ExpeditionArtifactType.OldCoin:
                return StringTableManager.GetStringAtValue(24595);
        }

        return string.Empty;
    }

    /// <summary>
    /// Gives a second text for the same five artifacts, from the consecutive IDs 26117 through
    /// 26121. Keep this switch and GetString(ExpeditionArtifactType) covering the same cases, or
    /// one of them returns empty for a new artifact.
    /// </summary>
    public static string GetArtifactExplain(ExpeditionArtifactType expeditionArtifactType)
    {
        switch (expeditionArtifactType)
        {
            case ExpeditionArtifactType.GiantGemstone:
                return StringTableManager.GetStringAtValue(26117);
            case ExpeditionArtifactType.GoldenPeerie:
                return StringTableManager.GetStringAtValue(26118);
            case ExpeditionArtifactType.OldSword:
                return StringTableManager.GetStringAtValue(26119);
            case ExpeditionArtifactType.SealedMagicBoock:
                return StringTableManager.GetStringAtValue(26120);
            case ExpeditionArtifactType.OldCoin:
                return StringTableManager.GetStringAtValue(26121);
        }

        return string.Empty;
    }

    /// <summary>
    /// Text for local push notifications; EnableReceiptStamina uses 8584, far from the 2619x IDs of
    /// the other three.
    /// </summary>
    public static string GetString(LocalPushType pushType)
    {
        switch(pushType)
        {
            case LocalPushType.FinishExpedition:
                return StringTableManager.GetStringAtValue(26192);

            case LocalPushType.FinishExpeditionWithArtifact:
                return StringTableManager.GetStringAtValue(26193);

            case LocalPushType.FullyRecoverStamina:
                return StringTableManager.GetStringAtValue(26194);
            
            case LocalPushType.EnableReceiptStamina:
                return StringTableManager.GetStringAtValue(8584);
        }

        return string.Empty;
    }

    /// <summary>
    /// Only Success and Fail have text; any other SubMissionResultType returns empty.
    /// </summary>
    public static string GetString(SubMissionResultType subType)
    {
        switch (subType)
        {
            case SubMissionResultType.Success:
                return StringTableManager.GetStringAtValue(20612);
            
            case SubMissionResultType.Fail:
                return StringTableManager.GetStringAtValue(20613);
        }

        return string.Empty;
    }

    /// <summary>
    /// Seven mission types map to 20614 through 20617 and 20624 through 20626; any other type
    /// returns empty.
    /// </summary>
    public static string GetString(MISSIONTYPE missionType)
    {
        switch (missionType)
        {
            case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT:
                return StringTableManager.GetStringAtValue(20614);
            case MISSIONTYPE.COLLECTED_NOITEM:
                return StringTableManager.GetStringAtValue(20615);
            case MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY:
                return StringTableManager.GetStringAtValue(20616);
            case MISSIONTYPE.LORDSKILL_CANNOTUSE:
                return StringTableManager.GetStringAtValue(20617);
            case MISSIONTYPE.LORDSKILL_LASTMONSTER:
                return StringTableManager.GetStringAtValue(20624);
            case MISSIONTYPE.KILL_ALLMOB_AFTER_TURN:
                return StringTableManager.GetStringAtValue(20625);
            case MISSIONTYPE.KILL_LAST_BOSS_MONSTER:
                return StringTableManager.GetStringAtValue(20626);
        }
        return string.Empty;
    }

    /// <summary>
    /// IDs do not follow case order: UITutorialCompleted uses 37989, while DungeonTutorialCompleted
    /// uses 37988.
    /// </summary>
    public static string GetTutorialString(TutorialStringType type)
    {
        switch (type)
        {
            case TutorialStringType.UITutorialCompleted:
                return StringTableManager.GetStringAtValue(37989);
            case TutorialStringType.DungeonTutorialCompleted:
                return StringTableManager.GetStringAtValue(37988);
            case TutorialStringType.IntoDungeon:
                return StringTableManager.GetStringAtValue(37990);
            case TutorialStringType.KeepTutorial:
                return StringTableManager.GetStringAtValue(37991);
        }
        return string.Empty;
    }

	/// <summary>
	/// Returns empty for any StronWayCotent without a case.
	/// </summary>
	public static string GetGrowWayString(StronWayCotent type)
	{
		switch (type)
		{
		case StronWayCotent.Popupdesc:
			return StringTableManager.GetStringAtValue(38192);
		case StronWayCotent.Poupcheckmark:
			return StringTableManager.GetStringAtValue(38193);
		case StronWayCotent.Menucontent:
			return StringTableManager.GetStringAtValue(38260);
		}
		return string.Empty;
	}

	public static string GetSpawnEventString(SpawnEventMessage type)
	{
		switch (type)
		{
		// All five placement failures share the single message 90710, so the text does not tell
		// the reasons apart.
		case SpawnEventMessage.NoTile:
		case SpawnEventMessage.DisableSpawn:
		case SpawnEventMessage.HasDecoration:
		case SpawnEventMessage.CanNotSpawn:
		case SpawnEventMessage.HasSomethingOnTile:
			return StringTableManager.GetStringAtValue(90710);
			
		case SpawnEventMessage.SavePosition:
			return StringTableManager.GetStringAtValue(90712);
			
		// The six ready messages use the consecutive IDs 90704 through 90709, in spawn order.
		case SpawnEventMessage.ReadyFirstSpawn:
			return StringTableManager.GetStringAtValue(90704);
		case SpawnEventMessage.ReadySecSpawn:
			return StringTableManager.GetStringAtValue(90705);
		case SpawnEventMessage.ReadyThirdSpawm:
			return StringTableManager.GetStringAtValue(90706);
		case SpawnEventMessage.ReadyFourthSpawn:
			return StringTableManager.GetStringAtValue(90707);
		case SpawnEventMessage.ReadyFifthSpawn:
			return StringTableManager.GetStringAtValue(90708);
		case SpawnEventMessage.ReadySixthSpawn:
			return StringTableManager.GetStringAtValue(90709);
		// Returned as literal English and never looked up, so this text is the same in every
		// language.
		case SpawnEventMessage.ErrorSpawnCharacter:
			return "Error - No Spawn Character";
		}
		return string.Empty;
	}

	/// <summary>
	/// The largest mapping here, and several values share an ID and so show identical text. 90133
	/// serves GuildNoMemberInputTitle, GuildInputMessage and DefaultGuildBuildName. 90179 serves
	/// GuildLobbyListTitle, GuildMemeber and GuildMemberInfo.
	/// </summary>
	public static string GetGuildText(GuildText type)
	{
		switch (type)
		{
		case GuildText.GuildNoMemberJoinTitle:
			return StringTableManager.GetStringAtValue(90130);
		case GuildText.GuildNoMemberInviteListTitle:
			return StringTableManager.GetStringAtValue(90131);
		case GuildText.GuildNoMemberBuildTitle:
			return StringTableManager.GetStringAtValue(90132);
		case GuildText.GuildNoMemberListItemJoinRequest:
			return StringTableManager.GetStringAtValue(90178);
		case GuildText.GuildNoMemberListItemAccept:
			return StringTableManager.GetStringAtValue(25684);
		case GuildText.GuildNoMemberListItemRefuse:
			return StringTableManager.GetStringAtValue(25685);
		case GuildText.GuildNoMemberListSearch:
			return StringTableManager.GetStringAtValue(25666);
		case GuildText.GuildNoMemberListUpdate:
			return StringTableManager.GetStringAtValue(25667);
		case GuildText.GuildNoMemberInviteCount:
			return StringTableManager.GetStringAtValue(25673);
		case GuildText.GuildNoMemberConditionTitle:
			return StringTableManager.GetStringAtValue(90134);
		case GuildText.GuildNoMemberCostTitle:
			return StringTableManager.GetStringAtValue(90135);
		case GuildText.GuildNoMemberInputTitle:
			return StringTableManager.GetStringAtValue(90133);
		case GuildText.GuildNoMemberDesc:
			return StringTableManager.GetStringAtValue(90136);
		case GuildText.GuildNoMemberConditionDesc:
			return StringTableManager.GetStringAtValue(90137);
		case GuildText.GuildLobbyListTitle:
			return StringTableManager.GetStringAtValue(90179);
		case GuildText.GuildLobbyLogTitle:
			return StringTableManager.GetStringAtValue(90117);
		case GuildText.GuildAttendanceRewardTitle:
			return StringTableManager.GetStringAtValue(90465);
		case GuildText.GuildManageTitle:
			return StringTableManager.GetStringAtValue(90116);
		case GuildText.GuildWriteTitle:
			return StringTableManager.GetStringAtValue(90180);
		case GuildText.GuildLeaveTitle:
			return StringTableManager.GetStringAtValue(90129);
		case GuildText.GuildNotice:
			return StringTableManager.GetStringAtValue(90114);
		case GuildText.GuildIntroduce:
			return StringTableManager.GetStringAtValue(90115);
		case GuildText.GuildManagerRequest:
			return StringTableManager.GetStringAtValue(90118);
		case GuildText.GuildManagerInvite:
			return StringTableManager.GetStringAtValue(90119);
		case GuildText.GuildManagerEliminate:
			return StringTableManager.GetStringAtValue(90120);
		case GuildText.GuildManagerTakeOver:
			return StringTableManager.GetStringAtValue(90121);
		case GuildText.GuildManagerDismissMessage:
			return StringTableManager.GetStringAtValue(90184);
		case GuildText.GuildManagerConditionDismissMessage:
			return StringTableManager.GetStringAtValue(90164);
		case GuildText.GuildManagerEliminateMessage:
			return StringTableManager.GetStringAtValue(90162);
		case GuildText.GuildManagerTakeOverMessage:
			return StringTableManager.GetStringAtValue(90163);
		case GuildText.GUildBuildNotEnughGoldMessage:
			return StringTableManager.GetStringAtValue(90150);
		case GuildText.GuildEliminateMessage:
			return StringTableManager.GetStringAtValue(90240);
		case GuildText.GuildBuildNotEnoughStatge:
			return StringTableManager.GetStringAtValue(90182);
		case GuildText.GuildInviteAnoherGuildMessage:
			return StringTableManager.GetStringAtValue(90192);
		case GuildText.GuildAskLeaveMessage:
			return StringTableManager.GetStringAtValue(90165);
		// GuildLeaveMessageConfirm and GuildLeaveMessage both resolve to 90376.
		case GuildText.GuildLeaveMessageConfirm:
			return StringTableManager.GetStringAtValue(90376);
		case GuildText.GuildDismissComfirmMessage:
			return StringTableManager.GetStringAtValue(90371);
		case GuildText.GuildLeaveMessage:
			return StringTableManager.GetStringAtValue(90376);
		case GuildText.GuildBuiltMesssage:
			return StringTableManager.GetStringAtValue(90214);
		case GuildText.GuildJoinMessage:
			return StringTableManager.GetStringAtValue(90215);
		case GuildText.GuildShortJoinMessage:
			return StringTableManager.GetStringAtValue(90372);
		// 90216 is also returned for GuildWriteNotice.
		case GuildText.GuildMasterChangeMessage:
			return StringTableManager.GetStringAtValue(90216);
		case GuildText.GuildAttendanceMessage:
			return StringTableManager.GetStringAtValue(90193);
		case GuildText.GuildInputMessage:
			return StringTableManager.GetStringAtValue(90133);
		case GuildText.GuildMasterAcceptMember:
			return StringTableManager.GetStringAtValue(90194);
		case GuildText.GuildMasterInviteMember:
			return StringTableManager.GetStringAtValue(90195);
		case GuildText.GuildMasterInputInviteMemberMessage:
			return StringTableManager.GetStringAtValue(90196);
		// 90370 is also the text GuildLog returns for log ID 1.
		case GuildText.GuildMasterTakeoverMessage:
			return StringTableManager.GetStringAtValue(90370);
		case GuildText.GuildEqualMessage:
			return StringTableManager.GetStringAtValue(90198);
		case GuildText.GuildPreviousMemberCount:
			return StringTableManager.GetStringAtValue(90467);
		case GuildText.GuildTodayMemberCount:
			return StringTableManager.GetStringAtValue(90483);
		case GuildText.GuildAttendanceDeadline:
			return StringTableManager.GetStringAtValue(90468);
		case GuildText.GuildAttendanceMaxNumberMessage:
			return StringTableManager.GetStringAtValue(90470);
		case GuildText.GuildNoticeDefaultMessage:
			return StringTableManager.GetStringAtValue(90208);
		case GuildText.GuildIntroDefaultMessagee:
			return StringTableManager.GetStringAtValue(90209);
		case GuildText.DefaultGuildBuildName:
			return StringTableManager.GetStringAtValue(90133);
		case GuildText.GuildNoticeLength:
			return StringTableManager.GetStringAtValue(90185);
		case GuildText.GuildIntroLength:
			return StringTableManager.GetStringAtValue(90197);
		case GuildText.GuildDisbandButton:
			return StringTableManager.GetStringAtValue(90183);
		case GuildText.GuildCanNotReward:
			return StringTableManager.GetStringAtValue(90471);
		case GuildText.GuildClosedMessage:
			return StringTableManager.GetStringAtValue(90227);
		case GuildText.GuildClosedMessageTabMenu:
			return StringTableManager.GetStringAtValue(90228);
		// Shares 90465 with GuildAttendanceRewardTitle.
		case GuildText.GuildAttendanceReward:
			return StringTableManager.GetStringAtValue(90465);
		case GuildText.GuildMemberFull:
			return StringTableManager.GetStringAtValue(90160);
		case GuildText.GuildTutorialMessage:
			return StringTableManager.GetStringAtValue(38432);
		case GuildText.GuildWriteNotice:
			return StringTableManager.GetStringAtValue(90216);
		case GuildText.AlreadyReceiveReward:
			return StringTableManager.GetStringAtValue(90472);
		case GuildText.GetAlramRewardAttendance:
			return StringTableManager.GetStringAtValue(90480);
		case GuildText.GuildLogBottomMessage:
			return StringTableManager.GetStringAtValue(90167);
		// GuildButtonInvite and GuildButtonEliminate reuse the IDs of GuildManagerInvite and
		// GuildManagerEliminate (90119, 90120). GuildButtonTakeOver uses 90241 rather than
		// GuildManagerTakeOver's 90121.
		case GuildText.GuildButtonInvite:
			return StringTableManager.GetStringAtValue(90119);
		case GuildText.GuildButtonEliminate:
			return StringTableManager.GetStringAtValue(90120);
		case GuildText.GuildButtonTakeOver:
			return StringTableManager.GetStringAtValue(90241);
		case GuildText.GuildAttendanceBottomText:
			return StringTableManager.GetStringAtValue(90242);
		case GuildText.NotFoundMember:
			return StringTableManager.GetStringAtValue(90224);
		// NotFoundGuildList and CanNotFindInfo both resolve to 90248.
		case GuildText.NotFoundGuildList:
			return StringTableManager.GetStringAtValue(90248);
		case GuildText.ButtonAttendanceText:
			return StringTableManager.GetStringAtValue(90482);
		case GuildText.AlreadyAttendance:
			return StringTableManager.GetStringAtValue(90484);
		case GuildText.CanNotFindInfo:
			return StringTableManager.GetStringAtValue(90248);
		case GuildText.GuildMemeber:
			return StringTableManager.GetStringAtValue(90179);
		// Drawn from 9218, well outside the 90xxx block the other guild texts use.
		case GuildText.GuildMaster:
			return StringTableManager.GetStringAtValue(9218);
		case GuildText.GuildMemberInfo:
			return StringTableManager.GetStringAtValue(90179);
		case GuildText.AttendanceCheck:
			return StringTableManager.GetStringAtValue(90744);
		case GuildText.GuildShop:
			return StringTableManager.GetStringAtValue(90675);
		case GuildText.GuildRaid:
			return StringTableManager.GetStringAtValue(90505);
		case GuildText.GuildSkill:
			return StringTableManager.GetStringAtValue(90677);
		case GuildText.GuildMark:
			return StringTableManager.GetStringAtValue(90729);
		case GuildText.GuildMarkColor:
			return StringTableManager.GetStringAtValue(90736);
		case GuildText.GuildTrim:
			return StringTableManager.GetStringAtValue(90737);
		case GuildText.GuildTrimColor:
			return StringTableManager.GetStringAtValue(90738);
		case GuildText.GuildMarkEditComplete:
			return StringTableManager.GetStringAtValue(90739);
		case GuildText.GuildMarkEdit:
			return StringTableManager.GetStringAtValue(90756);
		case GuildText.GuildMarkEditTitle:
			return StringTableManager.GetStringAtValue(90728);
		case GuildText.GuildMarkEditText:
			return StringTableManager.GetStringAtValue(90745);
		case GuildText.GuildManageClose:
			return StringTableManager.GetStringAtValue(90694);
		case GuildText.GuildManage:
			return StringTableManager.GetStringAtValue(90743);
		case GuildText.GuildAutoAccept:
			return StringTableManager.GetStringAtValue(90752);
		case GuildText.GuildMarkEditNeedJewelry:
			return StringTableManager.GetStringAtValue(90753);
		case GuildText.GuildBuildEditMark:
			return StringTableManager.GetStringAtValue(90740);
		case GuildText.GuildReadySkillShop:
			return StringTableManager.GetStringAtValue(90755);
		// Literal English, not looked up, like ErrorSpawnCharacter in GetSpawnEventString.
		case GuildText.ErrorGuildMarkTable:
			return "Error Check Guild Mark Table";
		}

		return string.Empty;
	}

	/// <summary>
	/// An instance method, so it needs a StringTableManager object. Log IDs 0 through 6 map to
	/// fixed table IDs, and any other ID, including a negative one, returns empty. ID 1 shares
	/// 90370 with GuildMasterTakeoverMessage, and ID 2 shares 90372 with GuildShortJoinMessage.
	/// </summary>
	public string GuildLog(int id)
	{
		switch (id)
		{
		case 0:
			return StringTableManager.GetStringAtValue(90369);
		case 1:
			return StringTableManager.GetStringAtValue(90370);
		case 2:
			return StringTableManager.GetStringAtValue(90372);
		case 3:
			return StringTableManager.GetStringAtValue(90373);
		case 4:
			return StringTableManager.GetStringAtValue(90375);
		case 5:
			return StringTableManager.GetStringAtValue(90377);
		case 6:
			return StringTableManager.GetStringAtValue(90384);
		}

		return string.Empty;
	}

	/// <summary>
	/// Passes the ID straight to GetStringAtValue with no mapping, so the caller supplies a raw
	/// table ID.
	/// </summary>
	public string GuildBattleText(int id)
	{
		return StringTableManager.GetStringAtValue(id);
	}

	/// <summary>
	/// Only the two spawn message box strings are mapped; any other value returns empty.
	/// </summary>
	public string GuildBattleText(GuildBattleStringMessage type)
	{
		switch (type)
		{
		case GuildBattleStringMessage.SpawnMessageBoxTitle:
			return StringTableManager.GetStringAtValue(90772);
		case GuildBattleStringMessage.SpawnMessageBoxMessage:
			return StringTableManager.GetStringAtValue(90757);
		}

		return string.Empty;
	}

	/// <summary>
	/// Four consecutive skill IDs map, in order, to the consecutive table IDs 90773 through 90776;
	/// any other skill ID returns empty.
	/// </summary>
	public string GuildSkillBattleText(int skillID)
	{
		switch (skillID)
		{
		case 536870913:
			return StringTableManager.GetStringAtValue(90773);
		case 536870914:
			return StringTableManager.GetStringAtValue(90774);
		case 536870915:
			return StringTableManager.GetStringAtValue(90775);
		case 536870916:
			return StringTableManager.GetStringAtValue(90776);
		}

		return string.Empty;
	}
}
