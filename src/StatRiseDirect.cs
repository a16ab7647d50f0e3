/*
 * Each stat is stored in a before map and an after map keyed by stat type. Play then walks the
 * after map, compares each entry with its before value (a stat missing from the before map counts
 * as 0) and writes the changed stats into the serialized labels in order. A coroutine hides the
 * root and the labels again after the delay. The maps keep their entries until InitBefore or
 * InitAfter clears them, so clear both before taking a new capture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows how stats rose after a compose, grade up, smelt or costume: the stats are taken before
/// and after (InitBefore/AddBeforeStat, InitAfter/AddAfterStat), and Play shows one line per stat
/// that changed, for SHOW_TIME seconds.
/// </summary>
public class StatRiseDirect : MonoBehaviour
{
	/// <summary>
	/// HideAfterShow waits this long before hiding, and every Play that shows lines restarts the
	/// wait.
	/// </summary>
	public const float SHOW_TIME = 2.0f;

	#region Variable_Member

	[SerializeField]
	private UILabel[]					uiStatLabels		= new UILabel[0];
	[SerializeField]
	private GameObject					uiRoot;

	/// <summary>
	/// Values are set through the indexer, so a stat added twice keeps only its last value.
	/// </summary>
	private Dictionary<HeroStatType, float>	_beforeStats	= new Dictionary<HeroStatType, float>();
	private Dictionary<HeroStatType, float>	_afterStats		= new Dictionary<HeroStatType, float>();
	/// <summary>
	/// Set at the start of every Play call, even a call that finds nothing to show.
	/// </summary>
	private StatRiseType				_riseType			= StatRiseType.ComposeMenu;
	#endregion // Variable_Member

	#region Property

	public StatRiseType riseType { get { return _riseType; } }
	#endregion // Property

	#region Stat

	public void InitBefore()
	{
		_beforeStats.Clear();
	}

	public void InitAfter()
	{
		_afterStats.Clear();
	}

	public void AddBeforeStat(HeroStatType statType, float value)
	{
		_beforeStats[statType] = value;
	}

	public void AddAfterStat(HeroStatType statType, float value)
	{
		_afterStats[statType] = value;
	}

	public void AddBeforeStat(InventoryCreatureData creatureData)
	{
		AddCreatureStats(_beforeStats, creatureData);
	}

	public void AddAfterStat(InventoryCreatureData creatureData)
	{
		AddCreatureStats(_afterStats, creatureData);
	}

	/// <summary>
	/// The costume's own stats as a rise from nothing.
	/// </summary>
	public void AddCostumeStat(CostumeData costumeData)
	{
		if (costumeData == null)
			return;

		AddRise(HeroStatType.HP, costumeData.costumeHp);
		AddRise(HeroStatType.MP, costumeData.costumeMp);
		AddRise(HeroStatType.AP, costumeData.costumeAttack);
		AddRise(HeroStatType.DR, costumeData.costumeDr);
		AddRise(HeroStatType.CR, costumeData.costumeCr);
		AddRise(HeroStatType.DGR, costumeData.costumeDgr);
		AddRise(HeroStatType.HR, costumeData.costumeHr);
		AddRise(HeroStatType.CAR, costumeData.costumeCar);
		AddRise(HeroStatType.CADR, costumeData.costumeCadr);
		AddRise(HeroStatType.Mastery, costumeData.costumeMastery);
		AddRise(HeroStatType.MoveRange, costumeData.costumeMovePoint);
		AddRise(HeroStatType.ManaRegen, costumeData.costumeMpRegen);
	}

	/// <summary>
	/// Global.IsInvalidValue decides which values are skipped. Any other value forces the before
	/// value to 0, overwriting an earlier one, so Play shows the whole value as a rise.
	/// </summary>
	private void AddRise(HeroStatType statType, float value)
	{
		if (Global.IsInvalidValue(value))
			return;

		_beforeStats[statType] = 0f;
		_afterStats[statType] = value;
	}

	/// <summary>
	/// Only these eight stats are taken from a creature: AP and combat power are computed, and the
	/// rest are read directly.
	/// </summary>
	private void AddCreatureStats(Dictionary<HeroStatType, float> stats, InventoryCreatureData creatureData)
	{
		if (creatureData == null)
			return;

		stats[HeroStatType.HP] = creatureData.originalMaxHP;
		stats[HeroStatType.MP] = creatureData.originalMaxMP;
		stats[HeroStatType.AP] = StatContainer.CalculateAP(creatureData);
		stats[HeroStatType.DR] = creatureData.originalDR;
		stats[HeroStatType.CR] = creatureData.originalCR;
		stats[HeroStatType.HR] = creatureData.originalHR;
		stats[HeroStatType.CAR] = creatureData.originalCAR;
		stats[HeroStatType.CombatPower] = GameRule.GetCombatPower(creatureData);
	}

	/// <summary>
	/// True when some stat taken before and after differs.
	/// </summary>
	public bool canPlay()
	{
		foreach (KeyValuePair<HeroStatType, float> after in _afterStats)
		{
			float before = 0f;
			_beforeStats.TryGetValue(after.Key, out before);
			// This uses the same threshold as Play, so canPlay is true exactly when Play would
			// build at least one line.
			if (Mathf.Abs(after.Value - before) > 0.00001f)
				return true;
		}
		return false;
	}
	#endregion // Stat

	#region Play

	public void Play(StatRiseType riseType)
	{
		_riseType = riseType;

		List<string> lines = new List<string>();
		// Lines follow the after map's enumeration order, and lines beyond the number of labels
		// are not shown.
		foreach (KeyValuePair<HeroStatType, float> after in _afterStats)
		{
			float before = 0f;
			_beforeStats.TryGetValue(after.Key, out before);
			float diff = after.Value - before;
			if (Mathf.Abs(diff) <= 0.00001f)
				continue;

			lines.Add(string.Format("{0} {1}", StringTableManager.GetString(after.Key), DiffString(after.Key, diff)));
		}

		// With no changes, the labels and the root stay as they were and no hide is scheduled.
		if (lines.Count == 0)
			return;

		for (int i = 0; i < uiStatLabels.Length; ++i)
		{
			if (uiStatLabels[i] == null)
				continue;

			// Labels past the line count are hidden so that text from an earlier Play does not
			// stay on screen.
			bool isShow = i < lines.Count;
			uiStatLabels[i].gameObject.SetActive(isShow);
			if (isShow)
				uiStatLabels[i].text = lines[i];
		}

		if (uiRoot != null)
			uiRoot.SetActive(true);

		gameObject.SetActive(true);
		// Stops a hide left over from an earlier Play so it cannot cut this showing short.
		StopAllCoroutines();
		StartCoroutine(HideAfterShow());
	}

	/// <summary>
	/// Whole stats as "+n" (or "-n"), rates as percent.
	/// </summary>
	private string DiffString(HeroStatType statType, float diff)
	{
		string sign = diff > 0 ? "+" : "-";
		float value = Mathf.Abs(diff);

		switch (statType)
		{
		case HeroStatType.HP:
		case HeroStatType.MP:
		case HeroStatType.AP:
		case HeroStatType.MoveRange:
		case HeroStatType.CombatPower:
			// Count-like stats are rounded, so a diff of 12.6 prints "+13".
			return string.Format("{0}{1}", sign, Mathf.RoundToInt(value));
		}

		// Other stats are fractions, so a diff of 0.035 prints "+3.5%", with at most two decimals.
		return string.Format("{0}{1:0.##}%", sign, value * 100f);
	}

	private IEnumerator HideAfterShow()
	{
		yield return new WaitForSeconds(SHOW_TIME);

		// Only the root and the labels are turned off; this component's own object stays active.
		if (uiRoot != null)
			uiRoot.SetActive(false);

		for (int i = 0; i < uiStatLabels.Length; ++i)
		{
			if (uiStatLabels[i] != null)
				uiStatLabels[i].gameObject.SetActive(false);
		}
	}
	#endregion // Play
}
