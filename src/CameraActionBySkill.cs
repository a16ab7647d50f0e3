using System.Collections;
using UnityEngine;

/// <summary>
/// Camera directing of a skill: it sits on the skill effect (or on the lord/guild skill actor),
/// remembers where the skill lands and the camera size to return to, and counts as playing until
/// the directing time has passed.
/// </summary>
public class CameraActionBySkill : MonoBehaviour
{
	[SerializeField]
	private float directingTime = 1.0f;
	
	#region Property
	public LordActiveSkillIndex skillIndex { get; private set; }
	public int grade { get; private set; }
	public GameMapTile targetTile { get; private set; }
	public float originalOrthoSize { get; private set; }
	public bool isPlaying { get; private set; }
	#endregion
	
	/// <summary>
	/// Directing of a lord or guild skill of the given grade.
	/// </summary>
	public void PlayActionDirecting(LordActiveSkillIndex skillIndex, int grade, GameMapTile targetTile, float orthoSize)
	{
		this.skillIndex = skillIndex;
		Play(grade, targetTile, orthoSize);
	}
	
	/// <summary>
	/// Directing that a skill effect carries.
	/// </summary>
	public void PlayActionDirecting(int grade, GameMapTile targetTile, float orthoSize)
	{
		Play(grade, targetTile, orthoSize);
	}
	
	private void Play(int grade, GameMapTile targetTile, float orthoSize)
	{
		this.grade = grade;
		this.targetTile = targetTile;
		this.originalOrthoSize = orthoSize;
		
		StopAllCoroutines();
		StartCoroutine(Directing());
	}
	
	private IEnumerator Directing()
	{
		isPlaying = true;
		yield return new WaitForSeconds(directingTime);
		isPlaying = false;
	}
}
