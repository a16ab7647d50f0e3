/*
 * Holds the player's PvP state in one shared instance and turns server responses into the local
 * data objects the rest of the game reads. Ranking, stamina, reset-matching and opponent data
 * arrive through the Set methods, and each builds a fresh Data object and hands it to the matching
 * info holder. A match runs as StartGame or StartFriendlyGame, then OnStartGameCompleted or
 * OnStartGameFailed, then FinishGame and SendGameResult. The _isPlaying flag blocks a second start
 * until a failure or finish clears it. Shutdown returns the stored holders to empty Data values
 * and clears the related rank, history and reward-icon managers.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class PVPManager
{
	/// <summary>
	/// Stamina spent per ranked match, passed to CheckAndChargePVPStamina in StartGame; friendly
	/// matches do not use it.
	/// </summary>
	private const int COST_PER_PLAY = 1;
	/// <summary>
	/// Also written as the maxValue of the reset-matching info, so that holder's ceiling follows
	/// this constant.
	/// </summary>
	public const int COST_PER_RESET_MATCHING = 1;

	private PVPRankInfo		_myRankInfo		   = new PVPRankInfo();
	private PVPStaminaInfo	_myPVPStaminaInfo  = new PVPStaminaInfo();
	private PVPTeamManager	_myPVPTeam		   = new PVPTeamManager();
	private PVPResetMatchingInfo _myPVPResetMatchingInfo = new PVPResetMatchingInfo();
	/// <summary>
	/// Candidate opponents for matching; SetMyMatchingPVPTeams rebuilds it from scratch on every
	/// non-null call.
	/// </summary>
	private	List<PVPMonsterManager>	_myMatchingPVPTeams = new List<PVPMonsterManager>();
	/// <summary>
	/// The chosen opponent. One SetOppPVPTeam overload fills this object in place, and the other
	/// replaces the reference with the caller's object, which may be an instance also held in the
	/// matching list.
	/// </summary>
	private PVPMonsterManager _oppPVPTeam	   = new PVPMonsterManager();

	/// <summary>
	/// Guards StartGame and StartFriendlyGame against a second start; it is set true before the
	/// start request is sent and cleared by FinishGame, OnStartGameFailed and Shutdown.
	/// </summary>
	private bool			_isPlaying		   = false;
	private bool			_bIsFriendlyMatch  = false;
	private bool			_isRevengeBattle   = false;
	/// <summary>
	/// Picked at random when a match starts, or restored from a snapshot; read through
	/// firstTurnCamp.
	/// </summary>
	private GameCampType	_firstTurnCamp	   = GameCampType.Player;
	/// <summary>
	/// Post-match rank figures, kept apart from _myRankInfo so the values from before the match
	/// stay readable alongside them.
	/// </summary>
	private PVPRankInfo		_resultRankInfo	   = new PVPRankInfo();
	private PVPRewardInfo	_seasonRewardInfo  = new PVPRewardInfo();
	private PVPTeamManager	_visiteePVPTeam	   = new PVPTeamManager();

    public string pastSeasonTop = string.Empty;
	/// <summary>
	/// Public flag that Shutdown sets back to true.
	/// </summary>
	public bool isCanReqMyPVPReward = true;
	
	/// <summary>
	/// Combat power stored for dimension-break matching; written by SetDimensionBreakMatchingCP and
	/// zeroed by InitDimensionBreakMatchingCP and Shutdown.
	/// </summary>
	private	int				dimensionBreakMatchingCP = 0;
#region PUBLIC
	public PVPRankInfo myRankInfo { get { return _myRankInfo; } }
	public PVPStaminaInfo myPVPStaminaInfo { get { return _myPVPStaminaInfo; } }
	public PVPTeamManager myPVPTeam { get { return _myPVPTeam; } }
	public PVPResetMatchingInfo myPVPResetMatchingInfo { get { return _myPVPResetMatchingInfo; } }
	public List<PVPMonsterManager> myMatchingPVPTeams { get { return _myMatchingPVPTeams; } }
	public PVPMonsterManager oppPVPTeam { get { return _oppPVPTeam; } }
	public bool bIsFriendlyMatch { get { return _bIsFriendlyMatch; } }
	public bool isRevengeBattle { get { return _isRevengeBattle; } }
	public GameCampType firstTurnCamp { get { return _firstTurnCamp; } }
	public PVPRankInfo resultRankInfo { get { return _resultRankInfo; } }
	public PVPRewardInfo seasonRewardInfo { get { return _seasonRewardInfo; } }
	public PVPTeamManager visiteePVPTeam { get { return _visiteePVPTeam; } }

	/// <summary>
	/// Created once at type initialisation; the private constructor prevents other instances, so
	/// every caller shares this state.
	/// </summary>
	private static readonly PVPManager _instance = new PVPManager();

	private PVPManager() {}
	
	public static PVPManager instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Gives each info holder an empty Data object instead of nulling it, so the getters still
	/// return usable objects after Shutdown.
	/// </summary>
	public void Shutdown()
	{
		this._myRankInfo.SetData(new PVPRankInfo.Data());
		this._myPVPStaminaInfo.SetData(new PVPStaminaInfo.Data());
		this._myPVPTeam.Clear();
		this._myPVPResetMatchingInfo.SetData(new PVPResetMatchingInfo.Data());
		this._myMatchingPVPTeams.Clear();
		this._oppPVPTeam.SetData(new PVPMonsterManager.Data());
		this._isPlaying = false;
		this._resultRankInfo.SetData(new PVPRankInfo.Data());
		this._seasonRewardInfo.SetData(new PVPRewardInfo.Data());
		this._visiteePVPTeam.Clear();
		this.isCanReqMyPVPReward = true;
		this.dimensionBreakMatchingCP	= 0;
		PVPUserRankManager.instance.Clear();
		PVPBattleHistoryManager.instance.Clear();
		PVPRewardIconManager.instance.DestroyRewardIcons();
	}

	public void ResetMyRankInfo()
	{
		this._myRankInfo.SetData(new PVPRankInfo.Data());
	}

	/// <summary>
	/// Splits one ranking response between two holders: rank figures go to _myRankInfo and stamina
	/// to _myPVPStaminaInfo. A null response leaves both untouched.
	/// </summary>
	public void SetMyRankInfoWithPVPStaminaInfo(Result_GET_MY_RANKING_INFO_PVP rawMyRankingInfo)
	{
		if (rawMyRankingInfo == null)
			return;

		// Ranking info
		PVPRankInfo.Data pvpRankInfo = new PVPRankInfo.Data();

		pvpRankInfo.season = rawMyRankingInfo.week_count;
		pvpRankInfo.rank = rawMyRankingInfo.my_rank;
		pvpRankInfo.totalRankUser = rawMyRankingInfo.total_users;
		pvpRankInfo.honourPoint = rawMyRankingInfo.my_score;
		pvpRankInfo.totalBattleCount = rawMyRankingInfo.total_count;
		pvpRankInfo.winBattleCount = rawMyRankingInfo.win_count;
		pvpRankInfo.offenseBattleCount = rawMyRankingInfo.my_attack_count;
		pvpRankInfo.grade = DataFunc.ConvertHexU32(rawMyRankingInfo.grade_code);
		pvpRankInfo.hasSeasonReward = rawMyRankingInfo.has_season_reward;

        _myRankInfo.SetData(pvpRankInfo);

		// Stamina
		PVPStaminaInfo.Data pvpStaminaInfo = new PVPStaminaInfo.Data();

		pvpStaminaInfo.curValue = rawMyRankingInfo.left_stamina;
		pvpStaminaInfo.maxValue = rawMyRankingInfo.max_stamina;
		pvpStaminaInfo.remainTimeForUpdate = rawMyRankingInfo.left_seconds;
		// Pairs the server's remaining seconds with the local GameRule.totalSecond at the moment
		// of receipt.
		pvpStaminaInfo.syncTimeWithServer = GameRule.totalSecond;

		_myPVPStaminaInfo.SetData(pvpStaminaInfo);

        this.pastSeasonTop = rawMyRankingInfo.past_season_top;
    }

	/// <summary>
	/// Refreshes stamina and only the season number of the rank info; the other rank fields keep
	/// their values.
	/// </summary>
	public void SetMyPVPStaminaInfo(Result_UPDATE_STAMINA_TIME_PVP rawMyPVPStaminaInfo)
	{
		if (rawMyPVPStaminaInfo == null)
			return;

		this._myRankInfo.UpdateSeasonData(rawMyPVPStaminaInfo.week_count);

		PVPStaminaInfo.Data pvpStaminaInfo = new PVPStaminaInfo.Data();
		
		pvpStaminaInfo.curValue = rawMyPVPStaminaInfo.left_stamina;
		pvpStaminaInfo.maxValue = rawMyPVPStaminaInfo.max_stamina;
		pvpStaminaInfo.remainTimeForUpdate = rawMyPVPStaminaInfo.left_seconds;
		pvpStaminaInfo.syncTimeWithServer = GameRule.totalSecond;
		
		_myPVPStaminaInfo.SetData(pvpStaminaInfo);
	}

	/// <summary>
	/// The flat array is laid out team by team, so entry i * maxTeamMemberCount + j is member j of
	/// team i. For example, with 3 members per team, team 1 member 2 reads index 5. A null or empty
	/// array leaves the team unchanged.
	/// </summary>
	public void SetMyPVPTeam(long[] pvpTeamMembers)
	{
		if (pvpTeamMembers == null || pvpTeamMembers.Length == 0)
			return;

		for (int i = 0; i < myPVPTeam.maxTeamCount; ++i)
		{
			for (int j = 0; j < myPVPTeam.maxTeamMemberCount; ++j)
			{
				myPVPTeam.SetMember(i, j, pvpTeamMembers[i * myPVPTeam.maxTeamMemberCount + j]);
			}
		}
	}

	/// <summary>
	/// Stores the server's reset count and time left, using the current local time as the sync
	/// point.
	/// </summary>
	public void SetMyPVPResetMatchingInfo(int resetCount, double remainSeconds)
	{
		PVPResetMatchingInfo.Data pvpResetMatchingInfo = new PVPResetMatchingInfo.Data();

		pvpResetMatchingInfo.curValue = resetCount;
		pvpResetMatchingInfo.maxValue = PVPManager.COST_PER_RESET_MATCHING;
		pvpResetMatchingInfo.remainTimeForUpdate = remainSeconds;
		pvpResetMatchingInfo.syncTimeWithServer = GameRule.totalSecond;

		_myPVPResetMatchingInfo.SetData(pvpResetMatchingInfo);
	}

	/// <summary>
	/// After a paid reset: no reset is left until the next update.
	/// </summary>
	public void ResetMyPVPResetMatchingInfo()
	{
		ResetMyPVPResetMatchingInfo(0);
	}

	/// <summary>
	/// Unlike SetMyPVPResetMatchingInfo, this stores no remaining time, and it stores -1 instead of
	/// the current local time as the sync value.
	/// </summary>
	public void ResetMyPVPResetMatchingInfo(int resetCount)
	{
		PVPResetMatchingInfo.Data pvpResetMatchingInfo = new PVPResetMatchingInfo.Data();

		pvpResetMatchingInfo.curValue = resetCount;
		pvpResetMatchingInfo.maxValue = PVPManager.COST_PER_RESET_MATCHING;
		pvpResetMatchingInfo.remainTimeForUpdate = 0;
		pvpResetMatchingInfo.syncTimeWithServer = -1;

		_myPVPResetMatchingInfo.SetData(pvpResetMatchingInfo);
	}

	/// <summary>
	/// Rebuilds the candidate list in server order, then sorts it unless sortType is DefaultOrder.
	/// A null list keeps the old candidates; an empty list clears them.
	/// </summary>
	public void SetMyMatchingPVPTeams(List<MatchingLordInfo> rawMatchingPVPTeamInfos, int sortType)
	{
		if (rawMatchingPVPTeamInfos == null)
			return;

		_myMatchingPVPTeams.Clear();

		foreach (MatchingLordInfo rawPVPTeamInfo in rawMatchingPVPTeamInfos)
		{
			PVPMonsterManager.Data data = new PVPMonsterManager.Data();

			data.userId = rawPVPTeamInfo.opp_lord_idx;
			data.nickName = rawPVPTeamInfo.nick_name;
			data.lordLevel = rawPVPTeamInfo.level;
			data.honourPoint = rawPVPTeamInfo.honour_point;
			data.isClear = rawPVPTeamInfo.is_clear;
			data.creatureInfos = rawPVPTeamInfo.creatures;
			if (data.creatureInfos != null)
			{
				for (int i = 0; i < data.creatureInfos.Count; ++i)
				{
					// Each creature gets a new client instance id, written into the server's own
					// CreatureInfo object, before SetData builds creature data from it.
					data.creatureInfos[i].crs_idx = GameRule.instance.GenerateInstanceID();
				}
			}
			data.creatureEquipmentInfos = rawPVPTeamInfo.equipments;
			data.creatureCostumeInfos = rawPVPTeamInfo.costumes;
			data.creatureRetentionCostumeInfos = rawPVPTeamInfo.all_costumes;
			data.lordMasteryInfos = rawPVPTeamInfo.lord_mastery;
			data.soulGears = rawPVPTeamInfo.soulgears;
			data.retentionSoulGears = rawPVPTeamInfo.all_soulgears;
			data.grade = DataFunc.ConvertHexU32(rawPVPTeamInfo.grade_code);

			PVPMonsterManager pvpMonsterManager = new PVPMonsterManager();
			pvpMonsterManager.SetData(data);

			_myMatchingPVPTeams.Add(pvpMonsterManager);
		}

		// CpUpOrder sorts by team CP from high to low (cp2 compared with cp1), and any other
		// non-default value sorts from low to high. For teams of 300 and 500 CP, CpUpOrder gives
		// 500 then 300. List.Sort is not stable, so teams with equal CP may swap places.
		if (sortType != (int)PVPMatchingPartyListSortType.DefaultOrder)
		{
			this._myMatchingPVPTeams.Sort( ( PVPMonsterManager e1, PVPMonsterManager e2) =>
			                              {
				float cp1 = e1.GetTeamCP();
				float cp2 = e2.GetTeamCP();
				
				if (sortType == (int)PVPMatchingPartyListSortType.CpUpOrder)
				{
					return cp2.CompareTo(cp1);
				}
				else
				{
					return cp1.CompareTo(cp2);
				}
			});		
		}
	}

	/// <summary>
	/// Builds the opponent from a server record the same way candidates are built, but writes into
	/// the existing _oppPVPTeam object instead of creating one.
	/// </summary>
	public void SetOppPVPTeam(MatchingLordInfo rawOppPVPTeamInfo)
	{
		if (rawOppPVPTeamInfo == null)
			return;

		PVPMonsterManager.Data data = new PVPMonsterManager.Data();

		data.userId = rawOppPVPTeamInfo.opp_lord_idx;
		data.nickName = rawOppPVPTeamInfo.nick_name;
		data.lordLevel = rawOppPVPTeamInfo.level;
		data.honourPoint = rawOppPVPTeamInfo.honour_point;
		data.isClear = false;	// Is pvp mode is always clear, so the value is not needed
		data.creatureInfos = rawOppPVPTeamInfo.creatures;
		if (data.creatureInfos != null)
		{
			for (int i = 0; i < data.creatureInfos.Count; ++i)
			{
				data.creatureInfos[i].crs_idx = GameRule.instance.GenerateInstanceID();
			}
		}
		data.creatureEquipmentInfos = rawOppPVPTeamInfo.equipments;
		data.creatureCostumeInfos = rawOppPVPTeamInfo.costumes;
		data.creatureRetentionCostumeInfos = rawOppPVPTeamInfo.all_costumes;
		data.lordMasteryInfos = rawOppPVPTeamInfo.lord_mastery;
		data.soulGears = rawOppPVPTeamInfo.soulgears;
		data.retentionSoulGears = rawOppPVPTeamInfo.all_soulgears;
		data.grade = DataFunc.ConvertHexU32(rawOppPVPTeamInfo.grade_code);

		_oppPVPTeam.SetData(data);
	}

	/// <summary>
	/// Uses the caller's object as the opponent without copying, so later changes to that object
	/// show here too. Null is ignored.
	/// </summary>
	public void SetOppPVPTeam(PVPMonsterManager pvpMonsterManager)
	{
		if (pvpMonsterManager == null)
			return;

		_oppPVPTeam = pvpMonsterManager;
	}

	/// <summary>
	/// Checks run in order, and each failure returns early: PvP dungeons must exist, the team
	/// composition must be valid, stamina must be enough, and lord stamina must be below 999. Only
	/// after all pass are the match flags set and the start request sent.
	/// </summary>
	public void StartGame(long oppUserId, bool isRevenge)
	{
		if (_isPlaying == true)
			return;

		List<DungeonData> dungeonDatas = DungeonManager.instance.GetDungeonsInRegion((int)ServerDefinedID.RegionPVP);
		if (dungeonDatas.Count == 0)
		{
			MessageBoxData messageBoxData = new MessageBoxData();
			messageBoxData.messageText = string.Format("No any dungeon exist in PVP region : {0}", (int)ServerDefinedID.RegionPVP);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			return;
		}

		// Notice to require enough party members
		// popupLordNoticeInvalidTeam
		if( false == myPVPTeam.isValidTeamComposition )
		{
			MessageBoxData messageBoxData = new MessageBoxData();
			messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PVPNotRegistered);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);	
			return;
		}
		
		// When stamina is short, a prompt opens and the start stops here; nothing retries it
		// automatically.
		if (false == this.CheckAndChargePVPStamina(COST_PER_PLAY)) return;

		// Notice to lord cap
		// popupLordNoticeMaxStamina
		if( 999 <= LordUserManager.instance.lordUser.stamina )
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.LordNoticeMaxStaminaInPVP);
			return;
		}

		this._isPlaying = true;
		this._bIsFriendlyMatch = false;
		this._isRevengeBattle = isRevenge;

		// Random.Range with int bounds excludes 20, so 0 to 19 are drawn and 10 of those 20 values
		// give the player the first turn: even odds.
		this._firstTurnCamp = UnityEngine.Random.Range(0, 20) < 10 ? GameCampType.Player : GameCampType.Enemy;

		// The input-blocking window opens only when SendReqPVPStart returns true.
		if (NetworkManager.instance.SendReqPVPStart(oppUserId, isRevenge) == true)
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
	}

	/// <summary>
	/// Runs the same dungeon and team checks as StartGame, but charges no stamina, skips the lord
	/// stamina check and marks the match as friendly.
	/// </summary>
	public void StartFriendlyGame(long oppUserId)
	{
		if (_isPlaying == true)
			return;

		List<DungeonData> dungeonDatas = DungeonManager.instance.GetDungeonsInRegion((int)ServerDefinedID.RegionPVP);
		if (dungeonDatas.Count == 0)
		{
			MessageBoxData messageBoxData = new MessageBoxData();
			messageBoxData.messageText = string.Format("No any dungeon exist in PVP region : {0}", (int)ServerDefinedID.RegionPVP);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			return;
		}

		// Notice to require enough party members
		// popupLordNoticeInvalidTeam
		if( false == myPVPTeam.isValidTeamComposition )
		{
			MessageBoxData messageBoxData = new MessageBoxData();
			messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PVPNotRegistered);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);	
			return;
		}
		
		this._isPlaying = true;
		this._bIsFriendlyMatch = true;
		this._firstTurnCamp = UnityEngine.Random.Range(0, 20) < 10 ? GameCampType.Player : GameCampType.Enemy;

		if (NetworkManager.instance.SendReqFriendlyPVPStart(oppUserId) == true)
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
	}

	/// <summary>
	/// Charges nothing itself; it only returns whether stamina covers cost. When stamina is short,
	/// it opens an icon message box. With potions in the inventory, it offers a potion, handled by
	/// OnUsePVPStaminaPotionMessageResult. With none, it offers a cash purchase at the shop price,
	/// handled by OnChargePVPStaminaMessageResult. Either way it returns false.
	/// </summary>
	private bool CheckAndChargePVPStamina(int cost)
	{
		if (this.myPVPStaminaInfo.IsEnough(cost) == false)
		{
			int usablePotion = InventoryItemManager.instance.ItemStackCount(ItemFunctionType.PVPStaminaPotion);

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);
			MessageBoxGUIIcon gui = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;

			MessageBoxIconData iconData = new MessageBoxIconData();
			if (usablePotion > 0)
			{
				int cost2 = 1;
				// The text receives the potion count before and after using one; with 3 potions it
				// gets 3 and 2.
				string messageText = string.Format(StringTableManager.GetString(MessageBoxType.UsePVPStaminaPotion), usablePotion, usablePotion - 1);
				iconData.SetMessageBoxData(
					string.Empty
					, messageText
					, cost2.ToString()
					, string.Empty
					, SpriteManager.GetShopMoneyIconName(RewardType.PVPStaminaPotion)
					, OnUsePVPStaminaPotionMessageResult);
				gui.Show(iconData);
			}
			else
			{
				int shopProductPrice = GameRule.GetShopProductPrice((int)SHOP_PRODUCTID_MAPPING.ChargePvpStamina);

				string messageText = string.Format(StringTableManager.GetString(MessageBoxType.ChargePVPStamina), shopProductPrice);
				iconData.SetMessageBoxData(
					string.Empty
					, messageText
					, shopProductPrice.ToString()
					, string.Empty
					, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby)
					, OnChargePVPStaminaMessageResult);
				gui.Show(iconData);
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// Acts only on OK, and sends the potion's dataId as uppercase hex, so a dataId of 255 is sent
	/// as FF.
	/// </summary>
	void OnUsePVPStaminaPotionMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultData.Type.OK)
			return;

		InventoryItemData itemData = InventoryItemManager.instance.GetItem(ItemFunctionType.PVPStaminaPotion);
		
		NetworkManager.instance.SendUseInvenItem(itemData.dataId.ToString("X"));
	}

	/// <summary>
	/// Re-reads the price at confirmation time; if the lord's cash is below it, shop guidance opens
	/// instead of the charge request.
	/// </summary>
	void OnChargePVPStaminaMessageResult(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultData.Type.OK)
			return;

		int shopProductPrice = GameRule.GetShopProductPrice((int)SHOP_PRODUCTID_MAPPING.ChargePvpStamina);
		if (shopProductPrice > LordUserManager.instance.lordUser.cash)
		{
			ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, shopProductPrice, ShopPopupMessage.DoBuyCashToEnterDungeon);
			return;
		}

		NetworkManager.instance.SendShopChargePVPStamina();
		return;
	}

	/// <summary>
	/// Clears the playing flag so a new match can start.
	/// </summary>
	public void FinishGame(bool isWin)
	{
		this._isPlaying = false;
	}

	/// <summary>
	/// Chooses the friendly or ranked result request by the flag set at start. Both send the
	/// current dungeon id, dungeon key, outcome, abusing score and compressed stat trace log. The
	/// friendly path first marks the GameOver window as friendly.
	/// </summary>
	public void SendGameResult(bool isWin)
	{
		if (bIsFriendlyMatch)
		{
			GameOverGUI gui = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
			gui.isFriendlyMatch = true;

			NetworkManager.instance.SendReqFriendlyPVPResult(DungeonManager.instance.curDungeonId
			                                                 , LordUserManager.instance.lordUser.dungeonKey
			                                                 , isWin
			                                                 , AbusingScoreManager.instance.abusingScore
			                                                 , StatChangeTraceLogManager.instance.CompressedTraceLog() );
		}
		else
		{
			NetworkManager.instance.SendReqPVPResult(DungeonManager.instance.curDungeonId
			                                         , LordUserManager.instance.lordUser.dungeonKey
			                                         , isWin
			                                         , AbusingScoreManager.instance.abusingScore
			                                         , StatChangeTraceLogManager.instance.CompressedTraceLog() );
		}
	}

	/// <summary>
	/// Refills rank, stamina, opponent, revenge flag and first turn from a snapshot, and marks a
	/// match as in progress, so a restored battle blocks new starts just like a live one.
	/// </summary>
	public void RestoreBasisInfo(GameSnapShotSystem.BasisSnapInfo.PVPBasisSnapInfo pvpBasisSnapInfo)
	{
		this.myRankInfo.SetData(pvpBasisSnapInfo.myRankingInfoData);
		this.myPVPStaminaInfo.SetData(pvpBasisSnapInfo.myPVPStaminaInfoData);
		this.oppPVPTeam.SetData(pvpBasisSnapInfo.oppPVPTeamData);
		this._isRevengeBattle = pvpBasisSnapInfo.isRevengeBattle;
		this._firstTurnCamp = pvpBasisSnapInfo.firstTurnCamp;

		this._isPlaying = true;
	}

	/// <summary>
	/// Builds the post-match rank from the server's rank, score and attack count. Season and total
	/// users are kept from the current rank, and this match is counted locally: with 10 battles and
	/// 6 wins before a win, it stores 11 and 7. A null response leaves the cached result as it was.
	/// </summary>
	public void CalculateAndCacheResultRankInfo(bool isWin, Result_REQ_RESULT_PVP rawResultRankingInfo)
	{
		if (rawResultRankingInfo == null)
			return;

		// Ranking info
		PVPRankInfo.Data pvpRankInfo = new PVPRankInfo.Data();

		pvpRankInfo.season = myRankInfo.season;
		pvpRankInfo.rank = rawResultRankingInfo.my_rank;
		pvpRankInfo.totalRankUser = myRankInfo.internalData.totalRankUser;
		pvpRankInfo.honourPoint = rawResultRankingInfo.my_score;
		pvpRankInfo.totalBattleCount = myRankInfo.totalBattleCount + 1;
		pvpRankInfo.winBattleCount = myRankInfo.winBattleCount + (isWin ? 1 : 0);
		pvpRankInfo.offenseBattleCount = rawResultRankingInfo.my_attack_count;

		_resultRankInfo.SetData(pvpRankInfo);
	}

	/// <summary>
	/// Applies an expected-score curve to the honour gap, read from the stored opponent team and
	/// rank info. With the opponent 500 points higher, rInput is 1 and expData = 1/(1+10) ≈ 0.091.
	/// A win then gives 50 * 0.909 ≈ 45, and a loss, scaled by 0.9, gives 50 * -0.082 ≈ -4.
	/// </summary>
	int CalculateAcquirableHonourPoint(bool isWin, int myHonourPoint, int oppHonourPoint)
	{
		double honourDiff = (double)oppPVPTeam.honourPoint - (double)myRankInfo.honourPoint;
		// A 123-point gap becomes 0.246 here and is stored as 0.25.
		float rInput = (float)System.Math.Round(honourDiff/500, 2);			// Round to 2 chars after dot (.)
		float expData = 1/(1+Mathf.Pow(10, rInput));
		expData = isWin ? 1-expData : -expData * 0.9f;

		return Mathf.RoundToInt(50 * expData);
	}

	/// <summary>
	/// Applies the items in ascending item_count order, then the lord data, then caches the season
	/// reward figures. A null item list skips only the item step; a null response does nothing.
	/// </summary>
	public void TakeAndApplyReward(Result_REQ_MY_REWARD_PVP rawMyRewardInfo)
	{
		if (rawMyRewardInfo == null)
			return;

		if (rawMyRewardInfo.items != null)
		{
			rawMyRewardInfo.items.Sort((ItemInfo e1, ItemInfo e2) =>
			{
				// Subtraction comparer: the result is negative when e1 has fewer items, so smaller
				// stacks come first.
				return e1.item_count - e2.item_count;
			});

			foreach (ItemInfo itemInfo in rawMyRewardInfo.items)
			{
				InventoryItemManager.instance.UpdateItem(itemInfo);
			}
		}

		LordFlag lordFlag = LordUserManager.instance.UpdateServerData(rawMyRewardInfo.lord_info);
		EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

		// Reward info
		PVPRewardInfo.Data seasonRewardRankInfo = new PVPRewardInfo.Data();
		
		seasonRewardRankInfo.rank = rawMyRewardInfo.my_rank;
		seasonRewardRankInfo.rankRate = rawMyRewardInfo.upper_rate;
		seasonRewardRankInfo.totalBattleCount = rawMyRewardInfo.attend;
		seasonRewardRankInfo.grade = DataFunc.ConvertHexU32( rawMyRewardInfo.grade_code );

		_seasonRewardInfo.SetData(seasonRewardRankInfo);
	}

	/// <summary>
	/// Hides loading, raises the PvP start event, then enters the stage; _isPlaying stays true for
	/// the match.
	/// </summary>
	public void OnStartGameCompleted()
	{
		GameApp.instance.LoadingGUI(false);
		EventGenerator.instance.UpdatePVPStartGameCompleted();

		GameApp.instance.StartGameStage(true);
	}

	/// <summary>
	/// Clears the playing flag so the player can try again. A check-time error raises its own
	/// event; any other error shows the server message.
	/// </summary>
	public void OnStartGameFailed(string cmd, ErrorCodes errorCode)
	{
		this._isPlaying = false;

		if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
		{
			EventGenerator.instance.UpdatePVPCheckTime();
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage(cmd, errorCode, string.Empty);
		}
	}
	
	/// <summary>
	/// Zeroes the stored CP and raises the refresh event; SetDimensionBreakMatchingCP only stores
	/// the value and raises nothing.
	/// </summary>
	public void InitDimensionBreakMatchingCP()
	{
		this.dimensionBreakMatchingCP	= 0;
		EventGenerator.instance.UpdateDimensionBreakMatchingPPRefresh();
	}
	
	public int	GetDimensionBreakMatchingCP()
	{
		return this.dimensionBreakMatchingCP;
	}
	
	public void SetDimensionBreakMatchingCP(int pvpTeampCP)
	{
		this.dimensionBreakMatchingCP	= pvpTeampCP;
	}

	/// <summary>
	/// Delegates to DungeonPassiveTableManager for the passive skill ids of the given character
	/// type and dungeon.
	/// </summary>
	public List<int> GetDungeonBuffPassiveSkillIdList(CharacterType player, int curDungeonId)
	{
		return DungeonPassiveTableManager.GetSkillIds(player, curDungeonId);
	}

	#endregion PUBLIC 
}
