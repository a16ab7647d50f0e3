/// <summary>
/// Byte AI modes: Normal at 0, then four attack modes from 1 to 4.
/// </summary>
public enum ChangeAIType : byte
{
	Normal = 0,
	SideXaxisAttack = 0x1,
	StandingAttack = 0x2,
	MapObjectAttack = 0x3,
	MapObjectAttackPriority = 0x4
}
