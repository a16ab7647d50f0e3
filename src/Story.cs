using UnityEngine;

#region DialogueRelated
/// <summary>
/// Values are implicit, Read 0 and Reawrd 1.
/// </summary>
public enum SubScenarioEvent
{
    Read,
    Reawrd,
}
/// <summary>
/// None 0 means no background.
/// </summary>
public enum SubScenarioBackgroundType
{
    None = 0, //배경없이
    OutsideBackground, //바깥 배경
    InteriorBackground, //실내 배경
}

/// <summary>
/// None 0 means no resource.
/// </summary>
public enum SubSceneItemType
{
    None = 0,
    Creature, //크리쳐 리소스
    Costume //코스튬 리소스
}
#endregion
