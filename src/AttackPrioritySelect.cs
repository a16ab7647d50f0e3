/// <summary>
/// Byte-sized choices of which target to attack first; None is zero.
/// </summary>
public enum AttackPrioritySelect : byte
{
	None = 0x0,
	Agro = 0x1,
	Near = 0x2,
	Hp = 0x3
}
