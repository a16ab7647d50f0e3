/*
 * Builds the in-dungeon HUD and answers GUI events while the game scene is a dungeon. CreateGUI
 * always creates GameGUI under the UI anchor and stops there when no dungeon is loaded or the
 * dungeon is Scenario or HideScenario. Otherwise it opens GameGUI, creates the HUD widgets beneath
 * it, and closes it again at the end. Each created window is stored in the inherited
 * registeredWindows table under its WindowType. OnGUIEvent passes destroy events to DestroyGUI in
 * any scene. It creates a small fixed set of popups only on demand, only in the dungeon scene, and
 * only when GUIManager has no window of that type yet.
 */
using UnityEngine;

public class DungeonGUIPrefabs : GUIPrefabs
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

	public void CreateGUI()
	{
		// The costume list order is marked for refresh on every call, even when the method returns
		// early below.
		InventoryCostumeManager.instance.isNeedUpdateListOrder = true;
		registeredWindows[WindowType.GameGUI] = GUIManager.instance.CreateGUI<GameGUI>(WindowType.GameGUI, GUIManager.instance.uiAnchor.transform);
		// With no current dungeon, only GameGUI exists afterwards, and it stays unopened.
		if (DungeonManager.instance.curDungeon == null)
		{
			return;
		}
		DungeonType dgType = (DungeonType)DungeonManager.instance.curDungeon.dgType;
		if (dgType == DungeonType.Scenario || dgType == DungeonType.HideScenario)
		{
			return;
		}
		GameGUI gameGUI = registeredWindows[WindowType.GameGUI] as GameGUI;
		// GameGUI stays open while its children are created and is closed in the method's final
		// step.
		gameGUI.OpenWindow();
		Transform transform = gameGUI.transform;
		// Most HUD widgets go under the mode parent; notices and overlays go under GameGUI's own
		// transform, and GameStartGUI goes under GameGUI's parent.
		Transform transform2 = gameGUI.uiGameUIModeParent.transform;
		registeredWindows[WindowType.GameStartGUI] = GUIManager.instance.CreateGUI<GameStartGUI>(WindowType.GameStartGUI, transform.parent);
		MenuButtonGUI menuButtonGUI = GUIManager.instance.CreateGUI<MenuButtonGUI>(WindowType.MenuButtonGUI, transform2);
		// Awake is forced before the menu button is registered, so it is initialised before
		// anything reads it from the table.
		menuButtonGUI.ForceCallAwake();
		registeredWindows[WindowType.MenuButtonGUI] = menuButtonGUI;
		// This window is not built directly: a Create event is raised, and the result is then read
		// back from GUIManager. This class's own handler has no case for PauseInGameGUI.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PauseInGameGUI);
		registeredWindows[WindowType.PauseInGameGUI] = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI);
		// Requested the same way, but not stored in registeredWindows here.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.CharacterDetailPopupGUI);
		registeredWindows[WindowType.ActionButtonGUI] = GUIManager.instance.CreateGUI<ActionButtonGUI>(WindowType.ActionButtonGUI, transform2);
		registeredWindows[WindowType.ActionButtonGUI].ForceCallAwake();
		registeredWindows[WindowType.LordSkillGUI] = GUIManager.instance.CreateGUI<LordSkillGUI>(WindowType.LordSkillGUI, transform2);
		// The friend-change widget exists only when the tag manager has friend data.
		if (BattleManager.instance.tagManager.friendData != null)
		{
			registeredWindows[WindowType.FriendChangeGUI] = GUIManager.instance.CreateGUI<FriendChangeGUI>(WindowType.FriendChangeGUI, transform2);
		}
		registeredWindows[WindowType.TurnTableGUI] = GUIManager.instance.CreateGUI<TurnTableGUI>(WindowType.TurnTableGUI, transform2);
		registeredWindows[WindowType.BattleInfoGUI] = GUIManager.instance.CreateGUI<BattleInfoGUI>(WindowType.BattleInfoGUI, transform2);
		registeredWindows[WindowType.StrategyInfoGUI] = GUIManager.instance.CreateGUI<StrategyInfoGUI>(WindowType.StrategyInfoGUI, transform2);
		registeredWindows[WindowType.SkillInfoGUI] = GUIManager.instance.CreateGUI<SkillInfoGUI>(WindowType.SkillInfoGUI, transform2);
		CoopPlayDirectionGUI coopPlayDirectionGUI = GUIManager.instance.CreateGUI<CoopPlayDirectionGUI>(WindowType.CoopPlayDirectionGUI, transform);
		coopPlayDirectionGUI.Init();
		registeredWindows[WindowType.CoopPlayDirectionGUI] = coopPlayDirectionGUI;
		registeredWindows[WindowType.ScoreTableGUI] = GUIManager.instance.CreateGUI<ScoreTableGUI>(WindowType.ScoreTableGUI, transform2);
		registeredWindows[WindowType.TurnNoticeGUI] = GUIManager.instance.CreateGUI<TurnNoticeGUI>(WindowType.TurnNoticeGUI, transform);
		registeredWindows[WindowType.SkillTileOccupyGUI] = GUIManager.instance.CreateGUI<SkillTileOccupyGUI>(WindowType.SkillTileOccupyGUI, transform);
		registeredWindows[WindowType.LordSkillTitleGUI] = GUIManager.instance.CreateGUI<LordSkillTitleGUI>(WindowType.LordSkillTitleGUI, transform);
		registeredWindows[WindowType.UnderAttackNoticeGUI] = GUIManager.instance.CreateGUI<UnderAttackNoticeGUI>(WindowType.UnderAttackNoticeGUI, transform);
		registeredWindows[WindowType.StageTableGUI] = GUIManager.instance.CreateGUI<StageTableGUI>(WindowType.StageTableGUI, transform2);
		// The stage type picks the extra widgets. PVP and DimensionBreak get the VS panel.
		// GuildRaidDungeon gets a score panel and a map bonus, Defense gets only the map bonus,
		// and every other stage gets the boss HUD.
		GameStageType stageType = GameStage.instance.stageType;
		if (stageType == GameStageType.PVP || stageType == GameStageType.DimensionBreak)
		{
			registeredWindows[WindowType.PVPVSInfoGUI] = GUIManager.instance.CreateGUI<PVPVSInfoGUI>(WindowType.PVPVSInfoGUI, transform);
		}
		else if (stageType == GameStageType.GuildRaidDungeon)
		{
			registeredWindows[WindowType.GuildRaidScroeGUI] = GUIManager.instance.CreateGUI<GuildRaidScoreGUI>(WindowType.GuildRaidScroeGUI, transform);
			registeredWindows[WindowType.GuildRaidMapBonusGUI] = GUIManager.instance.CreateGUI<GuildRaidMapBonusGUI>(WindowType.GuildRaidMapBonusGUI, transform2);
		}
		else if (stageType == GameStageType.Defense)
		{
			registeredWindows[WindowType.GuildRaidMapBonusGUI] = GUIManager.instance.CreateGUI<GuildRaidMapBonusGUI>(WindowType.GuildRaidMapBonusGUI, transform2);
		}
		else
		{
			registeredWindows[WindowType.BossHUD] = GUIManager.instance.CreateGUI<BossHUDGUI>(WindowType.BossHUD, transform);
		}
		gameGUI.CloseWindow();
	}

	private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
	{
		// Destroy is handled before the scene check, so windows are removed in any scene.
		if (guiEvent == GUIEventType.Destory)
		{
			DestroyGUI(windowType);
			return;
		}
		switch (guiEvent)
		{
		case GUIEventType.Create:
			// Create requests outside the dungeon scene are ignored here.
			if (GameApp.instance.gameSceneType == GameSceneType.Dungeon)
			{
				Transform transform = base.gameObject.transform;
				WindowGUI window = GUIManager.instance.GetWindow(windowType);
				if (window != null)
				{
					break;
				}
				// GameGUI is needed only as the parent of the first-turn popup. The other cases
				// attach to this object, and window types not listed are ignored.
				GameGUI gameGUI = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
				switch (windowType)
				{
				case WindowType.PVPSelectFirstTurn:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPSelectFirstTurnPopup>(windowType, gameGUI.transform);
					break;
				case WindowType.MiniShop:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<MiniShopGUI>(windowType, transform);
					break;
				case WindowType.ChangeController:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<ChangeControllerGUI>(windowType, transform);
					break;
				case WindowType.BossAppear:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<BossAppearGUI>(windowType, transform);
					break;
				case WindowType.SpawnSelectItemGUI:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<SpawnSelectItemGUI>(windowType, transform);
					break;
				case WindowType.GuildRaidCharacterDetailPopup:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidCharacterDetailPopupGUI>(windowType, transform);
					break;
				case WindowType.GeneralBattleNoticeGUI:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<GeneralBattleNoticeGUI>(windowType, transform);
					break;
				case WindowType.DefenseBossAppearGUI:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<DefenseBossAppearGUI>(windowType, transform);
					break;
				}
			}
			break;
		}
	}
}
