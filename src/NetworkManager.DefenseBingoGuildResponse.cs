/*
 * Handles server responses for defense waves and results, the bingo event, level-up package
 * rewards and guild screens, as one part of the network manager. Each handler deserializes its own
 * post string back into the request packet and passes it to ParseRecievePacket with the response
 * text. It then branches on the ERROR code, usually showing a server alarm and returning on
 * anything but SUCCESS. On success it copies the result into the matching manager singletons and
 * raises EventGenerator or GUI updates. The defense result path stores the raw strings in
 * dungeonPostString and dungeonResponseString so ExecuteDefenseGameResult can replay them later.
 */
using UnityEngine;
using System;
using BestHTTP;

using NPA;

public partial class NetworkManager : MonoBehaviour, INPListenerType, INPListener, INPRecvNotificationListener, INPBannerListener, INPOnCloseListener, INPPlateListener, INPRuntimePermissionListener
{
	#region Defense
	/// <summary>
	/// Response to a request for the next defense wave. The saved stage file is deleted unless the
	/// network was unreachable, so an offline failure keeps the save for the retry. On success the
	/// wave count is raised before SetupWave reads currentWave, so the stage is built for the new
	/// wave rather than the one just finished.
	/// </summary>
	private void OnDefenseWaveGame(string postString, string responseString)
	{
		Packet_REQ_WAVE_GAME_DEFENCE reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_WAVE_GAME_DEFENCE>(postString);
		Result_REQ_WAVE_GAME_DEFENCE resultPacket = ParseRecievePacket<Result_REQ_WAVE_GAME_DEFENCE>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			ES2.Delete(Global.tagSave);
		}

		// 네트워크 없으면 진행
		if (resultPacket.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			// Passing FallbackSendDefenseWaveGame lets the alarm resend the wave request, and the
			// early return leaves all wave state untouched for that retry.
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, FallbackSendDefenseWaveGame);
			return;
		}

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			// A rejected wave undoes the preparation: exiting the battle is allowed again, the
			// next-wave flag is cleared and the dungeon key is reset to 0 before the server
			// message is shown.
			MenuButtonGUI menuButton = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
			if (menuButton != null)
			{
				menuButton.IsDisableExitBattle = false;
			}

			DungeonDefenseManager.instance.isPreparingNextWave = false;

			LordUserManager.instance.lordUser.dungeonKey = 0;

			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		// The stat trace log and abusing score are reset only once the server has accepted the
		// wave, so each wave starts counting from zero.
		StatChangeTraceLogManager.instance.ResetLog();
		AbusingScoreManager.instance.ResetAbusingScore();

		DungeonDefenseManager.instance.IncreaseWaveCount();
		GameStage.instance.SetupWave(DungeonDefenseManager.instance.currentWave);

		EventGenerator.instance.UpdateWaveCompletion(DungeonDefenseManager.instance.currentWave);
	}

	/// <summary>
	/// Response to the defense game result. The raw strings are kept in fields for
	/// ExecuteDefenseGameResult, which rebuilds the packets from them, so they must be stored
	/// before any early return. Rewards are applied here only when the game-over window is already
	/// waiting for this packet; otherwise the stored strings stay for a later
	/// ExecuteDefenseGameResult call.
	/// </summary>
	private void OnDefenseGameResult(string postString, string responseString)
	{
		Packet_REQ_RESULT_GAME_DEFENCE reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(postString);
		Result_REQ_RESULT_GAME_DEFENCE resultPacket = ParseRecievePacket<Result_REQ_RESULT_GAME_DEFENCE>(reqPacket, responseString);

		dungeonPostString = postString;
		dungeonResponseString = responseString;

		if (resultPacket.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			// Unless the failure is a lost connection, both the tag save and the game snapshot are
			// dropped, because the server has already answered for this run.
			ES2.Delete(Global.tagSave);
			GameSnapShotSystem.instance.DestroySnapShot();
		}

		// 네트워크 없으면 보류
		if (resultPacket.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, FallbackSendDefenseGameResult);
			return;
		}

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		// 결과창뜬뒤에 게임패킷을 받은때도 있다. 이경우 즉시 처리함.
		GameOverGUI gameOverGui = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
		// The result packet can arrive after the result window has opened; isExpectRefreshPacket
		// marks that case and the reward is processed at once.
		if (gameOverGui != null && gameOverGui.isExpectRefreshPacket == true)
		{
			ExecuteDefenseGameResult();
		}

		// The daily achievement code arrives as a hex string and is converted with ConvertHexU32
		// before being marked and queued as a system notification.
		if (resultPacket.daily_achieve == true)
		{
			SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(resultPacket.daily_achieve_code)));
		}

		if (resultPacket.permanent_achieve_arr != null)
		{
			// Each permanent achievement entry is queued only when its permanent_achieve flag is
			// set; a null array skips the loop.
			foreach (PermanentAchieve data in resultPacket.permanent_achieve_arr)
			{
				if (data.permanent_achieve == true)
				{
					SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(data.acv_permanent_code)));
				}
			}
		}
	}

	/// <summary>
	/// Response to the dungeon key check. A failure destroys the snapshot and shows the server
	/// message; success restores the game stage through RestoreGameStage with false.
	/// </summary>
	public void OnCheckDefenseDungeonKey(string postString, string responseString)
	{
		Packet_CHECK_DUNGEON_KEY_DEFENCE reqPacket = UtilFunc.JsonDeserialize<Packet_CHECK_DUNGEON_KEY_DEFENCE>(postString);
		Result_CHECK_DUNGEON_KEY_DEFENCE resultPacket = ParseRecievePacket<Result_CHECK_DUNGEON_KEY_DEFENCE>(reqPacket, responseString);

		// 키체크에는 네트워크 접속 불가상황이 순서적으로 없기때문에 아래 구문 필요없다고 판단함.
		// 키체크는 결과창이 열렸다는 조건이기도 해서 스테이지는 항상 정리된다. 저장할 필요 없음.

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			GameSnapShotSystem.instance.DestroySnapShot();
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GameApp.instance.RestoreGameStage(false);
	}
	
	/// <summary>
	/// Response to a defense result sent when the run is cancelled. It shares the offline,
	/// save-clearing and error handling of OnDefenseGameResult, but applies the reward right away
	/// with flags true, false instead of waiting for the game-over window. It then opens
	/// DefenseRewardGUI to show it.
	/// </summary>
	private void OnDefenseGameResultForCancellation(string postString, string responseString)
	{
		Packet_REQ_RESULT_GAME_DEFENCE reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(postString);
		Result_REQ_RESULT_GAME_DEFENCE resultPacket = ParseRecievePacket<Result_REQ_RESULT_GAME_DEFENCE>(reqPacket, responseString);

		dungeonPostString = postString;
		dungeonResponseString = responseString;

		if (resultPacket.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			ES2.Delete(Global.tagSave);
			GameSnapShotSystem.instance.DestroySnapShot();
		}

		// 네트워크 없으면 보류
		if (resultPacket.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			// The fallback here is the cancellation resend, so a retry goes back through this same
			// handler and not the normal result path.
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, FallbackSendDefenseGameResultForCancellation);
			return;
		}

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		// 보상로직을 일부 수정하여 여기서 처리해야 함.
		ExceuteDungeonReward(reqPacket, resultPacket, true, false);

		// The reward window is first created through a Create GUI event and then fetched, so
		// GetWindow can find it; the null check skips display if it was not created.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DefenseRewardGUI);

		// 결과창 표시.
		DefenseRewardGUI defenseRewardGui = GUIManager.instance.GetWindow(WindowType.DefenseRewardGUI) as DefenseRewardGUI;
		if (defenseRewardGui != null)
		{
			defenseRewardGui.SetServerReward(true, false, true);
			defenseRewardGui.OpenWindow();
		}
	}

	/// <summary>
	/// Replays the stored defense result by parsing dungeonPostString and dungeonResponseString
	/// again. It returns false only when the network was unreachable and a resend through
	/// FallbackSendGameResult is offered; every other outcome, success or server error, returns
	/// true. On a server error it still finishes the dungeon locally: key to 0, statistics,
	/// failed-reward info, auto flag, and the ReadyDungeonResultData event. The stored strings are
	/// then emptied.
	/// </summary>
	public bool ExecuteDefenseGameResult()
	{
		Packet_REQ_RESULT_GAME_DEFENCE reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(dungeonPostString);
		Result_REQ_RESULT_GAME_DEFENCE resultPacket = ParseRecievePacket<Result_REQ_RESULT_GAME_DEFENCE>(reqPacket, dungeonResponseString);
		// When the dungeon list came from the tutorial, the recommended mercenary friend list is
		// cleared before the result is handled.
		if (FriendManager.instance.isTutorialDungeonList == true)
		{
			FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
		}

		// 네트워크 없으면 보류
		if (resultPacket.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, FallbackSendGameResult);
			return false;
		}

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);

			// 실패했다고 해도 파괴에 대한 처리는 필요함.
			LordUserManager.instance.lordUser.dungeonKey = 0;
			
			GameStatistics.instance.DungeonClear();
			// The extra statistics call is made only for regions the GameRule check accepts.
			if (GameRule.instance.IsCoocooRegion(DungeonManager.instance.curRegionId))
			{
				GameStatistics.instance.CoocooDungeon();
			}
					
			// 보상에 대해서 무조건 이처리 들어가야 함.
			LordUserManager.instance.dungeonServerReward.ReadyInfoOnRewardFail();
			LordUserManager.instance.dungeonClientReward.ReadyInfoOnRewardFail();
					
			// 다시 시작하기시 오토 기능 초기화.
			GameConfig.instance.isUsedAuto = false;

			// Raising ReadyDungeonResultData lets the result screen proceed even though the server
			// refused the result.
			EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);
			
			dungeonPostString = string.Empty;
			dungeonResponseString = string.Empty;

			return true;
		}
		
		// On success the reward is applied with flags true, true; the stored strings are left as
		// they are in this branch.
		ExceuteDungeonReward(reqPacket, resultPacket, true, true);

		return true;
	}
	#endregion

	#region Bingo
	/// <summary>
	/// Response to the bingo event info request. The event code, level, line count and board are
	/// copied into BingoEventManager. The first response after isFirst is set only stores the data
	/// and clears the flag; every later response also opens the bingo window, creating it if
	/// needed, and redraws it.
	/// </summary>
	private void OnGetBingoEventInfo(string postString, string responseString)
	{
		Packet_REQ_BINGO_INFO reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_BINGO_INFO>(postString);
		Result_BINGO_INFO resultPacket = ParseRecievePacket<Result_BINGO_INFO>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		BingoEventManager.instance.eventCode = resultPacket.event_code;
		BingoEventManager.instance.level = resultPacket.event_level;
		BingoEventManager.instance.line = resultPacket.line_count;
		BingoEventManager.instance.data = resultPacket.board;

		if (BingoEventManager.instance.isFirst == true)
		{
			BingoEventManager.instance.isFirst = false;
		}
		else
		{
			EventBingoGUI eventBingoGui = GUIManager.instance.GetWindow(WindowType.EventBingo) as EventBingoGUI;
			if (eventBingoGui == null) eventBingoGui = GUIManager.instance.OpenAndReturnWindow(WindowType.EventBingo) as EventBingoGUI;
			eventBingoGui.OpenWindow();
			eventBingoGui.UpdateDisplay();
		}
	}

	/// <summary>
	/// Response to a bingo cell check. It updates lord data and event coins, then applies every
	/// reward by type. Next it handles achievements and equipment book entries, finds the first
	/// board cell that changed, stores the new board and lets the bingo window animate the result.
	/// The old board and line count in BingoEventManager are read before being overwritten, so the
	/// steps at the end must stay in this order.
	/// </summary>
	private void OnGetBingoCheck(string postString, string responseString)
	{
		Packet_REQ_BINGO_CHECK reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_BINGO_CHECK>(postString);
		Result_BINGO_CHECK resultPacket = ParseRecievePacket<Result_BINGO_CHECK>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		EventBingoGUI eventBingoGui = GUIManager.instance.GetWindow(WindowType.EventBingo) as EventBingoGUI;
		
		LordFlag lordInfoFlg = LordUserManager.instance.UpdateServerData(resultPacket.lord_info);
		EventGenerator.instance.UpdateLordInfo(lordInfoFlg);
		
		LordUserManager.instance.lordUser.eventCoin = resultPacket.event_coin;
		
		// A line reward is assumed only when the line count changed and more than one reward came
		// back, the first entry being the cell reward and the rest line rewards.
		bool isLineReward = false;

		if(BingoEventManager.instance.line != resultPacket.line_count)
		{
			if(resultPacket.reward_info.Count > 1)
			{
				isLineReward = true;
			}
		}
		
		foreach(BingoReward info in resultPacket.reward_info)
		{
			// Each reward entry is applied by the first non-null field in the order equipment,
			// monster, gene, item, costume; any further fields on the same entry are ignored.
			if(info.reward_equipment != null)
			{
				InventoryEquipmentData equipData = new InventoryEquipmentData(info.reward_equipment);
				InventoryEquipmentManager.instance.AddItem(equipData);
				
				//신규 획득 장비
				InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);

				// The statistics calls for equipment, monsters and creatures here all pass the
				// same fixed source label string.
				GameStatistics.instance.OptainEquipment("상점", info.reward_equipment);
			}
			else if(info.reward_monster != null)
			{
				InventoryMonsterData monsterData = new InventoryMonsterData(info.reward_monster);
				InventoryMonsterManager.instance.AddItem(monsterData);
				
				//신규 획득 몬스터
				InventoryMonsterManager.instance.SaveNewCreatureOptain(monsterData.instanceId);

				GameStatistics.instance.OptainMonster("상점", info.reward_monster);
			}
			else if(info.reward_gene != null)
			{
				GeneDataManager.instance.UpdateGene(info.reward_gene);

				// The gene count in the packet is replaced with the table value so the window
				// shows the granted amount. The first reward entry is the cell reward and is
				// looked up in the check reward table by event code and level. Later entries are
				// line rewards and are matched in the line reward table on the new line_count as
				// well. The gene code is parsed with int.Parse and passed through ConverHexToDec
				// before comparing to rewardValue01. If no row matches, the packet count is left
				// as sent.
				if(info == resultPacket.reward_info[0])
				{
					foreach(BingoCheckReward data in BingoCheckRewardManager.instance.data)
					{
						if(data.eventCode == resultPacket.event_code && data.eventLevel == resultPacket.event_level
							&& data.rewardValue01 == DataFunc.ConverHexToDec(int.Parse(info.reward_gene.gene_code)))
						{
							info.reward_gene.gene_count = data.rewardValue02;
							break;
						}
					}
				}
				else
				{
					foreach(BingoLineReward data in BingoLineRewardManager.instance.data)
					{
						if(data.eventCode == resultPacket.event_code && data.eventLevel == resultPacket.event_level
							&& data.lineNo == resultPacket.line_count
							&& data.rewardValue01 == DataFunc.ConverHexToDec(int.Parse(info.reward_gene.gene_code)))
						{
							info.reward_gene.gene_count = data.rewardValue02;
							break;
						}
					}
				}
				
				GameStatistics.instance.OptainGene(info.reward_gene.gene_code);
				
				// A gene reward can also carry a creature, which is added to the creature
				// inventory and announced as a hero obtained from a gene.
				if(info.reward_creature != null)
				{
					InventoryCreatureData monsterData = new InventoryCreatureData(info.reward_creature, LordType.Normal);
					InventoryCreatureManager.instance.AddItem(monsterData);
					EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.OptainHeroFromGene, monsterData.instanceId);

					GameStatistics.instance.OptainCreature("상점", monsterData);
				}
			}
			else if(info.reward_item != null)
			{
				// The current count is read before UpdateItem, and the packet's item_count is then
				// rewritten to the difference so later display shows the amount gained. Example:
				// holding 30 and receiving item_count 45 leaves 15 in the packet.
				int deltaCoin = info.reward_item.item_count - InventoryItemManager.instance.GetItemCount(info.reward_item.item_idx);

				InventoryItemManager.instance.UpdateItem(info.reward_item);

				info.reward_item.item_count = deltaCoin;
			}
			else if(info.reward_costume != null)
			{
				InventoryCostumeData costumeData = new InventoryCostumeData(info.reward_costume);
				InventoryCostumeManager.instance.AddItem(costumeData);
				
				InventoryCostumeManager.instance.UpdateGUIList();
			}
		}

		if (resultPacket.permanent_achieve_arr != null)
		{
			foreach (PermanentAchieve data in resultPacket.permanent_achieve_arr)
			{
				if (data.permanent_achieve == true)
				{
					SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(data.acv_permanent_code)));
				}
			}
		}

		// All equipment book entries are added first and the dictionary is saved once after the
		// loop.
		if (resultPacket.equip_books != null)
		{
			foreach (EquipBook data in resultPacket.equip_books)
			{
				EquipmentDictionaryManager.instance.AddEquipmentDataID(data.equip_code, data.book_idx);
			}

			EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
		}

		// Scans the 25 board cells in order and keeps the first index whose value differs from the
		// stored board; if none differ, diffIndex stays -1. Both boards must have at least 25
		// entries.
		int diffIndex = -1;

		for(int i=0; i<25; ++i)
		{
			if(BingoEventManager.instance.data[i] != resultPacket.board[i])
			{
				diffIndex = i;
				break;
			}
		}

		// The manager is updated only after the diff and line comparisons above, which rely on the
		// previous values.
		BingoEventManager.instance.eventCode = resultPacket.event_code;
		BingoEventManager.instance.level = resultPacket.event_level;
		BingoEventManager.instance.line = resultPacket.line_count;
		BingoEventManager.instance.data = resultPacket.board;

		eventBingoGui.UpdateDisplay();
		
		// The window gets the rewards, the changed cell index, the line reward flag and whether
		// the level was completed.
		eventBingoGui.CheckElement(resultPacket.reward_info, diffIndex, isLineReward, resultPacket.is_level_complete);
	}
	#endregion

	#region Levelup Package
	/// <summary>
	/// Response to claiming level-up package rewards. ERROR_PVP_CHECK_TIME fails quietly with no
	/// alarm, and any other error shows the server message. On success each level in levelup_bonus
	/// is marked received on the lord user. Then an open LevelUpPackagePopupGUI, if one exists in
	/// the scene, is refreshed, and the DungeonGetRewardAsMail client message is shown.
	/// </summary>
	public void OnLevelupPackageRewardResult(string postString, string responseString)
	{
		Packet_REQ_LEVELUP_BONUS reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_LEVELUP_BONUS>(postString);
		Result_REQ_LEVELUP_BONUS resultPacket = ParseRecievePacket<Result_REQ_LEVELUP_BONUS>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			if (resultPacket.ERROR != ErrorCodes.ERROR_PVP_CHECK_TIME)
			{
				AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			}
			return;
		}

		LordUser lordUser = LordUserManager.instance.lordUser;

		foreach (int levelUpPackageLv in resultPacket.levelup_bonus)
		{
			lordUser.SetLevelupPackageRewardReceived(levelUpPackageLv);
		}

		LevelUpPackagePopupGUI levelUpPackagePopupGui = FindObjectOfType(typeof(LevelUpPackagePopupGUI)) as LevelUpPackagePopupGUI;
		if (levelUpPackagePopupGui != null)
		{
			levelUpPackagePopupGui.RefreshUI();
		}

		AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonGetRewardAsMail);
	}
	#endregion


	#region Guild
	/// <summary>
	/// Response to the guild info request made during login. networkContentHelper.ProcessLogin is
	/// called on both the error and the success path, so the login sequence goes on whether or not
	/// guild info loads. Achievements are all queued first and Notify is called once, only if at
	/// least one was queued. The guild attendance info is reset before the guild state and members
	/// are set.
	/// </summary>
	private void OnGetGuildLoginInfo(string postString, string responseString)
	{
		Packet_GET_MY_GUILD_INFO reqPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_GUILD_INFO>(postString);
		Result_GET_MY_GUILD_INFO resultPacket = ParseRecievePacket<Result_GET_MY_GUILD_INFO>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			networkContentHelper.ProcessLogin();
			return;
		}

		bool isReceivedPermanentArchieve = false;

		if (resultPacket.permanent_achieve_arr != null)
		{
			foreach (PermanentAchieve data in resultPacket.permanent_achieve_arr)
			{
				if (data.permanent_achieve == true)
				{
					SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(data.acv_permanent_code)));
					isReceivedPermanentArchieve = true;
				}
			}
		}

		if (isReceivedPermanentArchieve == true)
		{
			SystemNotificationManager.instance.Notify();
		}

		GuildSystemManager.instance.InitGuildAttInfo();
		
		GuildSystemManager.instance.SetMyGuildState(resultPacket.guild_info, resultPacket.guild_member, false);
			
		networkContentHelper.ProcessLogin();
	}

	/// <summary>
	/// Response to the recommended guild search for a user with no guild. A failed request and an
	/// empty list both show the same not-found guild text, and in both cases the stored
	/// recommendation list is left unchanged.
	/// </summary>
	private void OnGetNoMemberGetRecommnedGuildList(string postString, string responseString)
	{
		Packet_REQ_SEARCH_GUILD reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_GUILD>(postString);
		Result_REQ_SEARCH_GUILD resultPacket = ParseRecievePacket<Result_REQ_SEARCH_GUILD>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.NotFoundGuildList));
			return;
		}

		if (resultPacket.guild_lists.Count <= 0)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.NotFoundGuildList));
			return;
		}

		GuildSystemManager.instance.UpdateRecommendGuildList(resultPacket.guild_lists);

		EventGenerator.instance.UpdateGuildRecommendGuild();
	}


	/// <summary>
	/// Recommended guild list fetched after leaving a guild. Unlike the no-member search, an empty
	/// list is stored as is, and the lobby is then opened in the no-member state.
	/// </summary>
	private void OnGetRecommendGuildListAfterLeaveGuild(string postString, string responseString)
	{
		Packet_REQ_SEARCH_GUILD reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_GUILD>(postString);
		Result_REQ_SEARCH_GUILD resultPacket = ParseRecievePacket<Result_REQ_SEARCH_GUILD>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GuildSystemManager.instance.UpdateRecommendGuildList(resultPacket.guild_lists);

		EventGenerator.instance.UpdateGuildRecommendGuild();

		EventGenerator.instance.UpdateGuildOpenLobby(GuildUserType.NoMember);
	}

	/// <summary>
	/// Response to the invited guild list, which stores the list and switches to the invite list
	/// tab. The waiting time is set back to 3 before parsing, so it is restored even when the
	/// request fails.
	/// </summary>
	public void OnGetGuildGetInviteList(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_GET_INVITED_LIST reqPacket = UtilFunc.JsonDeserialize<Packet_GET_INVITED_LIST>(postString);
		Result_GET_INVITED_LIST resultPacket = ParseRecievePacket<Result_GET_INVITED_LIST>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GuildSystemManager.instance.UpdateInvitedGuildList(resultPacket.guild_list);

		EventGenerator.instance.UpdateGuildOpenTab(GuildNoMemberTabType.InviteList);
	}

	/// <summary>
	/// Sends the invite list request with the packet lock waiting time set to 0. A seq of 0 routes
	/// the answer to the handler that refreshes guild new info; any other value routes it to the
	/// handler that only sets the invite new mark.
	/// </summary>
	public bool SendGuildNewInfoInviteList(byte seq)
	{
		Packet_GET_INVITED_LIST reqPacket = new Packet_GET_INVITED_LIST();
		
		PacketLockManager.instance.waitingServerTime = 0;

		if(seq == 0)
		{
			return _Send(NetworkDefine.urlGameServer, reqPacket, OnGetGuildGetNewInfoInviteList);
		}
		
		return _Send(NetworkDefine.urlGameServer, reqPacket, OnGetGuildGetNewInfoInviteListOpenMenu);
	}

	/// <summary>
	/// Handles the invite list sent with seq 0: restores the waiting time to 3, stores the invited
	/// guilds and refreshes the guild new info.
	/// </summary>
	public void OnGetGuildGetNewInfoInviteList(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_GET_INVITED_LIST reqPacket = UtilFunc.JsonDeserialize<Packet_GET_INVITED_LIST>(postString);
		Result_GET_INVITED_LIST resultPacket = ParseRecievePacket<Result_GET_INVITED_LIST>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GuildSystemManager.instance.UpdateInvitedGuildList(resultPacket.guild_list);

		GuildSystemManager.instance.UpdateGuildNewInfo();
	}

	/// <summary>
	/// Handles the invite list sent with a non-zero seq. Only the new mark is touched: it is on
	/// when at least one invite exists and off on an empty list or any error.
	/// </summary>
	public void OnGetGuildGetNewInfoInviteListOpenMenu(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_GET_INVITED_LIST reqPacket = UtilFunc.JsonDeserialize<Packet_GET_INVITED_LIST>(postString);
		Result_GET_INVITED_LIST resultPacket = ParseRecievePacket<Result_GET_INVITED_LIST>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdateRequstInviteNewMark(false);
			
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		if (resultPacket.guild_list.Count > 0)
		{
			EventGenerator.instance.UpdateRequstInviteNewMark(true);
		}
		else
		{
			EventGenerator.instance.UpdateRequstInviteNewMark(false);
		}
	}

	/// <summary>
	/// Requests the join request list for the guild new info, with the packet lock waiting time set
	/// to 0 until the response restores it to 3.
	/// </summary>
	public bool SendGuildNewInfoJoinGuildList()
	{
		Packet_GET_REQ_LIST reqPacket = new Packet_GET_REQ_LIST();
		
		PacketLockManager.instance.waitingServerTime = 0;

		return _Send(NetworkDefine.urlGameServer, reqPacket, OnGetGuildNewInfoJoinGuildList);
	}

	/// <summary>
	/// Stores the join requests and refreshes the guild new info; errors show the server message
	/// and leave the stored requests unchanged.
	/// </summary>
	public void OnGetGuildNewInfoJoinGuildList(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_GET_REQ_LIST reqPacket = UtilFunc.JsonDeserialize<Packet_GET_REQ_LIST>(postString);
		Result_GET_REQ_LIST resultPacket = ParseRecievePacket<Result_GET_REQ_LIST>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GuildSystemManager.instance.UpdateRequestMember(resultPacket.req_list);

		GuildSystemManager.instance.UpdateGuildNewInfo();
	}


	/// <summary>
	/// Response to founding a guild. On failure the pending post from the guild info request is
	/// removed before the alarm. On success the gold cost is deducted locally and the build event
	/// is queued with the requested guild name. The guild menu is then opened for the network
	/// result.
	/// </summary>
	private void OnGetNoMemberBuildGuild(string postString, string responseString)
	{
		Packet_REQ_ESTABLISH_GUILD reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_ESTABLISH_GUILD>(postString);
		Result_REQ_ESTABLISH_GUILD resultPacket = ParseRecievePacket<Result_REQ_ESTABLISH_GUILD>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.RemovePostAfterReqGuildInfo();
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		// A fresh LordInfo carries only the new gold, computed as current gold minus
		// guildBuildData.requireGold; for example 5000 gold with a 1000 cost sends 4000 to
		// UpdateServerData.
		LordInfo lordData = new LordInfo();
		
		lordData.gold = LordUserManager.instance.lordUser.gold - GuildSystemManager.instance.guildBuildData.requireGold;
		
		LordFlag lordInfoFlg = LordUserManager.instance.UpdateServerData(lordData);

		EventGenerator.instance.UpdateLordInfo(lordInfoFlg);

		bool isReceivedPermanentArchieve = false;

		if (resultPacket.permanent_achieve_arr != null)
		{
			foreach (PermanentAchieve data in resultPacket.permanent_achieve_arr)
			{
				if (data.permanent_achieve == true)
				{
					SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(data.acv_permanent_code)));
					isReceivedPermanentArchieve = true;
				}
			}
		}

		if (isReceivedPermanentArchieve == true)
		{
			SystemNotificationManager.instance.Notify();
		}

		GuildReserveEventData reserveData = new GuildReserveEventData();
		reserveData.guildname = reqPacket.guild_name;
		GuildSystemManager.instance.SetGuildDirectingEvent(GuildDirectingEvent.GuildBuild, reserveData);
		GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.ResultNetworkRequstGuild);
	}

	/// <summary>
	/// Response to a guild master action on a member. The action type comes from the request's
	/// manage_idx, since it is not read from the response. An ERROR_GUILD_ALREADY_JOINED error
	/// still refreshes the request member view before the alarm is shown. On success the view is
	/// refreshed and each action type raises its own follow-up events.
	/// </summary>
	private void OnGetGuildMasterRequestManage(string postString, string responseString)
	{
		Packet_REQ_MANAGE_GUILD reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_MANAGE_GUILD>(postString);
		Result_REQ_MANAGE_GUILD resultPacket = ParseRecievePacket<Result_REQ_MANAGE_GUILD>(reqPacket, responseString);

		GuildManageType result = (GuildManageType)reqPacket.manage_idx;

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			if(resultPacket.ERROR == ErrorCodes.ERROR_GUILD_ALREADY_JOINED)
			{
				EventGenerator.instance.UpdateGuildMasterRequestMember(result);
			}

			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		EventGenerator.instance.UpdateGuildMasterRequestMember(result);

		switch (result)
		{
			case GuildManageType.Accept :
				{
					// accpet일 경우 가입된 상태니 NewMark상태가 바뀜.
					EventGenerator.instance.UpdateRequestNewMarkEvent();

					EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.GuildMasterAccept, GuildSystemManager.instance.guildReserveData);
				}
				break;
			case GuildManageType.Refuse:
				{
					EventGenerator.instance.UpdateRequestNewMarkEvent();
				}
				break;
			case GuildManageType.Eliminate :
				{
					EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.GuildMemberEliminating, GuildSystemManager.instance.guildReserveData);
				}
				break;
			// A takeover posts its notice using guildReserveData before member info is cleared;
			// any value outside the four cases raises no follow-up event.
			case GuildManageType.Takeover :
				{
					EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.GuildMasterTakeover, GuildSystemManager.instance.guildReserveData);
					GuildSystemManager.instance.ClearMemberInfo();
				}
				break;
		}
	}
	

	/// <summary>
	/// Stores the full join request list and raises the request member update for the guild
	/// management view.
	/// </summary>
	private void OnGetRequestJoinGuildList(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_GET_REQ_LIST reqPacket = UtilFunc.JsonDeserialize<Packet_GET_REQ_LIST>(postString);
		Result_GET_REQ_LIST resultPacket = ParseRecievePacket<Result_GET_REQ_LIST>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GuildSystemManager.instance.UpdateRequestMember(resultPacket.req_list);

		EventGenerator.instance.UpdateRequestMember();
	}

	/// <summary>
	/// Uses the join request list only for the guild new mark; nothing is stored in
	/// GuildSystemManager.
	/// </summary>
	private void OnGetRequestSimpleJoinGuildList(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_GET_REQ_LIST reqPacket = UtilFunc.JsonDeserialize<Packet_GET_REQ_LIST>(postString);
		Result_GET_REQ_LIST resultPacket = ParseRecievePacket<Result_GET_REQ_LIST>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		EventGenerator.instance.UpdateGuildNewMark(resultPacket.req_list);
	}

	/// <summary>
	/// Stores the returned list as recommended invite candidates and refreshes the invite member
	/// list.
	/// </summary>
	private void OnGetRecommedInvitedMemberList(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_GET_REQ_LIST reqPacket = UtilFunc.JsonDeserialize<Packet_GET_REQ_LIST>(postString);
		Result_GET_REQ_LIST resultPacket = ParseRecievePacket<Result_GET_REQ_LIST>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GuildSystemManager.instance.UpdateRecommendMember(resultPacket.req_list);

		EventGenerator.instance.UpdateInviteMemberList();
	}
	

	/// <summary>
	/// Response to inviting a lord to the guild. ERROR_GUILD_NOT_CLEAR_STAGE shows a local guild
	/// text in place of the server message. On success the invited lord index is taken from the
	/// request packet and recorded as invited.
	/// </summary>
	private void OnGetInviteMmeber(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_REQ_INVITE_GUILD reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_INVITE_GUILD>(postString);
		Result_REQ_INVITE_GUILD resultPacket = ParseRecievePacket<Result_REQ_INVITE_GUILD>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			// 길드 스테이지에 의한 실패 처리 
			if (resultPacket.ERROR == ErrorCodes.ERROR_GUILD_NOT_CLEAR_STAGE)
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.GuildBuildNotEnoughStatge));
			}
			else
			{
				AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			}
			return;
		}

		GuildSystemManager.instance.SetGuildMasterInvitedMember(reqPacket.invited_lord_idx);
	}

	/// <summary>
	/// A friend search result fills the same recommend member list used by
	/// OnGetRecommedInvitedMemberList, so both feed one invite member view.
	/// </summary>
	private void OnGetSearchInviteMember(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3;

		Packet_REQ_SEARCH_FRIEND reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_FRIEND>(postString);
		Result_REQ_SEARCH_FRIEND resultPacket = ParseRecievePacket<Result_REQ_SEARCH_FRIEND>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		GuildSystemManager.instance.UpdateRecommendMember(resultPacket.friend_lists);

		EventGenerator.instance.UpdateInviteMemberList();
	}

	/// <summary>
	/// Response to disbanding the guild. Success only raises the guild directing event and makes no
	/// local guild state change here.
	/// </summary>
	private void OnGetDisbandGuild(string postString, string responseString)
	{
		Packet_REQ_DESTROY_GUILD reqPacket = UtilFunc.JsonDeserialize<Packet_REQ_DESTROY_GUILD>(postString);
		Result_REQ_DESTROY_GUILD resultPacket = ParseRecievePacket<Result_REQ_DESTROY_GUILD>(reqPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
			return;
		}

		EventGenerator.instance.UpdateGuildDirectingEvent();
	}
	#endregion
}
