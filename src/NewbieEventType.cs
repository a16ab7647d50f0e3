/// <summary>
/// Tabs of the newbie event window, the same numbers as NewbieEventGUI.TabIndex.
/// </summary>
public enum NewbieEventType
{
	Package = (int)NewbieEventGUI.TabIndex.StarterPackage,
}
