using System;

/// <summary>
/// 发技能时屏幕的缩放数据
/// 一个技能可以有多个 CameraZoomInfo,organizer 根据 skillZoom 数组的索引值，依次设置相应的缩放参数
/// </summary>
[Serializable]
public class CameraZoomInfo
{
    /// <summary>
    /// Each entry is applied in its index order within the owning SkillCameraZoomInfo.skillZoom
    /// list.
    /// </summary>
    public float zoomFactor;
    public float duration;
    public float delayTime;
}
