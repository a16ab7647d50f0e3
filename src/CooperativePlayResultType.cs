/// <summary>
/// Answers of Character.GetCooperativePlayType as the camp checks them: Success means the member
/// joins the attack of the caster.
/// </summary>
public static class CooperativePlayResultType
{
	public const CoopPlayType Success = CoopPlayType.Offence;
}
