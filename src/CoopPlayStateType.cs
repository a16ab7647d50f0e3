/// <summary>
/// Byte co-op play states from None at 0 through Finished at 3.
/// </summary>
public enum CoopPlayStateType : byte
{
	None,
	Offence,
	Defence,
	Finished,
}
