/// <summary>
/// Off is 0 and On is 1; Disabled and Enabled alias them.
/// </summary>
public enum ButtonState
{
	Off,
	On,
	None,

	Enabled = On,
	Disabled = Off,
}
