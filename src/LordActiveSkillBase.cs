using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lord skill being cast: its table data, the targets it hits and how much each target takes.
/// The animation calls TakeLordSkill on every hit frame; each target takes its share of the
/// whole value then, the last hit what remains.
/// </summary>
public class LordActiveSkillBase
{
	public LordActiveSkillBase(ActiveData activeData, float skillValue)
	{
		this.activeData = activeData;
		this.skillValue = skillValue;
	}

	public ActiveData activeData { get; private set; }

	/// <summary>
	/// Whole value of the skill for one target.
	/// </summary>
	public float skillValue { get; private set; }

	public List<MultiTarget> multiTargets = new List<MultiTarget>();

	/// <summary>
	/// hitCount is zero-based; the last hit is totalHitCount - 1.
	/// </summary>
	public virtual void TakeLordSkill(int hitCount, int totalHitCount)
	{
		int total = Mathf.Max(1, totalHitCount);
		bool isLastHit = hitCount >= total - 1;
		foreach (MultiTarget multiTarget in multiTargets)
		{
			if (multiTarget.target == null)
			{
				continue;
			}

			float share = isLastHit ? multiTarget.excuteSkillValue - multiTarget.accruedValue : multiTarget.excuteSkillValue / total;
			multiTarget.hitValue = Mathf.Max(0f, share);
			multiTarget.accruedValue += multiTarget.hitValue;
			ApplyHit(multiTarget);
		}
	}

	/// <summary>
	/// What a hit does to one target; a damage skill hurts it.
	/// </summary>
	protected virtual void ApplyHit(MultiTarget multiTarget)
	{
		if (multiTarget.target.stats == null || multiTarget.target.stats.IsDead())
		{
			return;
		}
		multiTarget.target.stats.TakeCastenSkill(null, null, null, 0, SkillEffectType.Damage, multiTarget.hitValue);
	}
}
