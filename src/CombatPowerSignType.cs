/// <summary>
/// Byte outcome of comparing combat power: None, Equal, Win or Lose.
/// </summary>
public enum CombatPowerSignType : byte
{
	None,
	Equal,
	Win,
	Lose,
}
