/// <summary>
/// Pause menu tabs, numbered 0 to 2.
/// </summary>
public enum PauseTabMenu
{
	MissionTab,
	StrategyTab,
	SettingTab
}
