/// <summary>
/// Pairs a skill's zoom settings with stored orthographic size and time scale values.
/// </summary>
public class SkillCameraZoomDirection
{
	public float orgOrthoSize;
	public float orgTimeScale;
	public SkillCameraZoomInfo zoomInfo;
}
