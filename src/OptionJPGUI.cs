/// <summary>
/// The options window of the Japanese service (WindowType.OptionJP): the same tabs and behaviour
/// as OptionGUI, opened from the lobby, the account sync box and the achievement jumps.
/// </summary>
public class OptionJPGUI : OptionGUI
{
}
