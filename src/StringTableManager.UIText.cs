/*
 * Turns a UIText value into display text. One large switch picks a fixed integer id for each
 * listed value and passes it to GetStringAtValue, a static member of StringTableManager, and that
 * result is returned unchanged. The method keeps no state, so calls can come in any order, and
 * each call makes at most one lookup. Values the switch does not list fall to the default branch
 * and give an empty string; this includes integers cast to UIText that match no named member. One
 * member, CommonCheat, skips the lookup and returns fixed text.
 */
using UnityEngine;

public partial class StringTableManager : ScriptableObject
{
    /// <summary>
    /// Returns the text for uiText. Each case stores what GetStringAtValue gives for one hard-coded
    /// id and then breaks out, and the single return at the end hands that value back. For example,
    /// GetString(UIText.Cancel) matches its case, calls GetStringAtValue(24598) once and returns
    /// whatever that call yields. Nothing is cached here, so a second call repeats the lookup. C#
    /// rejects two case labels with the same constant, so each UIText member can appear at most
    /// once in this switch, although several members may share one id.
    /// </summary>
    public static string GetString(UIText uiText)
    {
        // Starts as the empty string. Every listed case overwrites it, and the default branch sets
        // it empty again, so an unmatched input returns string.Empty rather than anything left
        // over from a lookup.
        string key = string.Empty;

        // The switch compares uiText against enum constants only, so the order of the cases does
        // not change which one runs, and a new case can go anywhere. Every case ends in break, so
        // no case falls through into the next one. The Korean and English comment headers between
        // cases only group them for reading.
        switch (uiText)
        {
            // OK and Cancel use the neighbouring ids 24597 and 24598. Each still has its own
            // lookup, so editing the table entry for one leaves the other unchanged.
            case UIText.OK:
                key = GetStringAtValue(24597);
                break;
            case UIText.Cancel:
                key = GetStringAtValue(24598);
                break;
            case UIText.Close:
                // Close passes 90694, an id far from those of the cases around it. Ids here need
                // not follow their neighbours; any integer the table holds can be used, and the
                // position of a case says nothing about its id.
                key = GetStringAtValue(90694);
                break;
			case UIText.GoNow:
				// GoNow passes 26005, the same id that ForsterOKButtonText passes further down.
				// Both members therefore show the same text, and changing the table entry for
				// 26005 changes both of them. To give only one of them its own text, change its id
				// in this switch, not the shared table entry.
				key = GetStringAtValue(26005);
				break;
			case UIText.Init:
				// Init passes 24599, which GuildRaidSpawnSelectInitTitle also passes near the end
				// of the switch. The two labels always read the same table entry unless one id is
				// changed here.
				key = GetStringAtValue(24599);
				break;
            case UIText.Decision:
                // Decision and JobChangeDegree continue the run with 24600 and 24601. Each is a
                // separate lookup with no link to the ones before it.
                key = GetStringAtValue(24600);
                break;
            case UIText.JobChangeDegree:
                key = GetStringAtValue(24601);
                break;
            // 캐릭터 선택
            case UIText.CharacterSelectTitle:
                // CharacterSelectTitle uses 26416. The Korean header above it groups the case but
                // has no effect on matching.
                key = GetStringAtValue(26416);
                break;
            // 마이워드
            case UIText.MyWordTitle:
                // MyWordTitle and MyWord both pass 25157, so a title and a body built from these
                // two members show identical text. Only changing one of the ids here makes them
                // differ.
                key = GetStringAtValue(25157);
                break;
            
            case UIText.MyWord:
                key = GetStringAtValue(25157);
                break;
            case UIText.DefaultMyWord:
                // DefaultMyWord reads its own entry, 25158, next to the shared 25157 above. A
                // caller that wants the default wording must ask for this member explicitly,
                // because GetString never substitutes one member's text for another's.
                key = GetStringAtValue(25158);
                break;
			// 퀘스트
			case UIText.MainMissionWin:
				// The four mission outcome cases form two pairs of ids. Main missions use 24608
				// and 24609, and challenge missions use 25344 and 25345. A caller that chooses
				// text by win or loss must pick the matching member itself, because GetString does
				// not derive one outcome from the other.
				key = GetStringAtValue(24608);
				break;
			case UIText.MainMissionLose:
				key = GetStringAtValue(24609);
				break;
			case UIText.ChallengeMissionWin:
				key = GetStringAtValue(25344);
				break;
			case UIText.ChallengeMissionLose:
				key = GetStringAtValue(25345);
				break;
			case UIText.MonsterAverangeLevel:
				key = GetStringAtValue(25346);
				break;
			// 승급 결과
			case UIText.GradeUpSuccess:
				// GradeUpSuccess and GradeUpFail are separate cases with ids 24610 and 24611. A
				// caller reporting a grade-up result picks one of them, and each reads only its
				// own entry.
				key = GetStringAtValue(24610);
				break;
			case UIText.GradeUpFail:
				key = GetStringAtValue(24611);
				break;
            case UIText.AutoBattle:
                // AutoBattle and Boost use 77925 and 77926, ids far from the 246xx cases around
                // them. Placing these cases here does not tie them to the grade-up group.
                key = GetStringAtValue(77925);
                break;
            case UIText.Boost:
                key = GetStringAtValue(77926);
                break;
            case UIText.LvPlusValue:
				key = GetStringAtValue(24612);
				break;
            // 연금
            case UIText.ComposeCreatureExp:
                // The compose group uses 24613, 24615, 24616 and 24711. The id 24614, which sits
                // between them numerically, is used later by DungeonFirstRewardTitleNormal.
                // Neighbouring ids in this switch do not have to belong to the same screen.
                key = GetStringAtValue(24613);
                break;
            case UIText.ComposeCreatureGrade:
                key = GetStringAtValue(24615);
                break;
            case UIText.ComposeCreatureGradeUpCount:
                key = GetStringAtValue(24616);
                break;
            case UIText.ComposeResultCreatureExp:
                key = GetStringAtValue(24711);
                break;
			case UIText.ItemCount:
				key = GetStringAtValue(24617);
				break;
			case UIText.BattleSkillTarget:
				key = GetStringAtValue(24624);
				break;
			// 영주 스킬 가지 제목.
			case UIText.LordMenuBattleMastery:
				key = GetStringAtValue(24625);
				break;
			case UIText.LordMenuSupportMastery:
				key = GetStringAtValue(24626);
				break;
            case UIText.GrowthSlow:
                // The three growth speeds each have their own case and id: 24712, 24713 and 24720.
                // Nothing here orders or compares them; GetString just returns the table text for
                // whichever member is passed.
                key = GetStringAtValue(24712);
                break;
            case UIText.GrowthNormal:
                key = GetStringAtValue(24713);
                break;
            case UIText.GrowthFast:
                key = GetStringAtValue(24720);
                break;
            case UIText.StatInteger:
                // StatInteger, StatPercent and StatIntegerWithBasePlusBonus come back as plain
                // strings. GetString takes no argument besides uiText, so if the table text holds
                // placeholders, the caller fills them in after this call.
                key = GetStringAtValue(24721);
                break;
            case UIText.StatPercent:
                key = GetStringAtValue(24722);
                break;
            case UIText.StatIntegerWithBasePlusBonus:
                key = GetStringAtValue(24723);
                break;
            case UIText.ComposePotential:
                key = GetStringAtValue(24725);
                break;
            case UIText.ComposeExp:
                key = GetStringAtValue(24726);
                break;
            case UIText.SelectItem:
                key = GetStringAtValue(24729);
                break;
            case UIText.Base:
                key = GetStringAtValue(24832);
                break;
            case UIText.CommonGameMaster:
                // CommonGameMaster and CommonTimeEvent use 26417 and 26418, which sit next to
                // CharacterSelectTitle's 26416. They are still looked up one by one.
                key = GetStringAtValue(26417);
                break;
            case UIText.CommonTimeEvent:
                key = GetStringAtValue(26418);
                break;
            case UIText.CommonCheat:
                // CommonCheat is the only case that assigns a string literal instead of calling
                // GetStringAtValue. Its text does not depend on the table:
                // GetString(UIText.CommonCheat) returns "Cheat" whatever GetStringAtValue would
                // return for any id.
                key = "Cheat";
                break;
            case UIText.CommonIngredient:
                key = GetStringAtValue(24833);
                break;
            case UIText.Hero:
                // Hero, ChangeEquip, Weapon, Shield and the cases after them take consecutive ids
                // from 24834 upward. Renumbering one of them needs only an edit to that case's
                // argument.
                key = GetStringAtValue(24834);
                break;
            case UIText.ChangeEquip:
				key = GetStringAtValue(24835);
				break;
            case UIText.Weapon:
                key = GetStringAtValue(24836);
                break;
            case UIText.Shield:
                key = GetStringAtValue(24837);
                break;
            case UIText.EquipSpecialGradeUP:
                key = GetStringAtValue(24838);
                break;
            case UIText.BookNo:
                key = GetStringAtValue(24839);
                break;
            case UIText.BookNoneContent:
                key = GetStringAtValue(24840);
                break;
			case UIText.GameStartDungeonName:
				key = GetStringAtValue(24841);
				break;
			case UIText.GameStartDungeonEpisode:
				key = GetStringAtValue(24848);
				break;
			case UIText.CommonGrade:
				key = GetStringAtValue(24850);
				break;
			case UIText.CommonEXP:
				key = GetStringAtValue(24851);
				break;
			case UIText.CommonEXPValue:
				// CommonEXPValue uses 77927, apart from CommonEXP's 24851 two cases above. The two
				// members reach different table entries even though they stand side by side.
				key = GetStringAtValue(77927);
				break;
			case UIText.CommonLevel:
				key = GetStringAtValue(24852);
				break;
			case UIText.CommonRebirth:
				key = GetStringAtValue(24853);
				break;
			case UIText.CommonHp:
				// The short stat members CommonHp, CommonMp, CommonDr, CommonCr, CommonAp and
				// CommonDgr each map to one id, from 24854 to 24865. Further stat members such as
				// CommonHr, CommonCar and CommonCadr appear much later in the switch with 2646x
				// ids.
				key = GetStringAtValue(24854);
				break;
			case UIText.CommonMp:
				key = GetStringAtValue(24855);
				break;
			case UIText.CommonDr:
				key = GetStringAtValue(24856);
				break;
			case UIText.CommonCr:
				key = GetStringAtValue(24857);
				break;
			case UIText.CommonAp:
				key = GetStringAtValue(24864);
				break;
			case UIText.CommonDgr:
				key = GetStringAtValue(24865);
				break;
			case UIText.CommonMastery:
				key = GetStringAtValue(24866);
				break;
			case UIText.CommonNothing:
				key = GetStringAtValue(24867);
				break;
            case UIText.CommonGold:
                key = GetStringAtValue(24868);
                break;
            case UIText.CommonManaStone:
                key = GetStringAtValue(24869);
                break;
            case UIText.CommonSpecial:
                // CommonSpecial uses 8487 and CommonEnergy uses 26965. Both are far outside the
                // 248xx run of the currency cases around them, so ids cannot be inferred from a
                // case's position.
                key = GetStringAtValue(8487);
                break;
            case UIText.CommonEnergy:
                key = GetStringAtValue(26965);
                break;
            case UIText.CommonPotential:
                key = GetStringAtValue(24870);
                break;
            case UIText.CommonEmmune:
                key = GetStringAtValue(24871);
                break;
            case UIText.CommonCash:
                key = GetStringAtValue(24872);
                break;
            case UIText.CommonCoin:
                key = GetStringAtValue(25347);
                break;
            case UIText.CommonLord:
                key = GetStringAtValue(24873);
                break;
			case UIText.CommonMoveRange:
				key = GetStringAtValue(24880);
				break;
			case UIText.RemainGradeCount:
				key = GetStringAtValue(24881);
				break;
            case UIText.NewRegionOpen:
                key = GetStringAtValue(24883);
                break;
            case UIText.NeedResource:
				key = GetStringAtValue(24884);
				break;
			case UIText.RemainTurn:
				key = GetStringAtValue(24885);
				break;
            case UIText.SkillCastableNeedGetCreature:
                key = GetStringAtValue(24886);
                break;
            case UIText.SkillCastableNeedLevel:
                key = GetStringAtValue(24887);
                break;
            case UIText.QuestionMark:
                key = GetStringAtValue(24888);
                break;
            case UIText.PotentialUPQeustion:
                key = GetStringAtValue(24889);
                break;
            case UIText.PotentialUPSelect:
            	key = GetStringAtValue(24896);
                break;
            case UIText.PotentialNoneGradeStone:
                key = GetStringAtValue(24897);
                break;
            case UIText.PotentialGradeStone:
                key = GetStringAtValue(24898);
                break;
            case UIText.RebirthMaxCountAlert:
                key = GetStringAtValue(24899);
                break;
            case UIText.RebirthCountAlert:
                key = GetStringAtValue(24900);
            	break;
            case UIText.GetCreatureByScenario:
                // GetCreatureByScenario and GetCreatureByDNA both pass 24905. Both acquisition
                // routes therefore show the same text. GetCreatureByExpedition, right after them,
                // reads its own entry, 24913.
                key = GetStringAtValue(24905);
                break;
			case UIText.GetCreatureByDNA:
				key = GetStringAtValue(24905);
				break;
            case UIText.GetCreatureByExpedition:
                key = GetStringAtValue(24913);
                break;
            case UIText.FirstRewardTitleAtDungeon:
                key = GetStringAtValue(24914);
                break;
            case UIText.FirstRewardTitleAsChallenge:
                key = GetStringAtValue(24915);
                break;
            case UIText.FirstRewardTitleAsExpedition:
                key = GetStringAtValue(24916);
                break;
            case UIText.AIStateStandy:
                // The two AI states, AIStateStandy and AIStateBattle, map to 24917 and 24918. A
                // caller switching state must also switch which member it passes, because
                // GetString keeps no memory of the previous call.
                key = GetStringAtValue(24917);
                break;
            case UIText.AIStateBattle:
                key = GetStringAtValue(24918);
                break;
            case UIText.MailExplainFriendship:
                // The mail explanation members use the block 29184 to 29189, but MailExplainExpire
                // jumps to 25348. The ids in this mail group are not one continuous range.
                key = GetStringAtValue(29184);
                break;
            case UIText.MailExplainExpeditionReward:
                key = GetStringAtValue(29185);
                break;
            case UIText.MailExplainDailyReward:
                key = GetStringAtValue(29186);
                break;
            case UIText.MailExplainAttendanceReward:
                key = GetStringAtValue(29187);
                break;
            case UIText.MailExplainCoupon:
                key = GetStringAtValue(29188);
                break;
            case UIText.MailExplainEventReward:
                key = GetStringAtValue(29189);
            	break;
            case UIText.MailExplainExpire:
                key = GetStringAtValue(25348);
                break;
            case UIText.MailGetMail:
                key = GetStringAtValue(25349);
                break;
            case UIText.MailGetAllMail:
                key = GetStringAtValue(25350);
                break;
            case UIText.MailResultGetAllMail:
                // The three get-all-mail result members are separate cases with ids 25351, 26916
                // and 8710. The caller decides which applies; GetString does not check anything
                // about the mailbox.
                key = GetStringAtValue(25351);
                break;
			case UIText.MailResultGetAllMailWithoutExceptionMail:
				key = GetStringAtValue(26916);
				break;
            case UIText.MailResultGetAllMailWithExceptionMail:
                key = GetStringAtValue(8710);
                break;
            case UIText.MailGOToMailBox:
                // MailGOToMailBox uses 8521, one of several four-digit ids scattered through the
                // switch. Small ids follow the same lookup path as the large ones.
                key = GetStringAtValue(8521);
                break;
            case UIText.CommonCoop:
                key = GetStringAtValue(25353);
                break;
            case UIText.CommonCoopPower:
                key = GetStringAtValue(25360);
                break;
            case UIText.CommonGrowth:
                key = GetStringAtValue(25361);
                break;
            // 악세서리
            case UIText.Accessory:
                key = GetStringAtValue(25362);
                break;
            // 스킬
            case UIText.CommonSkill:
                key = GetStringAtValue(25363);
                break;
            // 장비
			case UIText.CommonEquip:
				key = GetStringAtValue(25364);
				break;
            // 장비효과
            case UIText.EquipBonus:
				// EquipBonus and EquipmentEquipBonus are different members with the adjacent ids
				// 8514 and 8515. Swapping which member a screen uses changes which entry it shows.
				key = GetStringAtValue(8514);
				break;
			case UIText.EquipmentEquipBonus:
				key = GetStringAtValue(8515);
				break;
            // 장비 비교
			case UIText.EquipComparison:
                key = GetStringAtValue(25365);
				break;
			// 장착하기
			case UIText.EquipTakeOn:
                key = GetStringAtValue(25366);
				break;
			// 장착중인 영웅
			case UIText.EquipWearedHero:
                key = GetStringAtValue(25367);
				break;
			// 장착중
			case UIText.EquipWeared:
                key = GetStringAtValue(25368);
				break;
			case UIText.EquipSelected:
                key = GetStringAtValue(25369);
				break;
			// 장비정보
			case UIText.EquipDetailInfo:
				key = GetStringAtValue(25376);
				break;
			case UIText.EquipUpgrade:
				key = GetStringAtValue(8962);
                break;
            // 승급
            case UIText.GradeUPIngradient:
                key = GetStringAtValue(25378);
                break;
            case UIText.GradeUPBefore:
				key = GetStringAtValue(25379);
				break;
			case UIText.GradeUPAfter:
				key = GetStringAtValue(25380);
				break;
            // 편성
            case UIText.CommonAttackTeam:
                // CommonAttackTeam uses 25381 and PVPAttackTeam uses 25383. They read different
                // entries, so text edited for one team screen does not appear on the other.
                key = GetStringAtValue(25381);
                break;
            // PVP
            // 타이틀
            case UIText.PVPTitle:
				key = GetStringAtValue(25382);
				break;
            // 공격덱 편성
            case UIText.PVPAttackTeam:
                key = GetStringAtValue(25383);
                break;
			case UIText.PVPWholeRanking:
				key = GetStringAtValue(25384);
				break;
			case UIText.PVPFriendRanking:
				key = GetStringAtValue(25385);
				break;
			// 친구 찾기
			case UIText.PVPFindFriend:
				key = GetStringAtValue(25392);
				break;
			case UIText.PVPBattleHistory:
				key = GetStringAtValue(25393);
				break;
			case UIText.PVPReward:
				key = GetStringAtValue(25394);
				break;
			case UIText.PVPGetReward:
				key = GetStringAtValue(25395);
				break;
			case UIText.PVPComposeTeam:
				key = GetStringAtValue(25396);
				break;
			case UIText.PVPStart:
				key = GetStringAtValue(25397);
				break;
			case UIText.PVPTotalBattleCount:
				key = GetStringAtValue(25398);
				break;
			case UIText.PVPWinBattleCount:
				key = GetStringAtValue(25399);
				break;
			case UIText.PVPLoseBattleCount:
				key = GetStringAtValue(25400);
				break;
			case UIText.PVPWinBattleRate:
				key = GetStringAtValue(25401);
				break;
			case UIText.PVPBattleWin:
				key = GetStringAtValue(25408);
				break;
			case UIText.PVPBattleLose:
                key = GetStringAtValue(25409);
				break;
			case UIText.PVPStamina:
                key = GetStringAtValue(25410);
				break;
			case UIText.PVPOffense:
                key = GetStringAtValue(25411);
				break;
			case UIText.PVPDefense:
                key = GetStringAtValue(25412);
				break;
            case UIText.PVPShowOnlyRevenge:
                key = GetStringAtValue(25413);
                break;
			case UIText.PVPViewRewardTitle:
				key = GetStringAtValue(25414);
				break;
			case UIText.PVPRankingReward:
				key = GetStringAtValue(25415);
				break;
			case UIText.PVPJoinReward:
				key = GetStringAtValue(25416);
				break;
			case UIText.PVPGetRewardTitle:
				key = GetStringAtValue(25417);
				break;
			case UIText.PVPRankingRewardMyInfo:
				key = GetStringAtValue(25424);
				break;
			case UIText.PVPJoinRewardMyInfo:
				key = GetStringAtValue(25425);
				break;
			case UIText.PVPLowestAdvantage:
				// The five advantage members map to five separate ids, 25426 to 25430. GetString
				// has no notion of their order, so any ranking among them belongs to the caller or
				// the enum, not to this method.
				key = GetStringAtValue(25426);
				break;
			case UIText.PVPBelowNormalAdvantage:
				key = GetStringAtValue(25427);
				break;
			case UIText.PVPNormalAdvantage:
				key = GetStringAtValue(25428);
				break;
			case UIText.PVPAboveNormalAdvantage:
				key = GetStringAtValue(25429);
				break;
			case UIText.PVPHighestAdvantage:
				key = GetStringAtValue(25430);
				break;
			case UIText.PVPRankLabel:
				key = GetStringAtValue(25431);
				break;
			case UIText.PVPBattleHistoryLabel:
				key = GetStringAtValue(25432);
				break;
			case UIText.HonourPoint:
				key = GetStringAtValue(25433);
				break;
			case UIText.RankInteger:
				// RankInteger, ScoreInteger and FrequencyInteger return only the table text. The
				// rank, score or count itself is never passed in, so it has to be combined with
				// the result by the caller.
				key = GetStringAtValue(25440);
                break;
            case UIText.ScoreInteger:
                key = GetStringAtValue(25441);
                break;
            case UIText.FrequencyInteger:
                key = GetStringAtValue(25442);
                break;
            case UIText.SortChange:
                key = GetStringAtValue(25443);
                break;
            case UIText.SortTitle:
                key = GetStringAtValue(25444);
                break;
            case UIText.ScrollToTop:
                key = GetStringAtValue(25445);
                break;
            case UIText.CommonNeedCondition:
                key = GetStringAtValue(25446);
                break;
            case UIText.CommonIndex1:
                // CommonIndex1 to CommonIndex5 are five separate cases, not values computed from a
                // number. Asking for a sixth index needs both a new enum member and a new case
                // here; without the case, the new member falls to default and returns an empty
                // string.
                key = GetStringAtValue(25447);
                break;
            case UIText.CommonIndex2:
                key = GetStringAtValue(25448);
                break;
            case UIText.CommonIndex3:
                key = GetStringAtValue(25449);
                break;
            case UIText.CommonIndex4:
                key = GetStringAtValue(25456);
                break;
            case UIText.CommonIndex5:
                key = GetStringAtValue(25457);
                break;
            case UIText.CommonRemodel:
                key = GetStringAtValue(25458);
                break;
            case UIText.CommonResult:
                key = GetStringAtValue(25459);
                break;
            case UIText.CommonDetailInfo:
            	// CommonDetailInfo passes 26934, while CommonMonsterInfo later passes 26933. These
            	// two nearby ids are each used once, so editing either entry affects only its own
            	// member.
            	key = GetStringAtValue(26934);
                break;
            case UIText.CommonMove:
                // CommonMove passes 25461, and AchievementGoMenu further down passes the same id.
                // The two buttons share one table entry.
                key = GetStringAtValue(25461);
                break;
			case UIText.OpenPotentail:
				key = GetStringAtValue(25462);
				break;
            case UIText.CommonInfo:
                key = GetStringAtValue(25463);
                break;
            case UIText.CommonStat:
                key = GetStringAtValue(25464);
                break;
            case UIText.CommonAdvantageTile:
                key = GetStringAtValue(25465);
                break;
            case UIText.CommonFriendly:
                key = GetStringAtValue(25472);
                break;
            case UIText.CommonWear:
                key = GetStringAtValue(25473);
                break;
            case UIText.CommonUnset:
            	// CommonUnset uses 26259 among the 2547x cases. It is another case whose id does
            	// not follow its neighbours.
            	key = GetStringAtValue(26259);
            	break;
            case UIText.CommonAttackRange:
                key = GetStringAtValue(25474);
                break;
            case UIText.CommonCastRange:
                key = GetStringAtValue(25475);
                break;
            case UIText.CommonTarget:
                key = GetStringAtValue(25476);
                break;
            // 파견
            case UIText.Expedition:
                key = GetStringAtValue(25477);
                break;
            case UIText.ExpeditionRegionReward:
                key = GetStringAtValue(25478);
                break;
            case UIText.Mercanery:
                // Mercanery and MyMercanery use the member names exactly as the enum declares
                // them. A reference must match the enum spelling, or the case will not compile.
                key = GetStringAtValue(25479);
                break;
            case UIText.MyMercanery:
                key = GetStringAtValue(25480);
                break;
            case UIText.ExpeditionEmptyMercanery:
				key = GetStringAtValue(25481);
				break;
			case UIText.ExpeditionShouldChoiceMercanery:
				key = GetStringAtValue(25488);
				break;
			case UIText.ExpeditionSetMercanery:
				key = GetStringAtValue(25489);
				break;
			case UIText.ExpeditionChangeMercanery:
				key = GetStringAtValue(25490);
				break;
			case UIText.ExpeditionExplainMercanery:
				key = GetStringAtValue(25491);
				break;
			case UIText.ExpeditionRewardDefaultTime:
				key = GetStringAtValue(25492);
				break;
			case UIText.ExpeditionRewardAddExplain:
				key = GetStringAtValue(25493);
				break;
			case UIText.ExpeditionRewardDiscoverArtifact:
				key = GetStringAtValue(25494);
				break;
			case UIText.ExpeditionListWaiting:
				key = GetStringAtValue(25495);
				break;
			case UIText.ExpeditionListLetItGo:
				key = GetStringAtValue(25496);
				break;
			case UIText.ExpeditionListFinish:
				key = GetStringAtValue(25497);
				break;
			case UIText.ExpeditionListOrganize:
				key = GetStringAtValue(25600);
				break;
			case UIText.ExpeditionListFinishImmediately:
				key = GetStringAtValue(25601);
				break;
			case UIText.ExpeditionListGetReward:
				key = GetStringAtValue(25602);
				break;
			case UIText.ExpeditionListOpenSlot:
				key = GetStringAtValue(25603);
				break;
			case UIText.ExpeditionLevelNormalReward:
				key = GetStringAtValue(25604);
				break;
			case UIText.ExpeditionLevelPlusReward:
				key = GetStringAtValue(25605);
				break;
			case UIText.ExpeditionLevelRedueImmediately:
				key = GetStringAtValue(25606);
				break;
			case UIText.ExpeditionLevelSlotCount:
				key = GetStringAtValue(25607);
				break;
            case UIText.ExpeditionLevelDicoverRate:
                // ExpeditionLevelDicoverRate uses 26727 inside a block of 256xx ids. Its position
                // between the slot count and upgrade cases does not reflect its id.
                key = GetStringAtValue(26727);
                break;
			case UIText.ExpeditionLevelUpgrade:
				key = GetStringAtValue(25608);
				break;
			case UIText.ExpeditionLevelAskUpgrade:
				key = GetStringAtValue(25609);
				break;
			case UIText.ExpeditionStart:
				key = GetStringAtValue(25616);
				break;
			case UIText.ExpeditionRequiredTime:
				key = GetStringAtValue(25617);
				break;
			case UIText.ExpeditionRewardFriendMercanery1:
				// The four friend-mercenary reward members, 1, 21, 22 and 3, take ids 25618 to
				// 25621 in that order. The suffixes are part of the member names, and GetString
				// does not parse them.
				key = GetStringAtValue(25618);
				break;
			case UIText.ExpeditionRewardFriendMercanery21:
				key = GetStringAtValue(25619);
				break;
			case UIText.ExpeditionRewardFriendMercanery22:
				key = GetStringAtValue(25620);
				break;
			case UIText.ExpeditionRewardFriendMercanery3:
				key = GetStringAtValue(25621);
				break;
			case UIText.ExpeditionRewardCompleteExplain:
				key = GetStringAtValue(25622);
				break;
			case UIText.ExpeditionRewardComplete:
				key = GetStringAtValue(25623);
				break;
			case UIText.ExpeditionOrganizeTitle:
				key = GetStringAtValue(25624);
				break;
			case UIText.ExpeditionOrganizeMapInfo:
				key = GetStringAtValue(25625);
				break;
			case UIText.ExpeditionOrganizeAutoSelect:
				// ExpeditionOrganizeAutoSelect and ExpeditionOrganizeMercenaryCount use 9015 and
				// 9017, not ids from the 256xx run of the organize screen.
				// ExpeditionOrganizeMyHero returns to 25633.
				key = GetStringAtValue(9015);
				break;
			case UIText.ExpeditionOrganizeMercenaryCount:
				key = GetStringAtValue(9017);
				break;
			case UIText.ExpeditionOrganizeMyHero:
				key = GetStringAtValue(25633);
				break;
			case UIText.ExpeditionRewardNormal:
				key = GetStringAtValue(25634);
				break;
			case UIText.ExpeditionRewardOptainLordEXP:
				key = GetStringAtValue(25635);
				break;
			case UIText.ExpeditionRewardOptainHeroEXP:
				key = GetStringAtValue(25636);
				break;
			case UIText.ExpeditionRewardOptainGold:
				key = GetStringAtValue(25637);
				break;
			case UIText.ExpeditionRewardAdditional:
				key = GetStringAtValue(25638);
				break;
			case UIText.ExpeditionRegionRateExplain:
				key = GetStringAtValue(25639);
				break;
			case UIText.CommonGradeUP:
				key = GetStringAtValue(25640);
				break;
			case UIText.CommonSell:
				key = GetStringAtValue(25641);
				break;
			case UIText.CommonMenu:
				key = GetStringAtValue(25648);
				break;
			case UIText.CommonStrong:
				key = GetStringAtValue(25649);
				break;
			case UIText.CommonPrice:
				key = GetStringAtValue(25650);
				break;
			case UIText.CommonDungeon:
				key = GetStringAtValue(25651);
				break;
			case UIText.VeryGoodPrediction:
				key = GetStringAtValue(25652);
				break;
			case UIText.ExplainGoldenAxe:
				key = GetStringAtValue(25653);
				break;
			case UIText.ExplainAngelShoes:
				key = GetStringAtValue(25654);
				break;
			case UIText.CommonStory:
				key = GetStringAtValue(25655);
				break;
			case UIText.CommonShop:
				key = GetStringAtValue(25656);
				break;
			case UIText.CommonPVP:
				key = GetStringAtValue(25657);
				break;
			case UIText.CommonEnterDungeon:
				key = GetStringAtValue(25664);
				break;
			case UIText.CommonManCount:
				key = GetStringAtValue(25665);
				break;
			case UIText.CommonFind:
				key = GetStringAtValue(25666);
				break;
			case UIText.CommonRefresh:
				key = GetStringAtValue(25667);
				break;
			case UIText.FriendGameFriend:
				key = GetStringAtValue(25668);
				break;
			case UIText.FriendFindFriend:
				key = GetStringAtValue(25669);
				break;
			case UIText.FriendMakeFriend:
				key = GetStringAtValue(25670);
				break;
			case UIText.FriendLeftGiftPoint:
				key = GetStringAtValue(25671);
				break;
			case UIText.FriendFindDefaultText:
				key = GetStringAtValue(25672);
				break;
			case UIText.WaitingAccept:
				key = GetStringAtValue(25673);
				break;
			case UIText.FriendVisitButton:
				key = GetStringAtValue(25680);
				break;
			// 우호적 대전
			case UIText.FriendlyMatchButton:
				// The two friendly match cases, with ids 65556 and 65557, sit between the friend
				// button cases. That placement has no effect, because matching is by value, not by
				// order.
				key = GetStringAtValue(65556);
				break;
			case UIText.FriendlyMatchRewardMessage:
				key = GetStringAtValue(65557);
				break;
			case UIText.FriendRemoveButton:
				key = GetStringAtValue(25681);
				break;
			case UIText.FriendGiftPointButton:
				key = GetStringAtValue(25682);
				break;
			case UIText.FriendAddButton:
				key = GetStringAtValue(25683);
				break;
			case UIText.FriendAcceptButton:
				key = GetStringAtValue(25684);
				break;
			case UIText.FriendRefuseButton:
				key = GetStringAtValue(25685);
				break;
			case UIText.SkillTileOccupyEffect:
				key = GetStringAtValue(25686);
				break;
			case UIText.CommonTurnEnd:
				key = GetStringAtValue(25687);
				break;
			case UIText.CommonBuff:
				key = GetStringAtValue(25688);
				break;
			case UIText.CommonDebuff:
				key = GetStringAtValue(25689);
				break;
			case UIText.CommonChallenge:
				key = GetStringAtValue(25696);
				break;
			case UIText.CommonBattle:
				key = GetStringAtValue(25697);
				break;
			case UIText.CommonEnd:
				key = GetStringAtValue(25698);
				break;
			case UIText.CommonContinue:
				key = GetStringAtValue(25699);
				break;
			case UIText.CommonJobType:
				key = GetStringAtValue(25700);
				break;
			case UIText.CommonTile:
				key = GetStringAtValue(25701);
				break;
			case UIText.CommonDirection:
				key = GetStringAtValue(25702);
				break;
			case UIText.BossAppearTitle:
				key = GetStringAtValue(25703);
				break;
			case UIText.SkillTileHelper:
				key = GetStringAtValue(25704);
				break;
			case UIText.ItemTileHelper:
				key = GetStringAtValue(25705);
				break;
			case UIText.SmallInvenMercenary:
				key = GetStringAtValue(25712);
				break;
			case UIText.SmallInvenExplainExpedition:
				key = GetStringAtValue(25713);
				break;
			case UIText.SmallSelectDungeonMercenary:
				key = GetStringAtValue(25714);
				break;
			case UIText.SmallSelectHero:
				key = GetStringAtValue(25715);
				break;
			case UIText.SmallSelectFriendMercenary:
				key = GetStringAtValue(25716);
				break;
			case UIText.CommonPhase:
				key = GetStringAtValue(25718);
				break;
			case UIText.CommonClear:
				key = GetStringAtValue(25719);
				break;
			case UIText.CommonExit:
				key = GetStringAtValue(25720);
				break;
			case UIText.ReDoInDungeonResult:
				key = GetStringAtValue(25721);
				break;
			case UIText.NextDungeonInDungeonResult:
				key = GetStringAtValue(25728);
				break;
            case UIText.CommonDayHourLeft:
                // The time members, such as CommonDayHourLeft, CommonMinuteEarlier and
                // CommonHourMinute, come back as raw table text. No time value reaches GetString,
                // so any numbers of days, hours or minutes must be inserted by the caller after
                // the call.
                key = GetStringAtValue(26419);
                break;
            case UIText.CommonHourMinuteLeft:
                key = GetStringAtValue(26420);
                break;
            case UIText.CommonMinuteLeft:
                key = GetStringAtValue(26421);
                break;
            case UIText.CommonSecondLeft:
                key = GetStringAtValue(26422);
                break;
            case UIText.CommonDayEarlier:
				key = GetStringAtValue(25729);
				break;
			case UIText.CommonHourEarlier:
				key = GetStringAtValue(25730);
				break;
			case UIText.CommonMinuteEarlier:
				key = GetStringAtValue(25731);
				break;
			case UIText.CommonLongTimeAgo:
				key = GetStringAtValue(25732);
				break;
            case UIText.CommonHourMinute:
                key = GetStringAtValue(26423);
                break;
            case UIText.CommonDay:
                key = GetStringAtValue(26424);
                break;
            case UIText.CommonHour:
				key = GetStringAtValue(25733);
				break;
			case UIText.CommonHourElapsed:
				key = GetStringAtValue(25734);
				break;
			case UIText.CommonMinute:
				key = GetStringAtValue(25735);
				break;
			case UIText.CommonSecond:
				key = GetStringAtValue(25736);
				break;
            case UIText.CommonCountUnit:
                key = GetStringAtValue(25737);
                break;
            case UIText.CommonLeftTime:
				key = GetStringAtValue(25744);
				break;
            case UIText.CommonEntry:
                key = GetStringAtValue(26425);
                break;
            case UIText.CommonEntryTommorow:
                key = GetStringAtValue(26432);
                break;
            case UIText.CommonNoEntry:
                key = GetStringAtValue(26433);
                break;
            case UIText.CommonSelectButton:
				// CommonSelectButton, CommonSelectedButton and CommonDisableButton map to 25745,
				// 25746 and 25747. A button that changes state needs a new GetString call with the
				// matching member each time, because the result is not tied to any state.
				key = GetStringAtValue(25745);
				break;
			case UIText.CommonSelectedButton:
				key = GetStringAtValue(25746);
				break;
			case UIText.CommonDisableButton:
				key = GetStringAtValue(25747);
				break;
			case UIText.CommonMission:
				key = GetStringAtValue(25748);
				break;
			case UIText.AllDiedInMainMission:
				key = GetStringAtValue(25749);
				break;
			case UIText.TurnOverInMainMission:
				key = GetStringAtValue(25750);
				break;
			case UIText.CommonLordGauge:
				key = GetStringAtValue(25751);
				break;
            // 대륙 클리어 이벤트
			case UIText.RemainContinentClear:
				// RemainContinentClear and AllClearContinent use 25752 and 25753. RecoveryGene,
				// under the same header, jumps to 26195.
				key = GetStringAtValue(25752);
				break;
			case UIText.AllClearContinent:
				key = GetStringAtValue(25753);
				break;
			case UIText.RecoveryGene:
				key = GetStringAtValue(26195);
				break;

            case UIText.CommonConquerState:
            	key = GetStringAtValue(25856);
            	break;
             case UIText.CommonLordSkill:
                key = GetStringAtValue(25857);
                break;
             case UIText.LordMenuUpgradePlus:
                key = GetStringAtValue(25858);
                break;
             case UIText.CommonApply:
                key = GetStringAtValue(25859);
                break;
            case UIText.CommonBonus:
                key = GetStringAtValue(25860);
                break;
            case UIText.CommonMailFriendshipBox:
                // The three mailbox names use 8337, 8338 and 8339, in the same order as their
                // cases. The cases around them stay in the 258xx range.
                key = GetStringAtValue(8337);
                break;
            case UIText.CommonMailBox:
                key = GetStringAtValue(8338);
                break;
            case UIText.CommonMailEventBox:
                key = GetStringAtValue(8339);
                break;
            case UIText.LordMenuLackMasteryTotalPoint:
                key = GetStringAtValue(25862);
                break;
            case UIText.LordMenuNeedMasterRequireMastery:
            	key = GetStringAtValue(25863);
            	break;
            case UIText.LordLevelUPTitle:
                key = GetStringAtValue(25864);
                break;
            case UIText.GetStaminaAsLordLevelUP:
                key = GetStringAtValue(25865);
                break;
                
            case UIText.GetMasteryPointAsLordLevelUP:
                key = GetStringAtValue(25872);
                break;
            case UIText.FullStaminaAsLordLevelUP:
                key = GetStringAtValue(25873);
                break;
            case UIText.LordMenuDoYouUpgradeMastery:
                key = GetStringAtValue(25874);
                break;
            case UIText.PotentailRemodel:
                key = GetStringAtValue(25875);
                break;
            case UIText.BackToBeforeButtonTitile:
                key = GetStringAtValue(25876);
                break;
            case UIText.SelectToAfterButtonTitle:
                key = GetStringAtValue(25877);
                break;
            case UIText.BeforePotentialTitle:
                key = GetStringAtValue(25878);
                break;
            case UIText.AfterPotentialTitle:
                key = GetStringAtValue(25879);
                break;
            case UIText.UpgradeLordSkill:
                key = GetStringAtValue(25880);
                break;
            case UIText.OpenChallengeTitle:
                key = GetStringAtValue(25881);
                break;
            case UIText.OpenChallengeAsIndex:
                // OpenChallengeAsIndex returns plain text for 25888 and takes no index argument.
                // Any index shown with it comes from the caller.
                key = GetStringAtValue(25888);
                break;
            case UIText.OptionTitle:
            	key = GetStringAtValue(25890);
                break;
            case UIText.OptionGameVersionTitle:
            	key = GetStringAtValue(25891);
                break;
            case UIText.LordMenuMasteryEffect:
				key = GetStringAtValue(25892);
				break;
            case UIText.BuffDebuffInfo:
				key = GetStringAtValue(25893);
				break;
            case UIText.SkillDetailInfo:
				key = GetStringAtValue(25894);
				break;
            case UIText.EmmuneInfo:
				key = GetStringAtValue(25895);
				break;
            case UIText.GetRewardRecieve:
				key = GetStringAtValue(25896);
				break;
            case UIText.SubScenaioStoryView:
                key = GetStringAtValue(25897);
                break;
            case UIText.SubScenarioPossible:
                key = GetStringAtValue(25904);
                break;
            case UIText.SubScenaioReView:
                key = GetStringAtValue(25905);
                break;
            case UIText.SubScenarioProgress:
                key = GetStringAtValue(25906);
                break;
            case UIText.NeedReStartBecauseNewLanguage:
                // NeedReStartBecauseNewLanguage only fetches text for 25907. GetString itself
                // changes no language setting and triggers nothing.
                key = GetStringAtValue(25907);
                break;
            case UIText.SearchDungeon:
                key = GetStringAtValue(25908);
                break;
			case UIText.GetRewardLordSkill:
				// The GetReward members mostly use 25909 to 25920, but GetRewardItem uses 8546 and
				// GetRewardGene uses 77845. A reward list built from these members mixes entries
				// from widely separated ids.
				key = GetStringAtValue(25909);
				break;
			case UIText.GetRewardGold:
				key = GetStringAtValue(25910);
				break;
			case UIText.GetRewardManastone:
				key = GetStringAtValue(25911);
				break;
			case UIText.GetRewardMonster:
				key = GetStringAtValue(25912);
				break;
			case UIText.GetRewardCash:
				key = GetStringAtValue(25913);
				break;
			case UIText.GetRewardEquipment:
				key = GetStringAtValue(25920);
				break;
			case UIText.GetRewardItem:
				key = GetStringAtValue(8546);
				break;
			case UIText.GetRewardGene:
				key = GetStringAtValue(77845);
				break;
			case UIText.GettingEXP:
				key = GetStringAtValue(25921);
				break;
			case UIText.CurrentEXP:
				key = GetStringAtValue(25922);
				break;
			case UIText.AfterComposeLevel:
				key = GetStringAtValue(25923);
				break;
			case UIText.ComposeEXP:
				key = GetStringAtValue(25924);
				break;
			case UIText.ComposeIngredient:
				key = GetStringAtValue(25925);
				break;
			case UIText.CellPriceGold:
				key = GetStringAtValue(25926);
				break;
			case UIText.ClearReward:
				key = GetStringAtValue(25927);
				break;
			case UIText.ComposeReulst:
				key = GetStringAtValue(25928);
				break;
			case UIText.ManaStoneHaved:
				key = GetStringAtValue(25929);
				break;
            case UIText.PotentialSlotLevelUp:
				key = GetStringAtValue(26114);
				break;
            case UIText.PotentialSlotLevelUpButton:
				key = GetStringAtValue(26115);
				break;
            case UIText.PotentialSlotPhase:
				key = GetStringAtValue(26116);
				break;
            // 채팅
            case UIText.ChattingTitle:
				key = GetStringAtValue(25936);
				break;
            case UIText.ChattingInput:
				key = GetStringAtValue(25937);
				break;
            case UIText.ChattingSend:
				key = GetStringAtValue(25938);
				break;
			case UIText.ChattingChannelChangeTitle:
				key = GetStringAtValue(25939);
				break;
			case UIText.ChattingChannelChangeDesc:
				key = GetStringAtValue(25940);
				break;
			case UIText.ChattingChannelInput:
				key = GetStringAtValue(25941);
				break;
			case UIText.ChattingChannel:
				key = GetStringAtValue(25942);
				break;
			case UIText.ChattingJoinGuideMessage:
				key = GetStringAtValue(25943);
				break;
			case UIText.ChattingLeaveGuideMessage:
				key = GetStringAtValue(25944);
				break;
			case UIText.TurnWarning:
				key = GetStringAtValue(25945);
				break;
			case UIText.TurnNotice:
				key = GetStringAtValue(25952);
				break;
			case UIText.OpponentFirstTurnNotice:
				// OpponentFirstTurnNotice uses 38434, while TurnWarning and TurnNotice just above
				// it use 25945 and 25952.
				key = GetStringAtValue(38434);
			    break;
			case UIText.RebirthMaterialForCreatures:
				// The four rebirth material members, for creatures, rock, scissors and paper, map
				// to 25953 to 25956. Each is picked by its member, so GetString never converts a
				// material kind into an id by arithmetic.
				key = GetStringAtValue(25953);
				break;
			case UIText.RebirthMaterialForRock:
				key = GetStringAtValue(25954);
				break;
			case UIText.RebirthMaterialForScissors:
				key = GetStringAtValue(25955);
				break;
			case UIText.RebirthMaterialForPaper:
				key = GetStringAtValue(25956);
				break;
			case UIText.CommonSelectSell:
				key = GetStringAtValue(25957);
				break;
			case UIText.CommonConditionSell:
				key = GetStringAtValue(25958);
				break;
			case UIText.CommonLevelUp:
				key = GetStringAtValue(25959);
				break;
			case UIText.CommonRecommendedHero:
				key = GetStringAtValue(26434);
				break;
			case UIText.CommonFreeCost:
				key = GetStringAtValue(26435);
				break;
			case UIText.ConditionSellEquipmentDesc:
				key = GetStringAtValue(25960);
				break;
			case UIText.ConditionSellEquipmentExceptionDesc:
				key = GetStringAtValue(25961);
				break;
			case UIText.ConditionSellMosnterDesc:
				key = GetStringAtValue(25968);
				break;
			case UIText.ConditionSellMonsterExceptionDesc:
				key = GetStringAtValue(25969);
				break;
			case UIText.ConditionSellCount:
				key = GetStringAtValue(25970);
				break;
			case UIText.SelectSellEquipmentConfirm:
				// SelectSellEquipmentConfirm uses 8597, and the two monster confirmations use 8601
				// and 8600, the warning taking the lower id. The condition-based confirmations
				// stay in the 2597x range.
				key = GetStringAtValue(8597);
				break;
			case UIText.ConditionSellEquipmentConfirm:
				key = GetStringAtValue(25972);
				break;
			case UIText.SelectSellMonsterConfirm:
				key = GetStringAtValue(8601);
				break;
			case UIText.SelectSellMonsterConfirmWarning:
				key = GetStringAtValue(8600);
				break;
			case UIText.ConditionSellMonsterConfirm:
				key = GetStringAtValue(25974);
				break;
			case UIText.ConditionSellEquipmentGradeCount:
				key = GetStringAtValue(25975);
				break;
			case UIText.ConditionSellMonsterLevelCount:
				key = GetStringAtValue(25976);
				break;
			case UIText.ScenarioTitle:
				key = GetStringAtValue(25977);
				break;
            case UIText.LostIslandTitle:
				key = GetStringAtValue(25984);
				break;
			case UIText.CellNotSelectItem:
				key = GetStringAtValue(25985);
				break;
			case UIText.ForsterTitle:
				// The Forster cases pair a button text with a description for each feature, from
				// 25986 to 26004. Changing a feature's button leaves its description untouched
				// because every member looks up alone.
				key = GetStringAtValue(25986);
				break;
			case UIText.ForsterDungeonBoardButtonText:
				key = GetStringAtValue(25987);
				break;
			case UIText.ForsterDungeonBoardDesc:
				key = GetStringAtValue(25988);
				break;
			case UIText.ForsterPotentialButtonText:
				key = GetStringAtValue(25989);
				break;
			case UIText.ForsterPotentialDesc:
				key = GetStringAtValue(25990);
				break;
			case UIText.ForsterEXPComposeButtonText:
				key = GetStringAtValue(25991);
				break;
			case UIText.ForsterEXPComposeDesc:
				key = GetStringAtValue(25992);
				break;
			case UIText.ForsterRebirthButtonText:
				key = GetStringAtValue(25993);
				break;
			case UIText.ForsterRebirthDesc:
				key = GetStringAtValue(26000);
				break;
			case UIText.ForsterEquipSetButtonText:
				key = GetStringAtValue(26001);
				break;
			case UIText.ForsterEquipSetDesc:
				key = GetStringAtValue(26002);
				break;
			case UIText.ForsterEquipGradeUPButtonText:
				key = GetStringAtValue(26003);
				break;
			case UIText.ForsterEquipGradeUPDesc:
				key = GetStringAtValue(26004);
				break;
			case UIText.ForsterOKButtonText:
				// ForsterOKButtonText passes 26005, the id GoNow also passes near the top of the
				// switch, so both show the same text.
				key = GetStringAtValue(26005);
				break;
			case UIText.ForsterNontSelectButtonDesc:
				key = GetStringAtValue(26006);
				break;
			case UIText.BoardReadMore:
				// BoardReadMore passes 26008, shared with PVPMoreRanking further down. A board
				// button and a ranking button therefore read one entry.
				key = GetStringAtValue(26008);
				break;
			case UIText.BoardBlindContent:
				// BoardBlindContent and the report members use 8516 and 8547 to 8550, while
				// DungeonBoardInputDefaultText returns to 26007. A report reason passed as a
				// member gives back only its own label.
				key = GetStringAtValue(8516);
				break;
            case UIText.BoardReportTitle:
                key = GetStringAtValue(8547);
                break;
			case UIText.BoardReportWrongContent:
				key = GetStringAtValue(8548);
				break;
			case UIText.BoardReportAdsContent:
				key = GetStringAtValue(8549);
				break;
			case UIText.BoardReportSlangContent:
				key = GetStringAtValue(8550);
				break;
			case UIText.DungeonBoardInputDefaultText:
				key = GetStringAtValue(26007);
				break;
			case UIText.HeroBoardInputDefaultText:
				key = GetStringAtValue(24983);
				break;
			case UIText.GameStageBasicGameStart:
				key = GetStringAtValue(26009);
				break;
			case UIText.GameStageBossGameStart:
				key = GetStringAtValue(26112);
				break;
			case UIText.GameStageBossStageTitle:
				key = GetStringAtValue(26113);
				break;
			// 장비교체
			case UIText.EquipChange:
				key = GetStringAtValue(26145);
				break;

			case UIText.MenuNotifyN:
				key = GetStringAtValue(26146);
				break;
			case UIText.GeneName:
				key = GetStringAtValue(26147);
				break;
			case UIText.ClearRegionClearTitle:
				key = GetStringAtValue(26148);
				break;
			case UIText.ClearRegionChapter:
				key = GetStringAtValue(26149);
				break;
			case UIText.OptionBasicTableTitle:
				key = GetStringAtValue(26150);
				break;
			case UIText.OptionETCTableTitle:
				key = GetStringAtValue(26151);
				break;
			case UIText.OptionToggleNo:
				// OptionToggleNo, OptionToggleOk and OptionToggleRe use 26152, 26153 and 26160.
				// Later, OptionToggleOne and OptionToggleRoop use 25120 and 25121, in a separate
				// part of the switch.
				key = GetStringAtValue(26152);
				break;
			case UIText.OptionToggleOk:
				key = GetStringAtValue(26153);
				break;
			case UIText.OptionToggleRe:
				key = GetStringAtValue(26160);
				break;
			case UIText.OptionSoundTitle:
				key = GetStringAtValue(26161);
				break;
			case UIText.OptionSoundBGMTitle:
				key = GetStringAtValue(26162);
				break;
			case UIText.OptionSoundEffectTitle:
				key = GetStringAtValue(26163);
				break;
			case UIText.OptionShakeTitle:
				key = GetStringAtValue(26164);
				break;
			case UIText.OptionPushTitle:
				key = GetStringAtValue(26165);
				break;
			case UIText.OptionScenarioTitle:
				key = GetStringAtValue(26166);
				break;
			case UIText.OptionCommunityTitle:
				key = GetStringAtValue(26167);
				break;
			case UIText.OptionGameInquiryTitle:
				key = GetStringAtValue(26168);
				break;
			case UIText.OptionLogoutTitle:
				key = GetStringAtValue(26169);
				break;
			case UIText.OptionAccountLinkTitle:
				key = GetStringAtValue(26176);
				break;
			case UIText.OptionAccountAlertDesc:
				key = GetStringAtValue(26177);
				break;
			case UIText.LordMenuUpgradeMinus:
				key = GetStringAtValue(26178);
				break;
			case UIText.LordMasteryPurchaseTitle:
				key = GetStringAtValue(26436);
				break;
			case UIText.LordMasteryPurchaseExplain:
				key = GetStringAtValue(26243);
				break;
			case UIText.LordMasteryPurchasePoint:
				key = GetStringAtValue(26437);
				break;
			case UIText.CouponTitle:
				key = GetStringAtValue(26179);
				break;
			case UIText.CouponDesc:
				key = GetStringAtValue(26180);
				break;
			case UIText.ChattingChannelJoin:
				key = GetStringAtValue(26181);
				break;
			case UIText.LoadingWaitDesc:
				key = GetStringAtValue(26182);
				break;
			case UIText.OptionWeatherTitle:
				key = GetStringAtValue(26438);
				break;
			case UIText.ClearNextStoryTitle:
				key = GetStringAtValue(26439);
				break;
			case UIText.ClearEndChapterDesc:
				key = GetStringAtValue(26440);
				break;
			case UIText.ClearStartChapterDesc:
				key = GetStringAtValue(26441);
				break;
			case UIText.WorldMapEventTitle:
				key = GetStringAtValue(26448);
				break;

			case UIText.PVPOffenseHistoryEmpty:
				// The PVP history and season cases use 65537 to 65541. Each is a single lookup
				// with no check of the current season or history.
				key = GetStringAtValue(65537);
			    break;
			case UIText.PVPDefenseHistoryEmpty:
				key = GetStringAtValue(65538);
			    break;
			case UIText.PVPNotice:
				key = GetStringAtValue(65539);
			    break;
			case UIText.PVPSeasonOff:
				key = GetStringAtValue(65540);
			    break;
			case UIText.PVPNewSeasonOpen:
				key = GetStringAtValue(65541);
			    break;
			case UIText.ClearRegiondProlog:
				key = GetStringAtValue(26449);
			    break;
			case UIText.ThisIsSkillTile:
				key = GetStringAtValue(26450);
			    break;
			case UIText.ReplayScenarioDungeon:
				key = GetStringAtValue(26451);
			    break;
			case UIText.PVPMyRankLabel:
				key = GetStringAtValue(26452);
			    break;
			case UIText.PVPVisit:
				key = GetStringAtValue(26453);
			    break;
			case UIText.PVPNextMatching:
				key = GetStringAtValue(26454);
			    break;
			case UIText.PrevHonourPoint:
				key = GetStringAtValue(26455);
			    break;
			case UIText.AcquiredHonourPoint:
				key = GetStringAtValue(26456);
			    break;
			case UIText.CurHonourPoint:
				key = GetStringAtValue(26457);
			    break;
			case UIText.CommonPowerPoint:
				key = GetStringAtValue(26464);
				break;
			case UIText.CommonHr:
				key = GetStringAtValue(26465);
				break;
			case UIText.CommonCar:
				key = GetStringAtValue(26466);
				break;
			case UIText.CommonCadr:
				key = GetStringAtValue(26467);
				break;
			case UIText.CommonManaRegen:
				key = GetStringAtValue(26468);
				break;
			case UIText.PowerPointDetailPopup:
				key = GetStringAtValue(26469);
				break;
			case UIText.MonsterInventoryTip:
				key = GetStringAtValue(26470);
				break;
			case UIText.CommonTurn:
				key = GetStringAtValue(26471);
				break;
            case UIText.CommonYourTurn:
                key = GetStringAtValue(77911);
                break;
            case UIText.CommonEnemyTurn:
                key = GetStringAtValue(77912);
                break;
            case UIText.OpenMissionDesc:
				key = GetStringAtValue(26213);
				break;
			case UIText.EquipBelongWear:
				key = GetStringAtValue(26472);
				break;
			case UIText.EquipBelongNotWear:
				key = GetStringAtValue(26473);
				break;
			case UIText.EquipBelongDestory:
				key = GetStringAtValue(26480);
				break;
			case UIText.EquipFree:
				key = GetStringAtValue(26481);
				break;
			case UIText.EquipDoChangeNBtoB:
				// The four EquipDoChange members cover each pairing of NB and B. Three use 26482,
				// 26483 and 26484, and EquipDoChangeNBtoNB uses 25220. The caller picks the member
				// for the pairing it needs.
				key = GetStringAtValue(26482);
				break;
			case UIText.EquipDoChangeNBtoNB:
				key = GetStringAtValue(25220);
				break;
			case UIText.EquipDoChangeBtoNB:
				key = GetStringAtValue(26483);
				break;
			case UIText.EquipDoChangeBtoB:
				key = GetStringAtValue(26484);
				break;
			case UIText.CommandMissionLevel:
				key = GetStringAtValue(26485);
				break;
			case UIText.CommandMissionStrategy:
				key = GetStringAtValue(26486);
				break;
			case UIText.AttackTeamSet:
				key = GetStringAtValue(26487);
				break;
			case UIText.DungeonStart:
				key = GetStringAtValue(26488);
				break;
			case UIText.MainMissionShortDesc:
				key = GetStringAtValue(26489);
				break;
			case UIText.RecruitInfo:
				key = GetStringAtValue(26496);
				break;
			case UIText.RecruitShop:
				key = GetStringAtValue(26497);
				break;
			case UIText.RecruitDontKnow:
				key = GetStringAtValue(26498);
				break;
			case UIText.RecruitScenario:
				key = GetStringAtValue(26499);
				break;
			case UIText.LockAttackTeamMember2:
				// Each attack team slot lock member has its own case and id, from 26214 to 26217.
				// The slot number is not passed in, so callers pass the member that matches the
				// slot.
				key = GetStringAtValue(26214);
				break;
			case UIText.LockAttackTeamMember3:
				key = GetStringAtValue(26215);
				break;
			case UIText.LockAttackTeamMember4:
				key = GetStringAtValue(26216);
				break;
			case UIText.LockAttackTeamMember5:
				key = GetStringAtValue(26217);
				break;
			case UIText.RewardFirstText:
				key = GetStringAtValue(26500);
				break;
			case UIText.RewardMissionText:
				key = GetStringAtValue(26501);
				break;
			case UIText.OptionAccountLinkCompleteTitle:
				key = GetStringAtValue(26502);
				break;
			case UIText.DimensionAttackTeam:
				key = GetStringAtValue(26503);
				break;
			case UIText.DimensionRematchingStage:
				key = GetStringAtValue(26504);
				break;
			case UIText.DimensionStartGame:
				key = GetStringAtValue(26505);
				break;
			case UIText.OptionDropOutDesc:
				// OptionDropOutDesc passes 26512, the same id WithdrawExplain passes later. The
				// drop-out screen and the withdraw text read one shared entry.
				key = GetStringAtValue(26512);
				break;
			case UIText.OptionDropOutAlertDesc:
				key = GetStringAtValue(26513);
				break;
			case UIText.Costume:
				key = GetStringAtValue(26514);
				break;
			case UIText.CostumeShowWeapon:
				key = GetStringAtValue(26515);
				break;
			case UIText.CostumeLordCostumeExplain:
				// CostumeLordCostumeExplain, CostumeCostumeExplain, CostumeStatPopupTitle and
				// CostumeStatLordExplain use 26261, 8851, 8852 and 77895. These four ids are
				// spread far apart even though the cases are adjacent.
				key = GetStringAtValue(26261);
				break;
			case UIText.CostumeCostumeExplain:
				key = GetStringAtValue(8851);
				break;
			case UIText.CostumeStatPopupTitle:
				key = GetStringAtValue(8852);
				break;
			case UIText.CostumeStatLordExplain:
				key = GetStringAtValue(77895);
				break;
			
			case UIText.AchievementPoint:
				// The achievement category members use 26516 to 26521 and then 26624 for
				// AchievementMisc. The matching AchievementNotifyTag members later use a separate
				// set, 25145 to 25156, so a category and its tag never share text.
				key = GetStringAtValue(26516);
				break;
			case UIText.AchievementDaily:
				key = GetStringAtValue(26517);
				break;
			case UIText.AchievementDungeon:
				key = GetStringAtValue(26518);
				break;
			case UIText.AchievementBattle:
				key = GetStringAtValue(26519);
				break;
			case UIText.AchievementHero:
				key = GetStringAtValue(26520);
				break;
			case UIText.AchievementEnchant:
				key = GetStringAtValue(26521);
				break;
			case UIText.AchievementMisc:
				key = GetStringAtValue(26624);
				break;
			case UIText.AccountConnectMessageBox:
				key = GetStringAtValue(26625);
				break;
			case UIText.AttackTeamSave:
				key = GetStringAtValue(26626);
				break;
			case UIText.AttackTeamClear:
				key = GetStringAtValue(26627);
				break;
			case UIText.EquipTakeOff:
				key = GetStringAtValue(26628);
				break;
			case UIText.LaboratoryReceiptTimeGuide:
				key = GetStringAtValue(26629);
				break;
			case UIText.LaboratorCollectionName:
				key = GetStringAtValue(26630);
				break;
			case UIText.LaboratorDrawCutsName:
				key = GetStringAtValue(26631);
				break;
			case UIText.LaboratorReceiptName:
				key = GetStringAtValue(26632);
				break;
			case UIText.LaboratoryFreeButtonText:
				key = GetStringAtValue(26633);
				break;
			case UIText.LaboratoryPayImmediateButtonText:
				key = GetStringAtValue(26640);
				break;
			case UIText.LaboratoryPayAdditionalButtonText:
				key = GetStringAtValue(26641);
				break;
			case UIText.LaboratorPopupLevelText:
				key = GetStringAtValue(26966);
				break;
			case UIText.LaboratorPopupLevelDesc:
				key = GetStringAtValue(26967);
				break;
			case UIText.LaboratorPopupTimeText:
				key = GetStringAtValue(26968);
				break;
			case UIText.LaboratorPopupCollectionAmountText:
				key = GetStringAtValue(26969);
				break;
			case UIText.LaboratorPopupCollectionPaymentText:
				key = GetStringAtValue(26976);
				break;
			case UIText.LaboratorPopupDrawCutsAmountText:
				key = GetStringAtValue(26977);
				break;
			case UIText.LaboratorPopupDrawCutsFreeCountText:
				key = GetStringAtValue(26978);
				break;
			case UIText.LaboratorPopupReceiptAmountText:
				key = GetStringAtValue(26979);
				break;
			case UIText.LaboratorPopupReceiptTime0:
				// LaboratorPopupReceiptTime0 and LaboratorPopupReceiptTime1 are two fixed members
				// with ids 26980 and 26981. There is no numeric parameter that selects between
				// them.
				key = GetStringAtValue(26980);
				break;
			case UIText.LaboratorPopupReceiptTime1:
				key = GetStringAtValue(26981);
				break;
			case UIText.EquipOptionChangeTitle:
				key = GetStringAtValue(26642);
				break;
			case UIText.EquipOptionChangeDesc:
				key = GetStringAtValue(26643);
				break;
			case UIText.EquipOptionChangeButtonTitle:
				key = GetStringAtValue(26644);
				break;
			case UIText.EquipOpenSlotAt2Grade:
				// EquipOpenSlotAt2Grade to EquipOpenSlotAt5Grade take ids 26645 to 26648. Each
				// grade level is its own case rather than one case filled in with a grade.
				key = GetStringAtValue(26645);
				break;
			case UIText.EquipOpenSlotAt3Grade:
				key = GetStringAtValue(26646);
				break;
			case UIText.EquipOpenSlotAt4Grade:
				key = GetStringAtValue(26647);
				break;
			case UIText.EquipOpenSlotAt5Grade:
				key = GetStringAtValue(26648);
				break;
			case UIText.EquipSmelt:
				key = GetStringAtValue(26649);
				break;
			case UIText.CommonSmelt:
				key = GetStringAtValue(26656);
				break;
			case UIText.CommonOptionChange:
				key = GetStringAtValue(26657);
				break;
			case UIText.CommonReturnGame:
				key = GetStringAtValue(26658);
				break;
			case UIText.GameQuit:
				key = GetStringAtValue(26659);
				break;
			case UIText.ScoreTableTitle:
				key = GetStringAtValue(26660);
				break;
			case UIText.ScenarioFirstClearRewardTitle:
				key = GetStringAtValue(26661);
				break;
			case UIText.ScenarioFirstClearRewardDesc:
				key = GetStringAtValue(26662);
				break;
			case UIText.ScenarioFirstClearReward:
				key = GetStringAtValue(26663);
				break;
			case UIText.DungeonBestGrade:
				key = GetStringAtValue(26947);
				break;
			case UIText.DungeonBestExplain:
				// DungeonBestExplain passes 26948, shared with ClearTurnNotice later in the
				// switch.
				key = GetStringAtValue(26948);
				break;
			case UIText.DimensionStageName:
				key = GetStringAtValue(26664);
				break;
			case UIText.DimensionVSTitle:
				key = GetStringAtValue(26665);
				break;
			case UIText.PVPLobbyPVPDesc:
				key = GetStringAtValue(26729);
				break;
			case UIText.PVPLobbyDimensionDesc:
				key = GetStringAtValue(26736);
				break;
			case UIText.PVPLobbyCominSoonDesc:
				key = GetStringAtValue(26737);
				break;
			case UIText.CommonDimension:
				key = GetStringAtValue(26738);
				break;
			case UIText.GachaRepurchase:
				key = GetStringAtValue(26761);
				break;
			case UIText.GachaOneMore:
				// GachaOneMore uses 102532, while GachaRepurchase and GachaExit around it use
				// 2676x ids. A six-digit id takes the same path as any other.
				key = GetStringAtValue(102532);
				break;
			case UIText.GachaExit:
				key = GetStringAtValue(26768);
				break;
			case UIText.AchievementGetReward:
				key = GetStringAtValue(26769);
				break;
			case UIText.AchievementRewarded:
				key = GetStringAtValue(26770);
				break;
			case UIText.AchievementRewardTitle:
				key = GetStringAtValue(26771);
				break;
			case UIText.EventMenu:
				key = GetStringAtValue(26772);
				break;
			case UIText.EventTitle:
				key = GetStringAtValue(26773);
				break;
			case UIText.OptionNotice:
				key = GetStringAtValue(26774);
				break;
			case UIText.OptionGameGuide:
				key = GetStringAtValue(26775);
				break;
			case UIText.OptionProvision:
				key = GetStringAtValue(26776);
				break;
			case UIText.OptionTimeZone:
				key = GetStringAtValue(27017);
				break;
			case UIText.OptionGameDrop:
				key = GetStringAtValue(26777);
				break;
			case UIText.OptionGameDeveloper:
				key = GetStringAtValue(26880);
				break;
			case UIText.OptionAccountCertification:
				key = GetStringAtValue(26881);
				break;
			case UIText.OptionLanguage:
				key = GetStringAtValue(26882);
				break;
			case UIText.OptionServer:
				// OptionServer uses 86018, which belongs with the server selection cases further
				// down, 86017 and 86019 to 86023. Those cases read entries in the same range.
				key = GetStringAtValue(86018);
				break;
			case UIText.OptionCustomerCenter:
				key = GetStringAtValue(26982);
				break;
			case UIText.OptionRestorationConsume:
				key = GetStringAtValue(8311);
				break;
			case UIText.RebirthMaterialNeedToHero:
				// RebirthMaterialNeedToHero passes 26883, shared with ChattingServerNotice. The
				// two members return identical text.
				key = GetStringAtValue(26883);
				break;
			case UIText.EquipWearingTitle:
				key = GetStringAtValue(26884);
				break;
			case UIText.EquipImpossibleTitle:
				key = GetStringAtValue(26885);
				break;
			case UIText.EquipDifferentTItle:
				key = GetStringAtValue(26886);
				break;
			case UIText.AchievementSubjected:
				key = GetStringAtValue(26887);
				break;
			case UIText.AchievementNotifyTagDaily:
				key = GetStringAtValue(25145);
				break;
			case UIText.AchievementNotifyTagDungeon:
				key = GetStringAtValue(25152);
				break;
			case UIText.AchievementNotifyTagBattle:
				key = GetStringAtValue(25153);
				break;
			case UIText.AchievementNotifyTagHero:
				key = GetStringAtValue(25154);
				break;
			case UIText.AchievementNotifyTagEnchant:
				key = GetStringAtValue(25155);
				break;
			case UIText.AchievementNotifyTagMisc:
				key = GetStringAtValue(25156);
				break;
			case UIText.CommonTileInfo:
				key = GetStringAtValue(26888);
				break;
			case UIText.ExpeditionLevel:
				key = GetStringAtValue(26889);
				break;
			case UIText.DimensionReMatchingTitle:
				// DimensionReMatchingTitle passes 26896, also used by ReSetInDimention a few cases
				// later.
				key = GetStringAtValue(26896);
				break;
			case UIText.CommonAchievePercentTitle:
				key = GetStringAtValue(26897);
				break;
			case UIText.TitleTouchScreen:
				key = GetStringAtValue(26898);
				break;
            case UIText.TitleLoginWithGuest:
                // The two title login members use 27024 and 27025. PatchingPercent, right after
                // them, goes back to 26899, and any percentage shown with it is supplied by the
                // caller.
                key = GetStringAtValue(27024);
                break;
            case UIText.TitleLoginWithAccount:
                key = GetStringAtValue(27025);
                break;
            case UIText.PatchingPercent:
				key = GetStringAtValue(26899);
				break;
			case UIText.LoginID:
				key = GetStringAtValue(26900);
				break;
			case UIText.LoginPW:
				key = GetStringAtValue(26901);
				break;
			case UIText.LoginButtonTitle:
				key = GetStringAtValue(26902);
				break;
			case UIText.LoginPoupTitle:
				key = GetStringAtValue(26903);
				break;
			case UIText.LoginGuest:
				key = GetStringAtValue(26904);
				break;
			case UIText.LoginCreateAccount:
				key = GetStringAtValue(26905);
				break;
			case UIText.LogginNickName:
				key = GetStringAtValue(26912);
				break;
			case UIText.ShopPurchasePopupTitle:
				key = GetStringAtValue(26913);
				break;
			case UIText.ShopNeedCost:
				key = GetStringAtValue(26914);
				break;
			case UIText.MakeNickNameLord:
				key = GetStringAtValue(26918);
				break;
			case UIText.ReSetInDimention:
				// ReSetInDimention shares 26896 with DimensionReMatchingTitle above.
				key = GetStringAtValue(26896);
				break;
            case UIText.OptionChangeBefore:
				key = GetStringAtValue(26984);
				break;
			case UIText.OptionChangeAfter:
				key = GetStringAtValue(26985);
				break;
			case UIText.SmeltUPAfter:
				key = GetStringAtValue(26950);
				break;
			case UIText.SmeltUPBefore:
				key = GetStringAtValue(26992);
				break;
			case UIText.SmeltUPComplete:
				key = GetStringAtValue(26993);
				break;
            case UIText.DungeonLevelTitle:
				key = GetStringAtValue(26225);
				break;
			case UIText.AttackTeamSlotDesc1:
				key = GetStringAtValue(26994);
				break;
			case UIText.AttackTeamSlotDesc2:
				key = GetStringAtValue(26995);
				break;
			case UIText.GetNewSkill:
				key = GetStringAtValue(26936);
                break;
            case UIText.PVPMoreRanking:
                // PVPMoreRanking passes 26008, the same entry BoardReadMore reads.
                key = GetStringAtValue(26008);
                break;
			case UIText.PVPSelectFirstTurn:
				key = GetStringAtValue(26931);
			    break;
			case UIText.CommonMonsterInfo:
				key = GetStringAtValue(26933);
                break;
            case UIText.CommonLanguageSet:
				key = GetStringAtValue(26937);
			    break;
            case UIText.CommonStoryReward:
				key = GetStringAtValue(26944);
			    break;
			case UIText.CommonHideToday:
				key = GetStringAtValue(27026);
			    break;
			case UIText.ExpeditionIng:
				key = GetStringAtValue(26945);
			    break;
			case UIText.PVPJoinTitle:
				key = GetStringAtValue(26930);
			    break;
			case UIText.PVPRewardNotice:
				key = GetStringAtValue(29460);
			    break;
			case UIText.PVPMatching:
				// PVPMatching, PVPRanking, PVPQuest and PVPQuestObjective use 20784 to 20787, away
				// from the 26949 of PVPResetMatching right below.
				key = GetStringAtValue(20784);
			    break;
			case UIText.PVPRanking:
				key = GetStringAtValue(20785);
			    break;
			case UIText.PVPQuest:
				key = GetStringAtValue(20786);
			    break;
			case UIText.PVPQuestObjective:
				key = GetStringAtValue(20787);
			    break;
			case UIText.PVPResetMatching:
				key = GetStringAtValue(26949);
			    break;
			case UIText.LaboratoryTodayCompleteCreate:
				key = GetStringAtValue(27009);
			    break;
			case UIText.LaboratoryAdditionalCreate:
				key = GetStringAtValue(27010);
			    break;
			case UIText.LaboratoryDrawCutsAdditionalCounts:
				key = GetStringAtValue(27033);
			    break;
			case UIText.DimensionNotTileDesc:
				key = GetStringAtValue(65543);
			    break;
			case UIText.DimensionAllClear:
				// DimensionAllClear and DimensionRestart use 8582 and 8583, and DimensionNext uses
				// 20807. DimensionNotTileDesc, just above, uses 65543.
				key = GetStringAtValue(8582);
			    break;
			case UIText.DimensionRestart:
				key = GetStringAtValue(8583);
			    break;
			case UIText.DimensionNext:
				key = GetStringAtValue(20807);
			    break;
			case UIText.ExpeditionLevelUpTitle:
				key = GetStringAtValue(27012);
			    break;
			case UIText.DialogEpisoding:
				key = GetStringAtValue(26226);
			    break;
			case UIText.DialogHeroGeting:
				key = GetStringAtValue(26227);
			    break;
			case UIText.TutorialItem:
				key = GetStringAtValue(27014);
			    break;
			case UIText.GetHero:
				key = GetStringAtValue(26228);
				break;
			case UIText.CommonPortal:
				key = GetStringAtValue(26935);
				break;
			case UIText.CommonOpenCondition:
				key = GetStringAtValue(16417);
				break;
			case UIText.PVPRevenge:
				key = GetStringAtValue(27027);
			    break;
			case UIText.PVPRevenged:
				key = GetStringAtValue(27028);
			    break;
			case UIText.PVPRevengeDefence:
				key = GetStringAtValue(27029);
			    break;
			case UIText.PVPRevengeFail:
				key = GetStringAtValue(27030);
			    break;
			case UIText.PVPRevengeSuccess:
				key = GetStringAtValue(27031);
			    break;
			case UIText.FriendRequestTitle:
				key = GetStringAtValue(24936);
			    break;
			case UIText.SmeltMaterialMix:
				// The smelt material pairs match mix against dismantle. The labels use 8304 and
				// 8305, the descriptions 8291 and 8292, and the action texts 8306 and 8307.
				key = GetStringAtValue(8304);
			    break;
			case UIText.SmeltMaterialDismantle:
				key = GetStringAtValue(8305);
			    break;
			case UIText.SmeltMaterialMixDesc:
				key = GetStringAtValue(8291);
			    break;
			case UIText.SmeltMaterialDismantleDesc:
				key = GetStringAtValue(8292);
			    break;
			case UIText.SmeltMaterialDoMix:
				key = GetStringAtValue(8306);
			    break;
			case UIText.SmeltMaterialDoDismantle:
				key = GetStringAtValue(8307);
			    break;
			case UIText.SmeltMaterialComposeResult:
				key = GetStringAtValue(8297);
			    break;
			case UIText.RebirthMaxLevelTitle:
				key = GetStringAtValue(8320);
			    break;
			case UIText.RebirthEquipSlotTitle:
				key = GetStringAtValue(8321);
			    break;
			case UIText.RebirthGetSkillTitle:
				key = GetStringAtValue(8322);
			    break;
			case UIText.DailyInfoPopupDesc:
				key = GetStringAtValue(69641);
			    break;
			case UIText.RegionContinentClear:
				key = GetStringAtValue(26392);
			    break;
			case UIText.DungeonInfoScoreLimitTitle:
				key = GetStringAtValue(37380);
			    break;
			case UIText.DungeonInfoScoreTip:
				key = GetStringAtValue(37381);
			    break;
			case UIText.DungeonInfoMonsterTip:
				key = GetStringAtValue(37382);
			    break;
			case UIText.DungeonInfoScoreAsTurn:
				// DungeonInfoScoreAsTurn uses 24728, an id from the low range of early cases,
				// although it sits among the 373xx dungeon info cases.
				key = GetStringAtValue(24728);
			    break;
			case UIText.CommonScore:
				key = GetStringAtValue(24944);
			    break;
			case UIText.EquipSetEffect:
				key = GetStringAtValue(25173);
			    break;
			case UIText.EquipSet:
				key = GetStringAtValue(26919);
			    break;
			case UIText.EquipSetRateExplain:
				key = GetStringAtValue(8568);
			    break;
			case UIText.EquipSetBounusEffect:
				key = GetStringAtValue(25159);
			    break;


			case UIText.OptionGraphicsLow:
				// The graphics levels Low, Middle and High use 24948 to 24950, with the title at
				// 24951. Later, OptionGraphicQuality and OptionGraphicFrame use 8517 and 8518, so
				// there are two separate sets of graphics labels.
				key = GetStringAtValue(24948);
			    break;
			case UIText.OptionGraphicsMiddle:
				key = GetStringAtValue(24949);
			    break;
			case UIText.OptionGraphicsHigh:
				key = GetStringAtValue(24950);
			    break;
			case UIText.OptionGraphicsTitle:
				key = GetStringAtValue(24951);
			    break;
			case UIText.BuffIconInfo:
				key = GetStringAtValue(24952);
			    break;
			case UIText.OptionDungeonUIModeTitle:
				key = GetStringAtValue(24953);
			    break;
			case UIText.OptionDungeonUILeft:
				key = GetStringAtValue(24960);
			    break;
			case UIText.OptionDungeonUIRight:
				key = GetStringAtValue(24961);
			    break;
			case UIText.LaboratoryGeneCultureDeviceName:
				// The gene culture cases take ids from 77830 to 77904. Their case order differs
				// from their id order; for example, NotAvailble (77844) is listed before
				// AcquirableGene (77842). Order here never matters for matching.
				key = GetStringAtValue(77830);
			    break;
			case UIText.LaboratoryGeneCultureInsertText:
				key = GetStringAtValue(77831);
			    break;
			case UIText.LaboratoryGeneCultureCultureText:
				key = GetStringAtValue(77832);
			    break;
			case UIText.LaboratoryGeneCultureWaitingText:
				key = GetStringAtValue(77833);
			    break;
			case UIText.LaboratoryGeneCultureCompleteImmediately:
				key = GetStringAtValue(77840);
			    break;
			case UIText.LaboratoryGeneCultureNeededGene:
				key = GetStringAtValue(77841);
			    break;
			case UIText.LaboratoryGeneCultureNotAvailble:
				key = GetStringAtValue(77844);
			    break;
			case UIText.LaboratoryGeneCultureAcquirableGene:
				key = GetStringAtValue(77842);
			    break;
			case UIText.LaboratoryGeneCultureSelectHero:
				key = GetStringAtValue(77860);
			    break;
			case UIText.LaboratoryGeneCultureRandomHero:
				key = GetStringAtValue(77861);
			    break;
			case UIText.LaboratoryGeneCultureSelectiveHero:
				key = GetStringAtValue(77862);
			    break;
			case UIText.LaboratoryGeneCultureAcquiredHero:
				key = GetStringAtValue(77897);
			    break;
			case UIText.LaboratoryGeneCultureConfirm:
				key = GetStringAtValue(77904);
			    break;
			case UIText.TipTitle:
				key = GetStringAtValue(38144);
			    break;
			case UIText.WithdrawExplain:
				// WithdrawExplain shares 26512 with OptionDropOutDesc. WithdrawExplainForGuest
				// reads its own entry, 8567, so guest and non-guest accounts can show different
				// text.
				key = GetStringAtValue(26512);
			    break;
			case UIText.WithdrawExplainForGuest:
				key = GetStringAtValue(8567);
			    break;
			case UIText.WithdrawConfirm:
				key = GetStringAtValue(8470);
			    break;
			case UIText.WithdrawMakeSure:
				key = GetStringAtValue(8471);
			    break;
			case UIText.WithdrawWrongInputConfirmText:
				key = GetStringAtValue(8481);
			    break;
			case UIText.WithdrawFinish:
				key = GetStringAtValue(8472);
			    break;
			case UIText.WithdrawRollback:
				key = GetStringAtValue(8473);
			    break;
			case UIText.WithdrawCheckWord:
				key = GetStringAtValue(8480);
			    break;
			case UIText.ClearTurnNotice:
				// ClearTurnNotice shares 26948 with DungeonBestExplain.
				key = GetStringAtValue(26948);
			    break;
			case UIText.RatePopupTitle:
				// The rating popup members use 8326 to 8329. Accept takes 8329, Decline 8328 and
				// Remind 8327, so their ids run opposite to the case order.
				key = GetStringAtValue(8326);
			    break;
			case UIText.RatePopupDescription:
				key = GetStringAtValue(8551);
			    break;
			case UIText.RatePopupAccept:
				key = GetStringAtValue(8329);
			    break;
			case UIText.RatePopupDecline:
				key = GetStringAtValue(8328);
			    break;
			case UIText.RatePopupRemind:
				key = GetStringAtValue(8327);
			    break;
			case UIText.OptionGraphicQuality:
				key = GetStringAtValue(8517);
			    break;
			case UIText.OptionGraphicFrame:
				key = GetStringAtValue(8518);
			    break;
			case UIText.OptionAllNotify:
				key = GetStringAtValue(8759);
			    break;
			case UIText.OptionGameNotify:
				key = GetStringAtValue(8760);
			    break;
			case UIText.OptionNoticeEvent:
				key = GetStringAtValue(8761);
			    break;
			case UIText.OptionIOSPushNotify:
				// OptionIOSPushNotify, OptionNotifyNo and OptionNotifyOk use 8770, 8769 and 8768,
				// again counting downward as the cases go down. Agree and disagree follow with
				// 8773 and 8774.
				key = GetStringAtValue(8770);
			    break;
			case UIText.OptionNotifyNo:
				key = GetStringAtValue(8769);
			    break;
			case UIText.OptionNotifyOk:
				key = GetStringAtValue(8768);
			    break;
			case UIText.OptionAllShake:
				key = GetStringAtValue(8771);
			    break;
			case UIText.OptionGameShake:
				key = GetStringAtValue(8772);
			    break;
			case UIText.OptionNotifyAgree:
				key = GetStringAtValue(8773);
			    break;
			case UIText.OptionNotifyDisagree:
				key = GetStringAtValue(8774);
			    break;
			case UIText.CommonCombatType:
				key = GetStringAtValue(8488);
			    break;
			case UIText.ExpeditionRewardFriendship:
				key = GetStringAtValue(20770);
			    break;
			case UIText.ExpeditionPresentFriendship:
				key = GetStringAtValue(20771);
			    break;
			case UIText.ChangeControllerDesc:
				key = GetStringAtValue(38166);
			    break;
			case UIText.ChangeControllerLeftButton:
				key = GetStringAtValue(38167);
			    break;
			case UIText.ChangeConterollerRightButton:
				key = GetStringAtValue(38168);
			    break;
			case UIText.ChangeControllerDesc2:
				key = GetStringAtValue(38169);
			    break;
			case UIText.DontShowAgainToday:
				key = GetStringAtValue(8520);
			    break;
			case UIText.BuyImmediately:
				key = GetStringAtValue(8531);
			    break;
			case UIText.SubscriptionTerms:
				key = GetStringAtValue(8712);
			    break;
			case UIText.ViewSubscriptionTerms:
				key = GetStringAtValue(8713);
			    break;
			case UIText.MonthlyDeliveryCoocooPresent:
				// The monthly delivery cases mostly sit between 8341 and 8530. Their order differs
				// from their ids, so do not use an id to work out a case's position, or the
				// reverse.
				key = GetStringAtValue(8341);
			    break;
			case UIText.MonthlyDeliveryDay:
				key = GetStringAtValue(8342);
			    break;
			case UIText.MonthlyDeliveryPurchaseResult:
				key = GetStringAtValue(8343);
			    break;
			case UIText.MonthlyDeliveryReceived:
				key = GetStringAtValue(8344);
			    break;
			case UIText.MonthlyDeliveryRenewAvailable:
				key = GetStringAtValue(8345);
			    break;
			case UIText.MonthlyDeliveryCoocooJewelPresent:
				key = GetStringAtValue(8448);
			    break;
			case UIText.MonthlyDeliveryDescription:
				key = GetStringAtValue(8449);
			    break;
			case UIText.MonthlyDeliveryPeriod:
				key = GetStringAtValue(8450);
			    break;
			case UIText.MonthlyDeliveryRemainCount:
				key = GetStringAtValue(8451);
			    break;
			case UIText.MonthlyDeliveryMessageWhenGotJewel:
				key = GetStringAtValue(8452);
			    break;
			case UIText.MonthlyDeliveryMessageWhenGotRenew:
				key = GetStringAtValue(8453);
			    break;
			case UIText.MonthlyDeliveryPurchaseResultRenew:
				key = GetStringAtValue(8489);
			    break;
			case UIText.MonthlyDeliveryRenewAvailableBubble:
				key = GetStringAtValue(8496);
			    break;
			case UIText.MonthlyDeliveryRenewAvailableWithBonus:
				key = GetStringAtValue(8497);
			    break;
			case UIText.MonthlyDeliveryRenewAvailableWithBonusNoColor:
				key = GetStringAtValue(8528);
			    break;
			case UIText.MonthlyDeliveryRenew:
				key = GetStringAtValue(8512);
			    break;
			case UIText.MonthlyDeliveryPromotion:
				key = GetStringAtValue(8505);
			    break;
			case UIText.MonthlyDeliveryCheckMailBox:
				key = GetStringAtValue(8529);
			    break;
			case UIText.MonthlyDeliveryRightToCancel:
				key = GetStringAtValue(8513);
			    break;
			case UIText.MonthlyDeliveryPromotionMailBox:
				key = GetStringAtValue(8530);
			    break;
			case UIText.ShopEventEnableEquipQuality:
				key = GetStringAtValue(8502);
			    break;
			case UIText.ShopEventYearMonthDay:
				// ShopEventYearMonthDay and ShopEventHourMinute use 81921 and 81922. As with the
				// other time cases, the actual date or time is not passed in.
				key = GetStringAtValue(81921);
			    break;
			case UIText.ShopEventHourMinute:
				key = GetStringAtValue(81922);
			    break;
			case UIText.ShopExpandInventory:
				key = GetStringAtValue(8532);
			    break;
			case UIText.ShopHonorShop:
				key = GetStringAtValue(8593);
			    break;
			case UIText.ShopHonorCoocooScrip:
				key = GetStringAtValue(8705);
			    break;
			case UIText.ShopHonorLeftTime:
				key = GetStringAtValue(9045);
			    break;
			case UIText.AttendanceCheckTitle:
				key = GetStringAtValue(25110);
			    break;
			case UIText.AttendanceCheckRenew:
				key = GetStringAtValue(24981);
			    break;
			case UIText.AttendanceCheckRefreshTime:
				key = GetStringAtValue(25111);
			    break;
			case UIText.AttendanceCheckNotice:
				key = GetStringAtValue(25112);
			    break;
			case UIText.AttendanceTitleInLobby:
				key = GetStringAtValue(9029);
			    break;
			case UIText.DetailDescriptionGold:
				key = GetStringAtValue(9031);
			    break;
			case UIText.DetailDescriptionCash:
				key = GetStringAtValue(9032);
			    break;
			case UIText.DetailDescriptionManastone:
				key = GetStringAtValue(9033);
			    break;
			case UIText.DetailDescriptionGacha:
				key = GetStringAtValue(9040);
			    break;
			case UIText.DetailDescriptionStamina:
				key = GetStringAtValue(9041);
			    break;
			case UIText.DetailDescriptionFriendshipPoint:
				key = GetStringAtValue(9042);
			    break;
			case UIText.LaboratoryHelpText:
				key = GetStringAtValue(38176);
			    break;
			case UIText.LaboratoryGeneCultureInitWaitingTime:
				key = GetStringAtValue(77847);
			    break;
			case UIText.DungeonClearCount:
				key = GetStringAtValue(69636);
			    break;
			case UIText.SettingStrategy:
				key = GetStringAtValue(25113);
			    break;
			case UIText.ChattingServerNotice:
				key = GetStringAtValue(26883);
			    break;
			case UIText.MonthlyDeliveryReceivedImmediately:
				key = GetStringAtValue(8535);
			    break;
			case UIText.MonthlyDevlieryExtendInPeriod:
				key = GetStringAtValue(8564);
			    break;
			case UIText.MonthlyDevlieryExtendBonus:
				key = GetStringAtValue(8566);
			    break;
			case UIText.StartAccountSyncTitle:
				key = GetStringAtValue(37683);
			    break;
			case UIText.RefillCount:
				key = GetStringAtValue(8563);
			    break;
			case UIText.OptionToggleOne:
				key = GetStringAtValue(25120);
			    break;
			case UIText.OptionToggleRoop:
				key = GetStringAtValue(25121);
			    break;
			case UIText.FriendAddButtonTitle:
				key = GetStringAtValue(26946);
			    break;
			case UIText.PurchaseLimitDaily:
				key = GetStringAtValue(26233);
			    break;
			case UIText.PurchaseLimitMonthly:
				key = GetStringAtValue(8503);
			    break;
			case UIText.PurchaseLimitLifely:
				key = GetStringAtValue(8576);
			    break;
			case UIText.AchievementGoMenu:
				key = GetStringAtValue(25461);
			    break;
			case UIText.EquipUnkownPotential:
				key = GetStringAtValue(16434);
			    break;
			case UIText.EquipDictionaryHaveCountTitle:
				key = GetStringAtValue(16433);
			    break;
			case UIText.EquipDictionaryNormal:
				key = GetStringAtValue(16419);
			    break;
			case UIText.EquipDictionarySet:
				key = GetStringAtValue(16420);
			    break;
			case UIText.EquipDictionarySetGrade:
				// EquipDictionarySetGrade and EquipDictionarySetSecretGrade use 589840 and 589841,
				// among the largest ids in the switch. The lookup is the same for any int.
				key = GetStringAtValue(589840);
			    break;
			case UIText.EquipDictionarySetSecretGrade:
				key = GetStringAtValue(589841);
			    break;
			case UIText.EquipDictionarySelectPopupTitle:
				// EquipDictionarySelectPopupTitle passes 24729, the same id SelectItem passes near
				// the top.
				key = GetStringAtValue(24729);
			    break;
			case UIText.DungeonFirstRewardTitleNormal:
				key = GetStringAtValue(24614);
			    break;
			case UIText.DungeonNormalBasicRewardTitle:
				key = GetStringAtValue(20776);
			    break;
			case UIText.DungeonNormalPossibleRewardTitle:
				key = GetStringAtValue(20777);
			    break;
			case UIText.LoadingSetEquipmentTitle:
				key = GetStringAtValue(36998);
			    break;
			case UIText.PVPQuestRewardTitle:
				key = GetStringAtValue(65554);
			    break;
			case UIText.PVPQuestRewardDesc:
				key = GetStringAtValue(65555);
			    break;
			case UIText.DungeonFirstRewardTitleSpecial:
				key = GetStringAtValue(24982);
			    break;
			case UIText.ShowOnlyHaveHero:
				key = GetStringAtValue(8720);
			    break;
			case UIText.CommonDontPurchas:
				key = GetStringAtValue(8721);
			    break;
			case UIText.SocialInviteFriend:
				key = GetStringAtValue(8722);
			    break;
			case UIText.SocialInviteFriendTitle:
				key = GetStringAtValue(8706);
			    break;
			case UIText.SocialInviteFriendContent:
				key = GetStringAtValue(8707);
			    break;
			case UIText.SocialInviteFriendURL:
				// SocialInviteFriendURL and SocialInviteFriendURLForIOS use 8708 and 8709.
				// GetString returns whichever one the caller asks for; choosing between them by
				// platform is the caller's job.
				key = GetStringAtValue(8708);
			    break;
			case UIText.SocialInviteFriendURLForIOS:
				key = GetStringAtValue(8709);
			    break;
			case UIText.TitleWaitGoLobby:
				key = GetStringAtValue(8757);
			    break;
			case UIText.EquipDisassembleButtonTitle:
				key = GetStringAtValue(8727);
			    break;
			case UIText.EquipDoDissemble:
				key = GetStringAtValue(98337);
			    break;
			case UIText.OwnProperty:
				key = GetStringAtValue(8739);
			    break;
			case UIText.OwnPropertyExplain:
				key = GetStringAtValue(8743);
			    break;
			case UIText.OwnPropertyTotalProprerty:
				key = GetStringAtValue(8740);
			    break;
			case UIText.OwnPropertyCashProprerty:
				key = GetStringAtValue(8741);
			    break;
			case UIText.OwnPropertyFreeProprerty:
				key = GetStringAtValue(8742);
			    break;
			case UIText.ShopCheckItem:
				key = GetStringAtValue(8756);
			    break;
			case UIText.ShowSpecialTradeLow:
				key = GetStringAtValue(8737);
			    break;
			case UIText.ShowPurchaseTradeLow:
				key = GetStringAtValue(8738);
			    break;
			case UIText.ParentAgreement:
				key = GetStringAtValue(8791);
			    break;
			case UIText.ParentAgreementContent:
				key = GetStringAtValue(8755);
			    break;
			case UIText.AgeLimitGuide:
				key = GetStringAtValue(8744);
			    break;
			case UIText.BirthYear:
				key = GetStringAtValue(8745);
			    break;
			case UIText.BirthMonth:
				key = GetStringAtValue(8752);
			    break;
			case UIText.BirthConfirm:
				key = GetStringAtValue(8792);
			    break;
			case UIText.PolicyTerms:
				key = GetStringAtValue(8728);
			    break;
			case UIText.PolicyTermsGuide:
				key = GetStringAtValue(8729);
			    break;
			case UIText.EquipDisassemblyResultTitle:
				key = GetStringAtValue(8788);
			    break;
			case UIText.EquipDisassemblyResultEachTItle:
				key = GetStringAtValue(8787);
			    break;
			case UIText.EquipDisassemblyResultDesc:
				key = GetStringAtValue(8789);
			    break;
			case UIText.EquipOptionChangeStart:
				key = GetStringAtValue(8790);
			    break;
			case UIText.EquipOptionNoneDesc:
				key = GetStringAtValue(8711);
			    break;
			case UIText.HeroVoiceAskDownloadInTitle:
				key = GetStringAtValue(8793);
			    break;
			case UIText.HeroVoiceAskDownloadInLobby:
				key = GetStringAtValue(8800);
			    break;
			case UIText.HeroVoiceDownloadCompleted:
				key = GetStringAtValue(8801);
			    break;
			case UIText.HeroVoiceTitle:
				key = GetStringAtValue(8802);
			    break;
			case UIText.HeroVoiceAdditionalDownload:
				key = GetStringAtValue(8803);
			    break;
			case UIText.HeroVoiceNotAvailableLanguage:
				key = GetStringAtValue(8804);
			    break;
			case UIText.HeroVoiceLastestVersion:
				key = GetStringAtValue(8805);
			    break;
			case UIText.HeroVoicePatchTitle:
				key = GetStringAtValue(8806);
			    break;
			case UIText.HeroVoiceTip:
				key = GetStringAtValue(8807);
			    break;
			case UIText.HeroVoiceSelect:
				key = GetStringAtValue(8808);
			    break;
			case UIText.HeroVoiceDownload:
				key = GetStringAtValue(8809);
			    break;
			case UIText.HeroVoiceKorean:
				// The hero voice language members each map to one id from 8816 to 8819.
				// HeroVoiceChinese and HeroVoiceChinese_CN both pass 8819, so those two return the
				// same text.
				key = GetStringAtValue(8816);
			    break;
			case UIText.HeroVoiceEnglish:
				key = GetStringAtValue(8817);
			    break;
			case UIText.HeroVoiceJapanese:
				key = GetStringAtValue(8818);
			    break;
			case UIText.HeroVoiceChinese:
				key = GetStringAtValue(8819);
			    break;
			case UIText.HeroVoiceChinese_CN:
				key = GetStringAtValue(8819);
			    break;
			case UIText.ServerSelectTitle:
				key = GetStringAtValue(86017);
			    break;
			case UIText.ServerFrontier:
				key = GetStringAtValue(86023);
			    break;
			case UIText.ServerGlobal:
				key = GetStringAtValue(86019);
			    break;
			case UIText.ServerAsia:
				key = GetStringAtValue(86020);
			    break;
			case UIText.ServerKorea:
				key = GetStringAtValue(86021);
			    break;
			case UIText.ServerJapan:
				key = GetStringAtValue(86022);
			    break;
			case UIText.EquipDisassembleDesc:
				key = GetStringAtValue(8820);
			    break;
			case UIText.CommonRecommend:
				// CommonRecommend passes 77857, shared with GuildRaidMercenaryRecomment.
				// RecommendButotnTitle, right after it, uses 77858.
				key = GetStringAtValue(77857);
			    break;
			case UIText.RecommendButotnTitle:
				key = GetStringAtValue(77858);
			    break;
			case UIText.LaboratoryCommonUnknownRecuritDesc:
				key = GetStringAtValue(8823);
			    break;
			case UIText.LaboratoryBuleUnknownRecruitDesc:
				key = GetStringAtValue(8824);
			    break;
			case UIText.LaboratoryAllUnknownRecruitDesc:
				key = GetStringAtValue(8825);
			    break;
			case UIText.EightAttendanceRewardEvent:
				// EightAttendanceRewardEvent and NewAttedanceUser both pass 29481.
				// DormantAttendanceUser, between them, reads 29491.
				key = GetStringAtValue(29481);
			    break;
			case UIText.DormantAttendanceUser:
				key = GetStringAtValue(29491);
			    break;
			case UIText.NewAttedanceUser:
				key = GetStringAtValue(29481);
			    break;
			case UIText.ChattingBlock:
				key = GetStringAtValue(8833);
			    break;
			case UIText.ChattingUnBlock:
				key = GetStringAtValue(8834);
			    break;
			case UIText.LaboratoryAcquiredCreatureAndGenes:
				key = GetStringAtValue(77846);
			    break;
			case UIText.InfinityDungeonLevelNormal:
				// The infinity dungeon levels Normal, Hard and Hell use 38293, 38294 and 38496.
				// The last one is well away from the other two.
				key = GetStringAtValue(38293);
			    break;
			case UIText.InfinityDungeonLevelHard:
				key = GetStringAtValue(38294);
			    break;
			case UIText.InfinityDungeonLevelHell:
				key = GetStringAtValue(38496);
			    break;
			case UIText.InfinityDungeonInitTimeTitle:
				key = GetStringAtValue(38275);
			    break;
			case UIText.InfinityDungeonClearStageTitle:
				key = GetStringAtValue(38295);
			    break;
			case UIText.InfinityDungeonRewardInfoTitle:
				// InfinityDungeonRewardInfoTitle passes 38273, the most shared id in the switch.
				// InfinityDungeonRewardPopupTitle, GuildRewardInfo, DefenseRewardInfoButtonTitle,
				// DefenseRewardInfoPopupTitle and BingoRewardItem pass it too. Editing that table
				// entry changes all six labels.
				key = GetStringAtValue(38273);
			    break;
			case UIText.InfinityDungeonRankingTitle:
				key = GetStringAtValue(38274);
			    break;
			case UIText.InfinityDungeonLevelTitle:
				key = GetStringAtValue(38296);
			    break;
			case UIText.InfinityDungeonLevelPopupTitle:
				key = GetStringAtValue(38297);
			    break;
			case UIText.InfinityDungeonClearStage:
				key = GetStringAtValue(38400);
			    break;
			case UIText.InfinityDungeonRankingRegTime:
				key = GetStringAtValue(38409);
			    break;
			case UIText.InfinityDungeonInitTime:
				key = GetStringAtValue(38276);
			    break;
			case UIText.CommonMailReward:
				key = GetStringAtValue(8850);
			    break;
			case UIText.MailInfinityDungeonReward:
				key = GetStringAtValue(29489);
			    break;
			case UIText.InfinityDungeonAlreayGetReward:
				key = GetStringAtValue(38416);
			    break;
			case UIText.InfinityDungeonRewardPopupTitle:
				key = GetStringAtValue(38273);
			    break;
			case UIText.InfinityDungeonScoreTurnLimitTitle:
				key = GetStringAtValue(38277);
			    break;
			case UIText.InfinityDungeonRankingPopupTitle:
				key = GetStringAtValue(38278);
			    break;
			case UIText.CommonInfinityDungeon:
				key = GetStringAtValue(38401);
			    break;
			case UIText.DungeonNoramlTipTitle:
				key = GetStringAtValue(38417);
			    break;
			case UIText.MailCoocooBox:
				key = GetStringAtValue(29490);
			    break;
			case UIText.GuildMailAttendanceReward:
				key = GetStringAtValue(90473);
			    break;
			case UIText.CommonFunctionallity:
				key = GetStringAtValue(90449);
			    break;
			case UIText.EventCoinButtonTitle:
				// EventCoinButtonTitle passes 26448, shared with WorldMapEventTitle, so both show
				// the same text.
				key = GetStringAtValue(26448);
			    break;
			case UIText.ChangeNickNamePopupTitle:
				key = GetStringAtValue(90451);
			    break;
			case UIText.ChangeNickNameDesc:
				key = GetStringAtValue(90452);
			    break;
			case UIText.ChangeNickNameWarning:
				key = GetStringAtValue(90453);
			    break;
			case UIText.ChangeNickNameComplete:
				key = GetStringAtValue(90454);
			    break;
			case UIText.CommonHeroGene:
				key = GetStringAtValue(38201);
			    break;
			case UIText.GetCreatureGene:
				key = GetStringAtValue(20791);
			    break;
			case UIText.Use:
				key = GetStringAtValue(8960);
			    break;
			case UIText.Level:
				key = GetStringAtValue(77909);
			    break;
			case UIText.EventCoinEventLeftTimeDays:
				key = GetStringAtValue(77863);
			    break;
			case UIText.EventCoinDescInDungeonList:
				key = GetStringAtValue(77872);
			    break;
			case UIText.EventCoinEquipmentGradeUPDesc:
				key = GetStringAtValue(77873);
			    break;
			case UIText.EventCoinEquipmentGradeUPLabel:
				key = GetStringAtValue(77878);
			    break;
			case UIText.EventCoinEquipmentGradeUPAdd:
				key = GetStringAtValue(77875);
			    break;
			case UIText.EventCoinEquipmentGradeUPDel:
				key = GetStringAtValue(77876);
			    break;
			case UIText.EventCoinEquipmentHaveCostTitle:
				key = GetStringAtValue(77880);
			    break;
			case UIText.EventCoinShopTab1:
				key = GetStringAtValue(77889);
			    break;
			case UIText.EventCoinShopTab2:
				key = GetStringAtValue(77891);
			    break;
			case UIText.EventCoinCoocooScriptTab1:
				key = GetStringAtValue(77893);
			    break;
			case UIText.EventCoinCoocooScriptTab2:
				key = GetStringAtValue(77894);
			    break;
			case UIText.EquipDisAssemblyLockButtonOn:
				// EquipDisAssemblyLockButtonOn uses 16437 and Off uses 16436, so the on label has
				// the higher id. EquipmentLock and EquipmentUnlock later use 77907 and 77908 and
				// are a separate pair.
				key = GetStringAtValue(16437);
			    break;
			case UIText.EquipDisAssemblyLockButtonOff:
				key = GetStringAtValue(16436);
			    break;
			case UIText.EquipDisAssemblyAlchemyPoint:
				key = GetStringAtValue(98305);
			    break;
			case UIText.EquipDisAssemblyExplain:
				key = GetStringAtValue(98308);
			    break;
			case UIText.EquipmentLock:
				key = GetStringAtValue(77907);
			    break;
			case UIText.EquipmentUnlock:
				key = GetStringAtValue(77908);
			    break;
			case UIText.ChattingTabCommon:
				// The chat tab cases use 90200, 90201 and 9220, and the newbie chat members stay
				// in the 92xx range, unlike the 901xx and 902xx guild ones.
				key = GetStringAtValue(90200);
			    break;
			case UIText.ChattingTabGuild:
				key = GetStringAtValue(90201);
			    break;
			case UIText.ChattingTabNewbie:
				key = GetStringAtValue(9220);
			    break;
			case UIText.ChattingNewbieJoin:
				key = GetStringAtValue(9221);
			    break;
			case UIText.ChattingGuildJoin:
				key = GetStringAtValue(90199);
			    break;
			case UIText.ChattingShowGuild:
				key = GetStringAtValue(90166);
			    break;
			case UIText.ChattingCommonTitle:
				key = GetStringAtValue(90259);
			    break;
			case UIText.ChattingGuildTItle:
				key = GetStringAtValue(90260);
			    break;
			case UIText.ChattingNewbieTitle:
				key = GetStringAtValue(9219);
			    break;
			case UIText.GradeUPContinueTitle:
				key = GetStringAtValue(8961);
			    break;
			case UIText.GradeUPContinueStop:
				key = GetStringAtValue(8963);
			    break;
			case UIText.RepeatPlayGUITitle:
				// The repeat play cases use ids from 8967 to 9008 in no id order, with
				// RepeatPlayTimes at 77906. Each member looks up its own entry only.
				key = GetStringAtValue(8967);
			    break;
			case UIText.RepeatPlayExplain:
				key = GetStringAtValue(8977);
			    break;
			case UIText.RepeatPlayStamina:
				key = GetStringAtValue(9000);
			    break;
			case UIText.RepeatPlayCount:
				key = GetStringAtValue(9001);
			    break;
			case UIText.RepeatPlayExplainMercenary:
				key = GetStringAtValue(9008);
			    break;
			case UIText.RepeatPlayAutoSelectMercenary:
				key = GetStringAtValue(8968);
			    break;
			case UIText.RepeatPlayRewardTitle:
				key = GetStringAtValue(8979);
			    break;
			case UIText.RepeatPlayClearCount:
				key = GetStringAtValue(8982);
			    break;
			case UIText.RepeatPlayAccumulatedStamina:
				key = GetStringAtValue(8983);
			    break;
			case UIText.RepeatPlayCoocooBoxCount:
				key = GetStringAtValue(8993);
			    break;
			case UIText.RepeatPlayFinish:
				key = GetStringAtValue(8980);
			    break;
			case UIText.RepeatPlayKeepTry:
				key = GetStringAtValue(8981);
			    break;
			case UIText.RepeatPlayTimes:
				key = GetStringAtValue(77906);
			    break;
			case UIText.EquipSetItemPreconditionAtHero:
				key = GetStringAtValue(20800);
			    break;
			case UIText.RecruitEvent:
				key = GetStringAtValue(77905);
			    break;
			case UIText.RecruitPacakge:
				key = GetStringAtValue(589905);
			    break;
			case UIText.LeftToRebirthExp:
				key = GetStringAtValue(69638);
			    break;
			case UIText.ShopGoInventory:
				key = GetStringAtValue(9030);
			    break;
			case UIText.EquipDivert:
				// The EquipDivert cases mix 983xx ids (Divert, Own, Meterial, Result) with 5898xx
				// ids (Desc, Explain, Check, Add, Sub). Add uses 589830 and Sub uses 589829.
				key = GetStringAtValue(98320);
			    break;
			case UIText.EquipDivertOwn:
				key = GetStringAtValue(98321);
			    break;
			case UIText.EquipDivertMeterial:
				key = GetStringAtValue(98339);
			    break;
			case UIText.EquipDivertResult:
				key = GetStringAtValue(98340);
			    break;
			case UIText.EquipDivertDesc:
				key = GetStringAtValue(589828);
			    break;
			case UIText.EquipDivertExplain:
				key = GetStringAtValue(589825);
			    break;
			case UIText.EquipDivertCheck:
				key = GetStringAtValue(589826);
			    break;
			case UIText.EquipDivertAdd:
				key = GetStringAtValue(589830);
			    break;
			case UIText.EquipDivertSub:
				key = GetStringAtValue(589829);
			    break;
			case UIText.EquipAlchemyCoocooSetModScript:
				key = GetStringAtValue(98345);
			    break;
			case UIText.EquipAlchemyCoocooScript1:
				key = GetStringAtValue(98312);
			    break;
			case UIText.EquipAlchemyCoocooScript2:
				key = GetStringAtValue(98313);
			    break;
			case UIText.EquipAlchemySetMode:
				key = GetStringAtValue(98307);
			    break;
			case UIText.EquipAlchemySetModeCount1:
				key = GetStringAtValue(98342);
			    break;
			case UIText.EquipAlchemySetModeCount2:
				key = GetStringAtValue(98343);
			    break;
			case UIText.EquipMonthlySet:
				key = GetStringAtValue(98306);
			    break;
			case UIText.EquipMonthlyTitle:
				key = GetStringAtValue(98309);
			    break;
			case UIText.EquipMonthlyExplain:
				key = GetStringAtValue(98310);
			    break;
			case UIText.EquipMonthlyExplainTime:
				key = GetStringAtValue(98311);
			    break;
			case UIText.SmeltConsumeCount:
				key = GetStringAtValue(9026);
			    break;
			case UIText.SmeltGainCount:
				key = GetStringAtValue(9027);
			    break;
			case UIText.SmeltMaterialComposeAmountResult:
				key = GetStringAtValue(9028);
			    break;
			case UIText.SmeltItemNationalCount:
				key = GetStringAtValue(8217);
			    break;
			case UIText.EquipDictionaryPlatinum:
				key = GetStringAtValue(98336);
			    break;
			case UIText.CommonRemodel10:
				key = GetStringAtValue(9025);
			    break;
			case UIText.EquipTranscend:
				key = GetStringAtValue(98352);
			    break;
			case UIText.EquipTranscendBeforeEnchantMax:
				// EquipTranscendBeforeEnchantMax and EquipTranscendAfterEnchantMax pass 98353 and
				// 98354. EquipTranscendBeforeTitle and EquipTranscendAfterTitle below pass the
				// same two ids, so each pair of before or after labels shows identical text.
				key = GetStringAtValue(98353);
			    break;
			case UIText.EquipTranscendAfterEnchantMax:
				key = GetStringAtValue(98354);
			    break;
			case UIText.EquipTranscendPopupTitle:
				key = GetStringAtValue(98358);
			    break;
			case UIText.EquipTranscendPopupDesc:
				key = GetStringAtValue(98359);
			    break;
			case UIText.EquipTranscendCheckDesc:
				key = GetStringAtValue(98370);
			    break;
			case UIText.EquipTranscendItemDesc:
				key = GetStringAtValue(98372);
			    break;
			case UIText.EquipTranscendBeforeTitle:
				// EquipTranscendBeforeTitle reuses 98353 from EquipTranscendBeforeEnchantMax.
				key = GetStringAtValue(98353);
			    break;
			case UIText.EquipTranscendAfterTitle:
				// EquipTranscendAfterTitle reuses 98354 from EquipTranscendAfterEnchantMax.
				key = GetStringAtValue(98354);
			    break;
			case UIText.EquipTranscendMaterialTitle:
				key = GetStringAtValue(98357);
			    break;
			case UIText.EquipTranscendResultTitle:
				key = GetStringAtValue(98377);
			    break;
			case UIText.DungeonResultGradeDesc:
				key = GetStringAtValue(69639);
			    break;
			case UIText.DungeonSkip:
				key = GetStringAtValue(77910);
			    break;
			case UIText.CommonMaxLevel:
				key = GetStringAtValue(69712);
			    break;
			case UIText.GuildRaidInitTitle:
				// The guild raid cases use ids from 90485 upward in no strict order; for example,
				// GuildRaidInitTime (90486) comes after GuildRaidRinkingTitle (90487). The names
				// are kept as the enum spells them.
				key = GetStringAtValue(90485);
			    break;
			case UIText.GuildRaidRinkingTitle:
				key = GetStringAtValue(90487);
			    break;
			case UIText.GuildRaidInitTime:
				key = GetStringAtValue(90486);
			    break;
			case UIText.GuildRaidRankingInfo:
				key = GetStringAtValue(90488);
			    break;
			case UIText.GuildRaidRewardInfo:
				key = GetStringAtValue(90489);
			    break;
			case UIText.GuildRaidRewardReceive:
				key = GetStringAtValue(90496);
			    break;
			case UIText.GuildRaidRankingPopupTitle:
				key = GetStringAtValue(90628);
			    break;
			case UIText.GuildRaidRankingCurrentRank:
				key = GetStringAtValue(90632);
			    break;
			case UIText.GuildRaidRankingJoinTitle:
				key = GetStringAtValue(90633);
			    break;
			case UIText.GuildRaidRankValueText:
				key = GetStringAtValue(90640);
			    break;
			case UIText.GuildRaidRankingLastWeekTop:
				key = GetStringAtValue(90642);
			    break;
			case UIText.GuildRaidDungeonDetailMyScore:
				key = GetStringAtValue(90643);
			    break;
			case UIText.GuildRaidTurnGradeDesc:
				key = GetStringAtValue(90646);
			    break;
			case UIText.GuildRaidMapBonusPopupTitle:
				key = GetStringAtValue(90645);
			    break;
			case UIText.GuildRaidNewSeasonLastTopGuild:
				// GuildRaidNewSeasonLastTopGuild passes 90512, shared with PVPPastSeasonTop near
				// the end.
				key = GetStringAtValue(90512);
			    break;
			case UIText.GuildRaidRewardResultPopupTitle:
				key = GetStringAtValue(90518);
			    break;
			case UIText.GuildRaidRewardResultDesc:
				key = GetStringAtValue(90649);
			    break;
			case UIText.GuildRaidAllClearPopupTtitle:
				key = GetStringAtValue(90519);
			    break;
			case UIText.GuildRiadAllClearPopupDesc:
				key = GetStringAtValue(90520);
			    break;
			case UIText.GuildRaidAllClearDungeonClear:
				key = GetStringAtValue(90696);
			    break;
			case UIText.GuildRaidAllClearScenarioOpen:
				key = GetStringAtValue(90697);
			    break;
			case UIText.GuildRaidRewardTitle:
				key = GetStringAtValue(90720);
			    break;
			case UIText.GuildRaidRewardInfoPopupTitle:
				key = GetStringAtValue(90513);
			    break;
			case UIText.GuildRaidRewardTabDaily:
				key = GetStringAtValue(90514);
			    break;
			case UIText.GuildraidRewardTabDailyGuild:
				key = GetStringAtValue(90515);
			    break;
			case UIText.GuildRaidRewardTabWeek:
				key = GetStringAtValue(90516);
			    break;
			case UIText.GuildRaidRewardInfoPopupDesc:
				key = GetStringAtValue(90770);
			    break;
			case UIText.GuildRaidRewardAddScoreTitle:
				key = GetStringAtValue(90769);
			    break;
			case UIText.GuildRaidRewardHighScoreTitle:
				key = GetStringAtValue(90761);
			    break;
			case UIText.GuildRaidResultCurrentScoreTitle:
				key = GetStringAtValue(90768);
			    break;
			case UIText.GuildRaidKeyCnaYouUseKey:
				key = GetStringAtValue(90758);
			    break;
			case UIText.GuildRaidKeyCnaYouUseCash:
				key = GetStringAtValue(90759);
			    break;
			case UIText.GuildRaidCharacterDetailTitlte:
				key = GetStringAtValue(90882);
			    break;
			case UIText.GuildRaidCharacterDetailPlayer:
				key = GetStringAtValue(90883);
			    break;
			case UIText.GuildRaidCharacterDetailMonster:
				key = GetStringAtValue(90884);
			    break;
			case UIText.GuildRaidCharacterDetailDesc:
				key = GetStringAtValue(90885);
			    break;
			case UIText.GuildRaidSpawnSelectInitTitle:
				// GuildRaidSpawnSelectInitTitle passes 24599, Init's id from the first cases.
				key = GetStringAtValue(24599);
			    break;
			case UIText.GuildRaidSpawnSelectRandomTitle:
				key = GetStringAtValue(90888);
			    break;
			case UIText.GuildRaidScoreInfoTitle:
				key = GetStringAtValue(90902);
			    break;
			case UIText.GuildRiadHighScoreTitle:
				key = GetStringAtValue(90727);
			    break;
			case UIText.GuildRaidRewardLastRankTitle:
				key = GetStringAtValue(90898);
			    break;
			case UIText.GuildRaidMercenary:
				// The guild raid mercenary cases use 143361 to 143368, with 143365 and 143366
				// unused in this switch. GuildRaidMercenaryRecomment then reuses CommonRecommend's
				// 77857.
				key = GetStringAtValue(143361);
			    break;
			case UIText.GuildRaidMercenaryPopupGUITitle:
				key = GetStringAtValue(143362);
			    break;
			case UIText.GuildRaidMercenaryPopupAutoSetting:
				key = GetStringAtValue(143363);
			    break;
			case UIText.GuildRaidMercenaryAutoSetDesc:
				key = GetStringAtValue(143364);
			    break;
			case UIText.GuildRaidBossInfo:
				key = GetStringAtValue(143367);
			    break;
			case UIText.GuildRaidMercenarySetting:
				key = GetStringAtValue(143368);
			    break;
			case UIText.GuildRaidMercenaryRecomment:
				key = GetStringAtValue(77857);
			    break;
			case UIText.GuildRewardInfo:
				// GuildRewardInfo is one of the six members that pass 38273.
				key = GetStringAtValue(38273);
			    break;
			case UIText.MonthlyDeliveryLeftDay:
				key = GetStringAtValue(9059);
			    break;
			case UIText.RainbowGachaSetList:
				key = GetStringAtValue(589832);
			    break;
			case UIText.RainbowGachaExplain:
				key = GetStringAtValue(589833);
			    break;
			case UIText.BuyGoods:
				key = GetStringAtValue(589842);
			    break;
			case UIText.OverComposeLevelUp:
				key = GetStringAtValue(589843);
			    break;
			case UIText.SoulGearExplain:
				key = GetStringAtValue(90662);
			    break;
			case UIText.SoulGearStatPopupTitle:
				key = GetStringAtValue(90663);
			    break;
			case UIText.GuildShopTabName1:
				key = GetStringAtValue(90678);
			    break;
			case UIText.GuildShopTabName2:
				key = GetStringAtValue(90679);
			    break;
			case UIText.GuildShopCoocooScrip:
				key = GetStringAtValue(90680);
			    break;
			case UIText.SoulGearGetChangeItem:
				key = GetStringAtValue(90691);
			    break;
			case UIText.SoulGearMoveHeroList:
				key = GetStringAtValue(90693);
			    break;
			case UIText.SoulGearEnableSummon:
				key = GetStringAtValue(90657);
			    break;
			case UIText.SoulGearDisableSummon:
				// SoulGearDisableSummon passes 90656, and SoulGearReserved a few cases later
				// passes the same id. SoulGearEnableSummon uses 90657.
				key = GetStringAtValue(90656);
			    break;
			case UIText.SoulGearPackageGoods:
				key = GetStringAtValue(90905);
			    break;
			case UIText.SoulGearReserved:
				// SoulGearReserved shares 90656 with SoulGearDisableSummon.
				// SoulGearReservedExplain reads its own entry, 90713.
				key = GetStringAtValue(90656);
			    break;
			case UIText.SoulGearReservedExplain:
				key = GetStringAtValue(90713);
			    break;
			case UIText.SoulGearDetailButton:
				key = GetStringAtValue(90754);
			    break;
			case UIText.SoulGearShowOption:
				key = GetStringAtValue(90688);
			    break;
			case UIText.SoulGearWeapon:
				key = GetStringAtValue(90689);
			    break;
			case UIText.SoulGearWing:
				key = GetStringAtValue(90690);
			    break;
			case UIText.SoulGearOwnTitle:
				key = GetStringAtValue(90672);
			    break;
			case UIText.SoulGearChangeItemExplain:
				key = GetStringAtValue(90673);
			    break;
			case UIText.SoulGearOverlapSkillTitle:
				key = GetStringAtValue(90886);
			    break;
			case UIText.SoulGearSetEffectTitle:
				key = GetStringAtValue(90887);
			    break;
			case UIText.TutorialGuide:
				// TutorialGuide and TutorialLord use 77913 and 77920. The four portrait tags that
				// follow use 77921 to 77924, one id per tag.
				key = GetStringAtValue(77913);
			    break;
			case UIText.TutorialLord:
				key = GetStringAtValue(77920);
			    break;
			case UIText.PortraitEvent:
				key = GetStringAtValue(77921);
			    break;
			case UIText.PortraitLimited:
				key = GetStringAtValue(77922);
			    break;
			case UIText.PortraitSale:
				key = GetStringAtValue(77923);
			    break;
			case UIText.PortraitNew:
				key = GetStringAtValue(77924);
			    break;
			case UIText.GuideQuest:
				// GuideQuest uses 102529 and GuideQuestRewardTitle uses 102530. The other guide
				// quest members use 102467 to 102481, so the title-like members are separate from
				// the rest.
				key = GetStringAtValue(102529);
			    break;
			case UIText.GuideQuestRewardName:
				key = GetStringAtValue(102468);
			    break;
			case UIText.GuideQuestRewardDesc:
				key = GetStringAtValue(102470);
			    break;
			case UIText.GuideQuestInfoPopupTitle:
				key = GetStringAtValue(102467);
			    break;
			case UIText.GuideQuestRewardCondition:
				key = GetStringAtValue(102469);
			    break;
			case UIText.GuideQuestInfoName:
				key = GetStringAtValue(102471);
			    break;
			case UIText.GuideQuestInfoDesc:
				key = GetStringAtValue(102472);
			    break;
			case UIText.GuideQuestMove:
				key = GetStringAtValue(102480);
			    break;
			case UIText.GuideQuestGetReward:
				key = GetStringAtValue(102481);
			    break;
			case UIText.GuideQuestRewardTitle:
				key = GetStringAtValue(102530);
			    break;
			case UIText.AcquireAvailable:
				key = GetStringAtValue(102473);
			    break;
			case UIText.DefenseMode:
				// The defense mode cases use ids from 77936 to 78087. DefenseRestoreCanceled takes
				// the lowest, 77936, and DefenseListComment2 and 3 take 78086 and 78087.
				key = GetStringAtValue(77941);
			    break;
			case UIText.DefenseFinalReward:
				key = GetStringAtValue(77957);
			    break;
			case UIText.DefenseNormalClearReward:
				key = GetStringAtValue(77958);
			    break;
			case UIText.DefenseSpecialClearReward:
				key = GetStringAtValue(77959);
			    break;
			case UIText.DefenseDungeonInfo:
				key = GetStringAtValue(77968);
			    break;
			case UIText.DefenseUnlimited:
				key = GetStringAtValue(77943);
			    break;
			case UIText.DefenseProtectObject:
				key = GetStringAtValue(77944);
			    break;
			case UIText.DefenseKillAll:
				key = GetStringAtValue(77945);
			    break;
			case UIText.DefenseKillTargets:
				key = GetStringAtValue(77952);
			    break;
			case UIText.DefenseWaveName:
				key = GetStringAtValue(77953);
			    break;
			case UIText.DefenseWaveClearCondition:
				key = GetStringAtValue(77960);
			    break;
			case UIText.DefenseWaveStart:
				key = GetStringAtValue(77954);
			    break;
			case UIText.DefenseUnderAttack:
				key = GetStringAtValue(77955);
			    break;
			case UIText.DefenseCurrentReward:
				key = GetStringAtValue(77956);
			    break;
			case UIText.DefenseFinalClearWave:
				key = GetStringAtValue(77961);
			    break;
			case UIText.DefenseRewardInfoButtonTitle:
				// DefenseRewardInfoButtonTitle and DefenseRewardInfoPopupTitle both pass 38273, so
				// the button and its popup share one label.
				key = GetStringAtValue(38273);
			    break;
			case UIText.DefenseRewardInfoPopupTitle:
				key = GetStringAtValue(38273);
			    break;
			case UIText.DefenseListComment:
				key = GetStringAtValue(77970);
			    break;
			case UIText.DefenseListComment2:
				key = GetStringAtValue(78086);
			    break;
			case UIText.DefenseListComment3:
				key = GetStringAtValue(78087);
			    break;
			case UIText.DefenseRestoreCanceled:
				key = GetStringAtValue(77936);
			    break;
			case UIText.DefenseBoss:
				key = GetStringAtValue(78085);
			    break;
			case UIText.GoogleConnected:
				// GoogleConnected and GoogleDisConnected use 589844 and 589845. Only the text is
				// fetched here; the connection state is not checked.
				key = GetStringAtValue(589844);
			    break;
			case UIText.GoogleDisConnected:
				key = GetStringAtValue(589845);
			    break;
			case UIText.NewbieAttendenceTitle:
				// The newbie attendance, special shop and starter package cases use ids from
				// 102488 to 102545. NewbieSpecialShopFreeEnglish takes 102545, apart from its
				// neighbours.
				key = GetStringAtValue(102488);
			    break;
			case UIText.NewbieAttendenceExplain:
				key = GetStringAtValue(102497);
			    break;
			case UIText.NewbieAttendenceExplain2:
				key = GetStringAtValue(102498);
			    break;
			case UIText.NewbieAttendenceCheck:
				key = GetStringAtValue(102499);
			    break;
			case UIText.NewbieSpecialShopTitle:
				key = GetStringAtValue(102489);
			    break;
			case UIText.NewbieSpecialShopProduct:
				key = GetStringAtValue(102500);
			    break;
			case UIText.NewbieSpecialShopProduct2:
				key = GetStringAtValue(102501);
			    break;
			case UIText.NewbieSpecialShopLeftTime:
				key = GetStringAtValue(102513);
			    break;
			case UIText.NewbieSpecialShopFreeEnglish:
				key = GetStringAtValue(102545);
			    break;
			case UIText.NewbieSpecialShopFreeCount:
				key = GetStringAtValue(102504);
			    break;
			case UIText.NewbieSpecialShopLimitBuyCount:
				key = GetStringAtValue(102505);
			    break;
			case UIText.NewbieSpecialShopFree:
				key = GetStringAtValue(102512);
			    break;
			case UIText.NewbieSpecialShopExplain:
				key = GetStringAtValue(102502);
			    break;
			case UIText.NewbieSpecialShopExplain2:
				key = GetStringAtValue(102503);
			    break;
			case UIText.NewbieStarterPackageTitle:
				key = GetStringAtValue(102496);
			    break;
			case UIText.NewbieStarterPackageProduct:
				key = GetStringAtValue(102514);
			    break;
			case UIText.NewbieStarterPackageProduct2:
				key = GetStringAtValue(102515);
			    break;
			case UIText.NewbieStarterPackageProduct3:
				key = GetStringAtValue(102516);
			    break;
			case UIText.NewbieStarterPackageExplain:
				key = GetStringAtValue(102518);
			    break;
			case UIText.NewbieStarterPackageExplain2:
				key = GetStringAtValue(102517);
			    break;
			case UIText.NewbieStarterPackageExplain3:
				key = GetStringAtValue(102519);
			    break;
			case UIText.GoldShopTabName1:
				// GoldShopTabName1, GoldShopTabName2 and GoldShopCharacterScript use 77974 to
				// 77976. Each tab is a fixed member, not one case with an index.
				key = GetStringAtValue(77974);
			    break;
			case UIText.GoldShopTabName2:
				key = GetStringAtValue(77975);
			    break;
			case UIText.GoldShopCharacterScript:
				key = GetStringAtValue(77976);
			    break;
			case UIText.CostumePopupMessage:
				key = GetStringAtValue(589847);
			    break;
			case UIText.BingoLeftTime:
				// The bingo cases use ids from 589848 upward. BingoRewardItem is the exception and
				// passes the shared 38273.
				key = GetStringAtValue(589848);
			    break;
			case UIText.BingoCoinExplain:
				key = GetStringAtValue(589849);
			    break;
			case UIText.BingoLeftLinePreDesc:
				key = GetStringAtValue(589856);
			    break;
			case UIText.BingoLeftLinePostDesc:
				key = GetStringAtValue(589857);
			    break;
			case UIText.BingoNextLevelDesc:
				key = GetStringAtValue(589858);
			    break;
			case UIText.BingoRewardItem:
				// BingoRewardItem is the sixth member that reads 38273.
				key = GetStringAtValue(38273);
			    break;
			case UIText.BingoHelpTitle:
				key = GetStringAtValue(589860);
			    break;
			case UIText.BingoHelpSubTitle:
				key = GetStringAtValue(589861);
			    break;
			case UIText.BingoHelpDesc:
				key = GetStringAtValue(589862);
			    break;
			case UIText.BingoHelpRewardTitle:
				key = GetStringAtValue(589863);
			    break;
			case UIText.BingoHelpRewardPopupDesc:
				key = GetStringAtValue(589864);
			    break;
			case UIText.BingoHelpRewardDesc:
				key = GetStringAtValue(589865);
			    break;
			case UIText.BingoRewardListTitle:
				key = GetStringAtValue(589872);
			    break;
			case UIText.BingoRewardListCheckTapTitle:
				key = GetStringAtValue(589873);
			    break;
			case UIText.BingoRewardListCheckItem:
				key = GetStringAtValue(589874);
			    break;
			case UIText.BingoRewardListCheckDesc:
				key = GetStringAtValue(589875);
			    break;
			case UIText.BingoRewardListLineTapTitle:
				key = GetStringAtValue(589876);
			    break;
			case UIText.BingoRewardListLineItem:
				key = GetStringAtValue(589878);
			    break;
			case UIText.BingoRewardListLineDesc:
				// BingoRewardListLineItem uses 589878 and BingoRewardListLineDesc uses 589877, so
				// the item comes before the description here even though its id is higher.
				key = GetStringAtValue(589877);
			    break;
			case UIText.HeroGeneRewardTitle:
				key = GetStringAtValue(589879);
			    break;
			case UIText.HeroGeneRewardDesc:
				key = GetStringAtValue(589880);
			    break;
			case UIText.EventCoinBingoLabel:
				key = GetStringAtValue(589881);
			    break;
			case UIText.EventCoinShopLabel:
				key = GetStringAtValue(589888);
			    break;
			case UIText.EventCoinEquipGradeUpLabel:
				key = GetStringAtValue(589889);
			    break;
			case UIText.CheckBingoElementTitle:
				key = GetStringAtValue(589890);
			    break;
			case UIText.CheckBingoElement:
				key = GetStringAtValue(589891);
			    break;
			case UIText.GetBingoCheckReward:
				key = GetStringAtValue(589892);
			    break;
			case UIText.GetBingoLineReward:
				key = GetStringAtValue(589893);
			    break;
			case UIText.GachaRewardCheckMail:
				key = GetStringAtValue(589894);
			    break;
			case UIText.GachaRewardMailFromBingo:
				key = GetStringAtValue(589896);
			    break;
			case UIText.GetAllBingoReward:
				key = GetStringAtValue(589895);
			    break;
			case UIText.LevelupPackage:
				// The level-up package cases use 102544 and 102548 to 102553, then 102656 to
				// 102661 for the banner, mail and restriction texts.
				key = GetStringAtValue(102548);
			    break;
			case UIText.LevelupPackageGuide:
				key = GetStringAtValue(102549);
			    break;
			case UIText.LevelupPackageRewardGuide:
				key = GetStringAtValue(102544);
			    break;
			case UIText.LevelupPackageLevel:
				key = GetStringAtValue(102550);
			    break;
			case UIText.LevelupPackageLevel2:
				key = GetStringAtValue(102551);
			    break;
			case UIText.LevelupPackageRewardEnabled:
				key = GetStringAtValue(102552);
			    break;
			case UIText.LevelupPackageRewardComplete:
				key = GetStringAtValue(102553);
			    break;
			case UIText.LevelupPackageBanner:
				key = GetStringAtValue(102656);
			    break;
			case UIText.LevelupPackageNewbieBanner:
				key = GetStringAtValue(102657);
			    break;
			case UIText.LevelupPackageNewbieButton:
				key = GetStringAtValue(102658);
			    break;
			case UIText.LevelupPackageMail:
				key = GetStringAtValue(102659);
			    break;
			case UIText.LevelupPackagePurchaseRestrict:
				key = GetStringAtValue(102660);
			    break;
			case UIText.LevelupPackageBanner2:
				key = GetStringAtValue(102661);
			    break;
			case UIText.PVPGradeUp:
				// The PVP grade cases use 9092 to 9108 and then 9217. PVPPastSeasonTop reuses the
				// guild raid id 90512.
				key = GetStringAtValue(9092);
			    break;
			case UIText.PVPGradeDown:
				key = GetStringAtValue(9093);
			    break;
			case UIText.PVPOffenseReward:
				key = GetStringAtValue(9094);
			    break;
			case UIText.PVPNextOffenseReward:
				key = GetStringAtValue(9095);
			    break;
			case UIText.PVPGradeMySelf:
				key = GetStringAtValue(9096);
			    break;
			case UIText.PVPGradeTitle:
				key = GetStringAtValue(9097);
			    break;
			case UIText.PVPPastRanking:
				key = GetStringAtValue(9104);
			    break;
			case UIText.PVPPastRankingNotice:
				key = GetStringAtValue(9105);
			    break;
			case UIText.PVPOffenseRewardTab:
				key = GetStringAtValue(9106);
			    break;
			case UIText.PVPGradeInformation:
				key = GetStringAtValue(9107);
			    break;
			case UIText.PVPGradeReward:
				key = GetStringAtValue(9108);
			    break;
			case UIText.PVPPastSeasonGrade:
				key = GetStringAtValue(9217);
			    break;
			case UIText.PVPPastSeasonTop:
				// PVPPastSeasonTop shares 90512 with GuildRaidNewSeasonLastTopGuild, so both
				// last-top-season labels read the same entry.
				key = GetStringAtValue(90512);
			    break;

			//패키지 그룹 명
			case UIText.PackageGroupTitle:
				// PackageGroupTitle and PackageGroupDesc use 589897 and 589904.
				key = GetStringAtValue(589897);
			    break;
			case UIText.PackageGroupDesc:
				key = GetStringAtValue(589904);
			    break;
			#region disassemble title
			//분해 가능 장비 일괄등록
			case UIText.BlockDisassembleTitle:
				// The region directive only folds these cases in an editor; the cases inside it
				// match exactly like every other case.
				key = GetStringAtValue(590601);
			    break;
			//분해 가능 장비 일괄등록 설명문구
			case UIText.BlockDisassembleDesc:
				key = GetStringAtValue(590608);
			    break;
			//전체 선택
			case UIText.BlockDisassembleSelectAll:
				key = GetStringAtValue(590609);
			    break;
			//장비 부위 설정
			case UIText.BlockDisassembleEquipParts:
				key = GetStringAtValue(590610);
			    break;
			//세트보상
			case UIText.BlockDisassembleSetReward:
				key = GetStringAtValue(590611);
			    break;
			//무기
			case UIText.EquipTypeWeapon:
				// EquipTypeWeapon, EquipTypeArmor and EquipTypeAcc use 16421 to 16423. These are
				// different entries from Weapon (24836) near the top, so the two weapon labels can
				// differ.
				key = GetStringAtValue(16421);
			    break;
			//방어구
			case UIText.EquipTypeArmor:
				key = GetStringAtValue(16422);
			    break;
			//장신구
			case UIText.EquipTypeAcc:
				key = GetStringAtValue(16423);
			    break;
			//레벨
			case UIText.RewardLevelString:
				// RewardLevelString and NoSelectedEquipment use 590612 and 590613, the highest ids
				// in the switch.
				key = GetStringAtValue(590612);
			    break;
			//장비선택 안함
			case UIText.NoSelectedEquipment:
				key = GetStringAtValue(590613);
			    break;
			#endregion
			// OptionSleepMode uses 589906 and is the last named case. Its position before default
			// has no effect, because default runs only when no case matches.
			case UIText.OptionSleepMode:
				key = GetStringAtValue(589906);
			    break;
			default:
				// Reached by any UIText member without a case, and by any integer cast to UIText
				// that names no member. For example, (UIText)(-1) lands here unless the enum
				// defines -1 and that member has a case. The result is string.Empty, with no
				// lookup and no error raised.
				key = string.Empty;
				break;
		}

		// Returns either the lookup result of the one matched case, "Cheat" for CommonCheat, or
		// string.Empty from default. If GetStringAtValue returns null for an id, that null is
		// passed back unchanged.
		return key;
	}
}
