using UnityEngine;

/// <summary>
/// Effects of one animation or skill of a character model: the cast effect, sound and voices, and
/// per hit the projectile and damage effects with the times (seconds into the animation) at which
/// they play. extraAniTime keeps the state running after the clip ends.
/// </summary>
[System.Serializable]
public class VfxInfo
{
	[System.Serializable]
	public class FrameInfo
	{
		public float hitFrame;
		public float damageFrame;
		public float damageNumberFrame;
		
		public string projectilePrefab;
		public string projectileSound;
		public string damagePrefab;
		public string damageSound;
	}
	
	public AnimationType animationType = AnimationType.None;
	
	/// <summary>
	/// Skill the effects belong to; 0 for effects chosen by animation.
	/// </summary>
	public int skillId = 0;
	
	public string castPrefebName;
	public string castSound;
	
	public string[] castVoices = new string[0];
	public float[] castVoiceFrames = new float[0];
	
	public float extraAniTime = 0f;
	
	public FrameInfo[] vfxFrames = new FrameInfo[0];
}
