/*
 * Stat container for monsters that changes how damage is taken while the monster is linked to a
 * subordinate object.
 */
using UnityEngine;

public class MonsterStatContainer : StatContainer
{
    private Monster mowner;
    private MonsterData mdata;

    public MonsterStatContainer(Character owner, MonsterData mdata)
        : base(owner)
    {
        mowner = owner as Monster;
        this.mdata = mdata;
    }

    /// 피해를 input
    protected override void Damaged(float damage, DamageType damageType, StatChangeSet.Change.Cause damagedCause,
        string effectString, bool isCritical = false, int frameNo = 0, bool isLastEffectFrame = true,
        bool isCoopPlay = false, bool isIntimacyCoop = false, bool isLordSkill = false, bool displayHUDText = true, Character caster = null,
        bool isInstantlyDie = false
        )
    {
        // 종속몬스터가 데미지를 입는다
        if (mowner.subordinatingObject != null) {
            // While the subordinate object is alive, incoming damage becomes zero but base.Damaged
            // still runs with it. Once the subordinate is dead the link is cleared, so this hit
            // and later ones pass through at full value.
            if (mowner.subordinatingObject.stats.IsDead()) {
                mowner.subordinatingObject = null;
            } else {
                damage = 0;
            }
        }

        base.Damaged(damage, damageType, damagedCause, effectString, isCritical, frameNo, isLastEffectFrame, isCoopPlay, isIntimacyCoop, isLordSkill, displayHUDText, caster, isInstantlyDie);
    }
}
