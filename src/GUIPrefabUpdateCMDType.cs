/// <summary>
/// Command sent to GUI prefab groups; CloseAll is its only member.
/// </summary>
public enum GUIPrefabUpdateCMDType
{
	CloseAll,
}
