using System.Collections.Generic;
using System;
using Ionic.Zlib;

/// <summary>
/// 发技能时，对应于每个技能不同的屏幕效果的容器
/// 一个技能可以有多个 CameraZoomInfo,organizer 根据 skillZoom 数组的索引值，依次设置相应的缩放参数
/// </summary>
[Serializable]
public class SkillCameraZoomInfo
{
    public List<int> skillId;
    public List<CameraZoomInfo> skillZoom;
    /// <summary>
    /// Defaults to -1 until a value is assigned.
    /// </summary>
    public int impactSeq = -1;
}
