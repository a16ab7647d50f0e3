/*
 * Checks that a lord skill reserved during battle is cast when the player runs its reserved skill.
 * The test builds a stage with GUI, battle manager and rules, and spawns a player on a new tile.
 * It then learns and selects the skill, fills the gauge to its maximum and sets the reservation.
 * The finally block drains the gauge, forgets the skill and destroys the stage so no state reaches
 * other tests.
 */
using UnityEngine;
using Xunit;

public class LordSkillTests
{
	/// <summary>
	/// 0x10000001 is 268435457.
	/// </summary>
	const int SkillId = 0x10000001;

	[Fact]
	public void ReservedLordSkillIsCastBeforeTheHeroActs()
	{
		EngineLoop.Reset();
		EngineLoop.CreateSceneObject("GUIManager");
		EngineLoop.CreateSceneObject("BattleManager");
		EngineLoop.CreateSceneObject("GameRule");
		EngineLoop.Tick(0.03f);
		GUIManager gui = GUIManager.instance;
		gui.CreateGUI<GameGUI>(WindowType.GameGUI, gui.transform);
		LordSkillGUI lordSkillGUI = gui.CreateGUI<LordSkillGUI>(WindowType.LordSkillGUI, gui.transform);
		gui.OpenWindow(WindowType.LordSkillGUI);
		GameStage.instance.LoadGameStage(DungeonMissionType.Main, false);
		GameStage.instance.AwakeGameStage(false);
		GameMapTile tile = new GameObject("tile").AddComponent<GameMapTile>();
		Player player = GameStage.instance.SpawnObject(StageObjectType.Player, -1, tile, DirectionType.Front, 1f, string.Empty, true) as Player;
		GameStage.instance.playerCamp.currentMemberIndex = 0;
		try
		{
			LordActiveSkillManager.instance.LearnSkill(SkillId);
			LordActiveSkillManager.instance.selectedBattleSkillID = SkillId;
			LordUserManager.instance.AddLordGause(LordSkillGUI.MaxLordGauge, true);
			BattleManager.instance.SetReserveLordSkill(true);

			// Running the reserved skill clears the reservation and sets the acting state both in
			// BattleManager and in the skill GUI.
			Assert.True(player.ExecuteReservedLordSkill());
			Assert.False(BattleManager.instance.isReserveLordSkill);
			Assert.True(BattleManager.instance.isLordSkillActing);
			Assert.True(lordSkillGUI.isExcuting);
			Assert.NotNull(LordActiveSkillManager.instance.currentSkill);
		}
		finally
		{
			// Adds the negative maximum to empty the gauge that the test filled.
			LordUserManager.instance.AddLordGause(-LordSkillGUI.MaxLordGauge, true);
			LordActiveSkillManager.instance.ClearLearnedSkillInfo();
			GameStage.DestroyStage();
			EngineLoop.Reset();
		}
	}
}
