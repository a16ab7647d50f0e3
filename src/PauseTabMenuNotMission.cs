/// <summary>
/// Pause menu tabs without a mission. SettingTab is 1 here but 2 in PauseTabMenu.
/// </summary>
public enum PauseTabMenuNotMission
{
	MapTab,
	SettingTab
}
