/// <summary>
/// Taget and Target share value 1, so NoCaster is 2 and WithTarget 3.
/// </summary>
public enum CenterAttackType : byte
{
	Caster,
	Taget,
	Target = Taget,
	NoCaster,
	WithTarget,
}
