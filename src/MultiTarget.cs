/// <summary>
/// One target of a skill that hits several targets: the total effect for it, the share of the
/// current hit and the amount applied so far.
/// </summary>
public class MultiTarget
{
	public Character target = null;

	// 적용할 전체 효과량
	public float excuteSkillValue = 0f;

	// 이번 타격의 효과량
	public float hitValue = 0f;

	// 적용된 효과량 누계
	public float accruedValue = 0f;
}
