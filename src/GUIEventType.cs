/// <summary>
/// Events that GUIManager raises to the windows and prefab groups.
/// </summary>
public enum GUIEventType
{
	Create,
	Destory,
	EnableGameBackground,
	DisableGameBackground,
	EnablePatchGUI,
	MainLobbyScrollButtonReposition,
	UpdateShopList,
}
