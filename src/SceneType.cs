/// <summary>
/// Scene names kept from before GameSceneType: INIT is the first scene, where the title runs.
/// </summary>
public static class SceneType
{
	public const GameSceneType INIT = GameSceneType.Title;
}
