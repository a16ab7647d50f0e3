using UnityEngine;

/// <summary>
/// The boss bar of a dungeon battle: the name and the hit points of the living boss monster of
/// the opponents. The window hides itself while there is no boss.
/// </summary>
public class BossHUDGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiBossName = null;
	[SerializeField]
	private UILabel uiBossHp = null;
	[SerializeField]
	private UISlider uiBossHpBar = null;
	[SerializeField]
	private GameObject uiBossGroup = null;

	private Monster boss = null;

	public Monster currentBoss
	{
		get { return boss; }
	}

	protected override void Update()
	{
		base.Update();

		if (boss == null || boss.Destroyed || boss.stats.IsDead())
		{
			boss = FindBoss();
		}

		UpdateDisplay();
	}

	/// <summary>
	/// The first living opponent whose monster row marks it as a boss.
	/// </summary>
	private Monster FindBoss()
	{
		if (GameStage.instance == null || GameStage.instance.opponentCamp == null)
			return null;

		foreach (Character member in GameStage.instance.opponentCamp)
		{
			Monster monster = member as Monster;
			if (monster == null || monster.Destroyed || monster.stats.IsDead() || monster.mdata == null)
				continue;

			MonsterType monsterType = (MonsterType)monster.mdata.boss;
			if (monsterType == MonsterType.BossMonster || monsterType == MonsterType.NormalBossMonster || monsterType == MonsterType.DropBossMonster)
				return monster;
		}
		return null;
	}

	private void UpdateDisplay()
	{
		bool hasBoss = (boss != null);
		if (uiBossGroup != null && uiBossGroup.activeSelf != hasBoss)
			uiBossGroup.SetActive(hasBoss);

		if (hasBoss == false)
			return;

		float maxHp = Mathf.Max(1f, (float)boss.stats.maxHp);
		float hp = Mathf.Clamp((float)boss.stats.hp, 0f, maxHp);

		if (uiBossName != null)
		{
			CreatureData creatureData = CreatureDataManager.GetData(boss.data.id);
			uiBossName.text = (creatureData != null) ? creatureData.name : string.Empty;
		}
		if (uiBossHp != null)
			uiBossHp.text = string.Format("{0}/{1}", (int)hp, (int)maxHp);
		if (uiBossHpBar != null)
			uiBossHpBar.value = hp / maxHp;
	}
}
