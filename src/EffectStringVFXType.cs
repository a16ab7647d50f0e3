/// <summary>
/// Twelve enum values numbered from 0, from KnockDown to Ignore.
/// </summary>
public enum EffectStringVFXType
{
	KnockDown,
	DotDamage,
	DrainHp,
	DrainByTarget,
	ReflectionDamage,
	CriticalDamageUp,
	DamageDependsOnMaxHp,
	RecoveryHp,
	ReportHeight,
	ReportJobType,
	Dodge,
	Ignore,
}
