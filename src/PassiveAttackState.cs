/// <summary>
/// Attack state for passive and counter skills: it picks the PassiveCast0 or Skill0 animation,
/// clears marks before ending, and adds no lord gauge.
/// </summary>
public class PassiveAttackState : AttackState
{
	protected override AnimationType animationType { get { return (this.attackType == SkillAttackType.Passive ? AnimationType.PassiveCast0 : AnimationType.Skill0); } }

    protected override void OnEndFrame()
	{
        this.owner.UnsetGameObjectMarks(true);

        base.OnEndFrame();
	}

	protected override void AddLordGauge()
	{

	}
}
