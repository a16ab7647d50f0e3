/// <summary>
/// Two specific object kinds, stage and camera, with None at 2.
/// </summary>
public enum SpecificObjectType
{
    GameStage,
    GameCamera,
    None,
}
