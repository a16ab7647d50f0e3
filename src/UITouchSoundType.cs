/// <summary>
/// Three touch sound kinds: OK button, cancel button and popup, numbered zero to two.
/// </summary>
public enum UITouchSoundType {
	ButtonOK, 
	ButtonCancel, 
	Popup, 
}
