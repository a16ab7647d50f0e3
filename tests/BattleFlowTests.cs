using System;
using UnityEngine;
using Xunit;

public class BattleFlowTests
{
	const int Dungeon = 0x1A1030;
	const int Hero1 = 0x120021;
	const int Hero2 = 0x130031;
	const int PassiveFirstHero = 0x120022;
	const int Mob = 0x1A103001;

	internal static bool RunUntil(Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++)
			EngineLoop.Tick(0.1f);
		return done();
	}

	// The map prefab of the stage: a 3 x 3 floor and its background, which the stage load places under the stage.
	internal static void BuildMapPrefab()
	{
		GameObject prefab = ResourceManager.LoadPrefabFromAssetBundle(ResourceManager.GetAssetBundlePath("/Resources/Map", "battle3x3", false), "battle3x3");
		GameObject map = new GameObject("Map");
		map.AddComponent<GameMap>();
		map.transform.parent = prefab.transform;
		new GameObject("Background").AddComponent<BackgroundManager>().transform.parent = prefab.transform;
		for (int z = 0; z < 3; z++)
		{
			for (int x = 0; x < 3; x++)
			{
				GameMapTile tile = new GameObject(z + "_" + x).AddComponent<GameMapTile>();
				tile.transform.parent = map.transform;
				tile.indexZ = z;
				tile.indexX = x;
				tile.IsPropsMoving = true;
			}
		}
	}

	const System.Reflection.BindingFlags Fields = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;

	internal static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, Fields).GetValue(owner);
	}

	// A logged-in lord picks the dungeon and the server answers its start (with the friend
	// whose hero is hired, when one is).
	internal static void StartBattle(long friend = 0, int hero2X = 2, int hero2Z = 0, int hero1 = Hero1)
	{
		Game.StartAtTitle();
		Game.LogIn();
		BuildMapPrefab();
		// the creatures' models, with their animations
		foreach (int id in new[] { hero1, Hero2, Mob })
			Resources.Load<GameObject>(ResourceManager.CharacterPrefabRoot + "/" + id).AddComponent<Animation>();
		// the loading screen shows the heroes that have an illustration
		CreatureKindManager.instance.playerCreatureKindContainer.RemoveAll(kind => kind.creatureData.creatureIcon.StartsWith("Icon_") == false);
		DungeonManager.instance.SetCurrentDungeon(Dungeon);

		if (friend > 0)
		{
			Server.Deliver("OnStartGame", "{\"CMD\":\"START_GAME\",\"dg_code\":\"1a1030\"}", "{\"CMD\":\"START_GAME\",\"ERROR\":0,\"dungeon_key\":9,\"recommend_list\":[{\"list_idx\":1,\"friend_idx\":"
				+ friend + ",\"friend_nick\":\"pal\",\"lord_level\":3,\"line\":\"\",\"hired_soldier\":{\"crs_idx\":50,\"crs_code\":\"130031\",\"crs_level\":1,\"grade\":1}}]}");
		}
		Server.Deliver("OnStartGame2nd", "{\"CMD\":\"START_GAME_2ND\",\"dg_code\":\"1a1030\",\"friend_idx\":" + friend + "}", "{\"CMD\":\"START_GAME_2ND\",\"ERROR\":0,\"left_stamina\":5}");
		Assert.True(RunUntil(() => GameStage.currentMap != null));

		// the spawning actions of the map
		GameMap map = GameStage.currentMap;
		GameStage.instance.SpawnObject(StageObjectType.Player, hero1, map[0, 0, 0], DirectionType.Front, 1f, "1", true);
		GameStage.instance.SpawnObject(StageObjectType.Player, Hero2, map[0, hero2Z, hero2X], DirectionType.Front, 1f, "2", true);
		GameStage.instance.SpawnObject(StageObjectType.Monster, Mob, map[0, 2, 1], DirectionType.Back, 1f, "mob", true);
	}

	// The battle's saved snapshot goes too, so that no later login resumes it.
	internal static void EndBattle()
	{
		GameSnapShotSystem.instance.DestroySnapShot();
		GameStage.DestroyStage();
		Game.Reset();
	}

	// The UI camera hands a touch to the collider it hits.
	static void Touch(GameMapTile tile)
	{
		tile.SendMessage("OnClick");
	}

	internal static void Press(GameObject button)
	{
		UIEventListener.Get(button).onClick(button);
	}

	static GameObject EndTurnButton()
	{
		ActionButtonGUI buttons = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
		ActionButton button = (ActionButton)Field(buttons, "uiEndTurnButton");
		return button.gameObject;
	}

	[Fact]
	public void BattlePlaysFromTheStartReplyToTheResult()
	{
		StartBattle();
		try
		{
			GameStage stage = GameStage.instance;
			GameMap map = GameStage.currentMap;
			Player hero = stage.playerCamp[0] as Player;
			Player hero2 = stage.playerCamp[1] as Player;
			Monster mob = stage.opponentCamp[0] as Monster;
			Assert.Equal(GameStageType.Normal, stage.stageType);
			Assert.True(RunUntil(() => hero.states.IsEqualState<HandleInputState>()));

			// the hero walks next to the monster, then taps it twice: target, then attack
			Touch(map[0, 1, 1]);
			Assert.True(RunUntil(() => hero.assets.tile == map[0, 1, 1] && hero.states.IsEqualState<HandleInputState>()));
			Touch(map[0, 2, 1]);
			Touch(map[0, 2, 1]);
			Assert.True(RunUntil(() => mob.stats.hp < mob.stats.maxHp));
			int mobHp = mob.stats.hp;

			// the second hero ends its turn; the monster's AI attacks
			Assert.True(RunUntil(() => hero2.states.IsEqualState<HandleInputState>()));
			Press(EndTurnButton());
			Assert.True(RunUntil(() => stage.currentCamp == stage.opponentCamp));
			Assert.True(RunUntil(() => hero.stats.hp < hero.stats.maxHp || hero2.stats.hp < hero2.stats.maxHp));
			Assert.Equal(mobHp, mob.stats.hp);

			// the hero's next turn kills the monster and the kill mission ends the battle
			Assert.True(RunUntil(() => stage.currentCamp == stage.playerCamp && stage.currentMember.states.IsEqualState<HandleInputState>()));
			Assert.Equal(1, stage.currentTurnNo);
			Touch(mob.assets.tile);
			Touch(mob.assets.tile);
			Assert.True(RunUntil(() => Server.Waiting().Contains("GAME_RESULT")));
			Assert.Contains("\"is_win\":true", Server.Sent("GAME_RESULT"));
			Assert.True(Server.Reply("GAME_RESULT", "{\"CMD\":\"GAME_RESULT\",\"ERROR\":0}"));
			GameOverGUI gameOver = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
			Assert.True(RunUntil(() => gameOver.isOpened));
			Assert.True(stage.isClearMission);

			Assert.True(RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult)));
			Assert.False(gameOver.isOpened);
		}
		finally
		{
			EndBattle();
		}
	}

	// A passive skill takes no cast button: the last of the three buttons casts the hero's skill of
	// slot 3, the third active one.
	[Fact]
	public void LastCastButtonPicksItsSkillAfterAPassiveSkill()
	{
		StartBattle(hero1: PassiveFirstHero);
		try
		{
			Player hero = GameStage.instance.playerCamp[0] as Player;
			Assert.True(RunUntil(() => hero.states.IsEqualState<HandleInputState>()));
			ActionButton[] castButtons = (ActionButton[])Field(GUIManager.instance.GetWindow(WindowType.ActionButtonGUI), "uiCastButtons");

			Press(castButtons[castButtons.Length - 1].gameObject);

			Assert.Equal(3, BattleManager.instance.assignedSkillIndex);
		}
		finally
		{
			EndBattle();
		}
	}

	// The auto button of the battle menu hands the heroes' turns to their AI, which plays the
	// stage to its end.
	[Fact]
	public void AutoPlayPlaysTheHeroesTurns()
	{
		StartBattle();
		try
		{
			GameStage stage = GameStage.instance;
			Player hero = stage.playerCamp[0] as Player;
			Monster mob = stage.opponentCamp[0] as Monster;
			Assert.True(RunUntil(() => hero.states.IsEqualState<HandleInputState>()));
			MenuButtonGUI menu = GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI;

			Press(menu.uiAutoButtonTrans.gameObject);

			Assert.True(GameConfig.instance.isAutoPlay);
			Assert.True(menu.isAutoPlay);
			Assert.True(hero.isAutoPlay);
			Assert.True(RunUntil(() => mob.stats.hp < mob.stats.maxHp));
			Assert.NotEqual(GameCampType.Opponent0, stage.currentCamp.campType);
			Assert.True(RunUntil(() => Server.Sent("GAME_RESULT") != null));
		}
		finally
		{
			GameConfig.instance.InitAutoPlay();
			EndBattle();
		}
	}

	// A cleared defense wave is sent to the server; its reply sets up the next wave and lets the
	// held turns go on.
	[Fact]
	public void ClearedWaveIsSentAndItsReplySetsUpTheNext()
	{
		EngineLoop.Reset();
		Server.Listen();
		foreach (string className in new[] { "GameRule", "GUIManager", "BattleManager", "PacketLockManager" })
			EngineLoop.CreateSceneObject(className);
		EngineLoop.Tick(0.1f);
		DungeonManager.instance.SetCurrentDungeon(Dungeon);
		GameStage.instance.LoadGameStage(DungeonMissionType.Main, false);
		DungeonDefenseManager defense = DungeonDefenseManager.instance;
		int wave = defense.currentWave;
		defense.isPreparingNextWave = true;
		try
		{
			GameStage.instance.PostProcessWave();

			Assert.True(RunUntil(() => Server.Waiting().Contains("REQ_WAVE_GAME_DEFENCE")));
			Assert.Contains("\"wave_count\":" + wave, Server.Sent("REQ_WAVE_GAME_DEFENCE"));
			Assert.Contains("\"dg_code\":\"1A1030\"", Server.Sent("REQ_WAVE_GAME_DEFENCE"));
			Assert.True(defense.isPreparingNextWave);

			Assert.True(Server.Reply("REQ_WAVE_GAME_DEFENCE", "{\"CMD\":\"REQ_WAVE_GAME_DEFENCE\",\"ERROR\":0}"));
			Assert.Equal(wave + 1, defense.currentWave);
			Assert.Equal(wave + 1, GameStage.instance.currentWave);
			Assert.False(defense.isPreparingNextWave);
		}
		finally
		{
			defense.isPreparingNextWave = false;
			EndBattle();
		}
	}

	// In a guild raid the hp the opponents lose is the score the result sends.
	[Fact]
	public void GuildRaidScoreCountsTheDamageDealt()
	{
		EngineLoop.Reset();
		Server.Listen();
		foreach (string className in new[] { "GameRule", "GUIManager", "BattleManager", "PacketLockManager" })
			EngineLoop.CreateSceneObject(className);
		EngineLoop.Tick(0.1f);
		DungeonManager.instance.SetCurrentDungeon(Dungeon);
		GameStage stage = GameStage.instance;
		stage.stageType = GameStageType.GuildRaidDungeon;
		GameGUI gameGUI = GUIManager.instance.CreateGUI<GameGUI>(WindowType.GameGUI, GUIManager.instance.transform);
		int heard = -1;
		EventGenerator.DelegateUpdateGuildRaidScore onScore = (type, score) => { if (type == GuildRaidScoreGetType.ClearScore) heard = score; };
		EventGenerator.instance.OnUpdateGuildRaidScore += onScore;
		try
		{
			stage.LoadGameStage(DungeonMissionType.Main, false);
			GameMapTile tile = new GameObject("tile").AddComponent<GameMapTile>();
			Monster mob = stage.SpawnObject(StageObjectType.Monster, Mob, tile, DirectionType.Front, 1f, string.Empty, true) as Monster;
			stage.AwakeGameStage(false);
			Assert.Equal(0, heard);

			Player hero = stage.SpawnObject(StageObjectType.Player, Hero1, null, DirectionType.Front, 1f, string.Empty, false) as Player;
			mob.stats.TakeCastenSkill(hero, hero.skills[0], null, 0, SkillEffectType.Damage, 30f, false, 0, string.Empty, false, false, false, null);
			Assert.Equal(70, mob.stats.hp);

			GuildRaidManager.instance.SendGameResult();
			Assert.True(RunUntil(() => Server.Sent("REQ_RESULT_GAME_GUILD") != null));
			Assert.Contains("\"score\":31", Server.Sent("REQ_RESULT_GAME_GUILD"));
		}
		finally
		{
			EventGenerator.instance.OnUpdateGuildRaidScore -= onScore;
			stage.stageType = GameStageType.Normal;
			EndBattle();
		}
	}

	// The friend chosen at the start lends its hero, which tags in for the hero whose turn it is.
	[Fact]
	public void ChosenFriendsHeroTagsInForTheHero()
	{
		StartBattle(77);
		try
		{
			GameStage stage = GameStage.instance;
			TagManager tag = BattleManager.instance.tagManager;
			Assert.Equal(77, tag.friendData.info.friend_idx);
			Assert.Equal(Hero2, tag.mercenaryCreatureData.dataId);
			Player hero = stage.playerCamp[0] as Player;
			Assert.True(RunUntil(() => hero.states.IsEqualState<HandleInputState>()));
			GameMapTile heroTile = hero.assets.tile;
			FriendChangeGUI friendChange = GUIManager.instance.GetWindow(WindowType.FriendChangeGUI) as FriendChangeGUI;
			SpriteOnOff button = (SpriteOnOff)Field(friendChange, "uiChangeButton");

			Press(button.gameObject);

			Assert.NotNull(tag.mercenaryCharacter);
			Assert.Same(tag.mercenaryCharacter, stage.playerCamp[0]);
			Assert.Same(heroTile, tag.mercenaryCharacter.assets.tile);
			Assert.False(stage.playerCamp.IsMember(hero));
			Assert.True(RunUntil(() => tag.mercenaryCharacter.states.IsEqualState<HandleInputState>()));
		}
		finally
		{
			BattleManager.instance.tagManager.ClearFriendInfoForMercenary();
			EndBattle();
		}
	}

	// A hero whose attack reaches the target joins the attack of the hero whose turn it is.
	[Fact]
	public void HeroInReachJoinsTheAttack()
	{
		StartBattle(0, 2, 2);
		try
		{
			GameStage stage = GameStage.instance;
			GameMap map = GameStage.currentMap;
			Player hero = stage.playerCamp[0] as Player;
			Player hero2 = stage.playerCamp[1] as Player;
			Monster mob = stage.opponentCamp[0] as Monster;
			Assert.True(RunUntil(() => hero.states.IsEqualState<HandleInputState>()));
			Touch(map[0, 1, 1]);
			Assert.True(RunUntil(() => hero.assets.tile == map[0, 1, 1] && hero.states.IsEqualState<HandleInputState>()));

			Touch(mob.assets.tile);
			Touch(mob.assets.tile);

			Assert.True(stage.playerCamp.IsCoopPlay);
			Assert.True(hero2.states.HasState<CoopOffenseState>());
			Assert.True(hero.states.HasState<CoopPreparationState>());
			Assert.True(RunUntil(() => mob.stats.hp < mob.stats.maxHp));
		}
		finally
		{
			EndBattle();
		}
	}
}
