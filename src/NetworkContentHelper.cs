/// <summary>
/// Finishes login on the title screen once every lobby packet has arrived, then prepares client
/// state and enters the lobby. ProcessLogin can run several times: each call advances the title
/// wait text and returns early until PacketLockManager reports all lobby information, so only the
/// last call does the setup. Failures return the player to the login screen through
/// PostLoginFailProcess, either at once or after the missing-creature message is confirmed.
/// ProcessPutonAllEquipment rebuilds what each creature owns and wears from the costume, soul gear
/// and equipment inventories during that setup.
/// </summary>
public class NetworkContentHelper
{
	private int loginPacketCount;
	private TitleGUI titleGUI;

	public void ProcessLogin()
	{
		if (GameApp.instance.gameSceneType != GameSceneType.TITLE)
		{
			return;
		}
		if (titleGUI == null)
		{
			titleGUI = GUIManager.instance.GetWindow(WindowType.Title) as TitleGUI;
		}
		// The counter rises on every call and twice more during setup. For example, two early
		// calls show 1 and 2, then the completing call shows 3, 4 and 5.
		titleGUI.ChangeWaitText(loginPacketCount += 1);

		if (!PacketLockManager.instance.IsHaveAllLobbyInformation())
			return;

		NetworkDefine.PacketTimeOutSecond = 120f;
		PacketLockManager.instance.isAllPacketLock = false;

		if (PacketLockManager.instance.isErrorLoginPacket)
		{
			PostLoginFailProcess();

			return;
		}

		if (InventoryCreatureManager.instance.count <= 0)
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE,
				OnMessageResultNotHaveCreature);

			return;
		}

		PacketLockManager.instance.isWaitforLobbyEnter = true;

		GameConfig.instance.LoadUserConfig();

		#region 폐기된 크리처(Deaded creatures) 부대에서 해제
		// Walks 5 decks by 5 slots and sets a slot to -1 when its creature id is valid but that
		// creature is no longer in the inventory; empty slots are skipped.
		for (int deckIndex = 0; deckIndex < 5; ++deckIndex)
		{
			for (int teamIndex = 0; teamIndex < 5; ++teamIndex)
			{
				long itemId = AttackTeamManager.instance.GetMember(deckIndex, teamIndex);

				if (Global.IsInvalidValue((float)itemId))
					continue;

				InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(itemId);

				if (item != null)
					continue;

				AttackTeamManager.instance.SetMember(deckIndex, teamIndex, -1);
			}
		}
		#endregion

		NetworkManager.instance.ChattingConnect();

		ChattingManager.instance.Init();

		TutorialManager.instance.ReSendTutorial();

		InventoryCostumeManager.instance.UpdateGUIList();

		ProcessPutonAllEquipment();

		EventGenerator.instance.UpdateLordInfo(LordFlag.All, LordFlagParameter.None);

		CreatureKindManager.instance.Create();

		DungeonInfinityManager.instance.LoadInfinityDungeonSchedule();

		EventGenerator.instance.UpdateAttackTeam();

		titleGUI.ChangeWaitText(loginPacketCount += 1);

		GameApp.instance.EnterLobby();
		TutorialManager.instance.IsEnableStartTutorial();
		NetworkManager.instance.SendGetMailInfoOnLogin();

		// The guild request depends on role: non-members request the invite list with 0, masters
		// request the join list, and members refresh guild news locally; any other role sends
		// nothing.
		if (GuildSystemManager.instance.guildUserType == GuildUserType.NoMember)
			NetworkManager.instance.SendGuildNewInfoInviteList(0);
		else if (GuildSystemManager.instance.guildUserType == GuildUserType.Master)
			NetworkManager.instance.SendGuildNewInfoJoinGuildList();
		else if (GuildSystemManager.instance.guildUserType == GuildUserType.Member)
			GuildSystemManager.instance.UpdateGuildNewInfo();

		GameStatistics.instance.ReadyToLobby();
		GameScheduler.instance.StartSchduling();

		PVPManager.instance.InitDimensionBreakMatchingCP();
		DimensionBreakManager.instance.InitMyDimensionBreakInfo();

		AchievementManager.instance.CheckAchievePermanentAccount();

		PacketLockManager.instance.isWaitforLobbyEnter = false;

		EquipmentDictionaryManager.instance.LoadEquipmentDictionary();

		titleGUI.ChangeWaitText(loginPacketCount += 1);

		GUIManager.instance.dungeonGUIManager.DicideFiveStarDirectionWithoutClearRegion();
	}

	private void PostLoginFailProcess()
	{
		GameApp.instance.InitializeGame();

		NetworkManager.instance.ShowLoginGUIWithNPA();
	}

	void OnMessageResultNotHaveCreature(MessageBoxResult result)
	{
		// Only a YES answer to the missing-creature message resets the game; any other result
		// leaves the title screen as it is.
		if (result.resultType != MessageBoxResultType.YES)
			return;

		PostLoginFailProcess();
	}

	public void ProcessPutonAllEquipment()
	{
		// Dynamic data updates are paused while items are attached, then re-enabled and run once
		// per creature at the end.
		InventoryCreatureManager.instance.updateDynamicPotentialData = false;

		LordData lordData = LordUserManager.instance.lordData;

		// 보유 코스튬 처리
		for (int index = 0; index < InventoryCostumeManager.instance.count; ++index)
		{
			InventoryCostumeData item = InventoryCostumeManager.instance.items[index];

			// 보유 코스튬을 크리쳐에 보낸다.
			InventoryCreatureData creatureItem = InventoryCreatureManager.instance.GetItemAsSameCreature(item.data.creatureId);

			if (creatureItem != null)
				creatureItem.AddRetentionCostumes(item);

			// 로드의 코스튬이면 로드에 입혀주고
			if (GameRule.instance.IsLordTableID(item.data.creatureId))
			{
				lordData.AddRetentionCostumes(item.data);

				if (Global.IsValidValue(item.creatureInstanceID))
					lordData.SetCostume(item.data);
			}
			// MX가 때문에 같은 테이블인스턴스로 장비를 센드하기 전에 전처리 해준 것
			else if (Global.IsInvalidValue(item.creatureInstanceID) == false)
			{
				// A non-lord costume with a valid instance id is worn by that exact creature
				// instance, not by the same-kind match above; an unknown instance is skipped.
				creatureItem = InventoryCreatureManager.instance.GetItem(item.creatureInstanceID);

				if (creatureItem == null)
					continue;

				creatureItem.SetCostome(item, false);
			}
		}

		// 크리쳐 장비
		for (int index = 0; index < InventorySoulGearManager.instance.count; index++)
		{
			InventorySoulGearData item = InventorySoulGearManager.instance.items[index];

			if (item == null)
			{
				continue;
			}
			else if (item.data == null)
			{
				continue;
			}

			//중복되는 크리쳐 데이터
			InventoryCreatureData creatureItem = InventoryCreatureManager.instance.GetItemAsSameCreature(item.data.creatureId);

			if (creatureItem == null)
			{
				continue;
			}

			if (creatureItem != null)
				creatureItem.AddRetentionSoulGear(item);

			// Unlike costumes, worn soul gear goes on the same-kind creature found above rather
			// than on a creature looked up by instance id.
			if (Global.IsValidValue(item.creatureInstanceID))
			{
				creatureItem.SetSoulGear(item, false);
			}
		}

		// 장비 처리
		foreach (InventoryEquipmentData item in InventoryEquipmentManager.instance.usedItems)
		{
			if (item.creatureInstanceID == -1)
				continue;

			InventoryCreatureData creatureItem = InventoryCreatureManager.instance.GetItem(item.creatureInstanceID);

			if (creatureItem == null)
				continue;

			creatureItem.SetEquipment(item.instanceId, false);
			creatureItem.UpdateModel();
		}

		InventoryCreatureManager.instance.updateDynamicPotentialData = true;

		foreach (InventoryCreatureData item in InventoryCreatureManager.instance.items)
			item.UpdateDynamicData();
	}
}
