/// <summary>
/// Job comparison results: None 0, Lose 1, Equal 2, Win 3.
/// </summary>
public enum CompareJobType : byte
{
	None,
	Lose = 0x1,
	Equal = 0x2,
	Win = 0x3
}
