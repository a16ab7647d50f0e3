/// <summary>
/// Three kill kinds: NormalKill is 0, OverKill is 1, OneKill is 2.
/// </summary>
public enum DamageAmountType
{
	NormalKill,
	OverKill,
	OneKill,
}
