using UnityEngine;

/// <summary>
/// The pet of a soul gear, which follows its character's animation (idle, stunned...).
/// </summary>
public class SoulGearPetAnimation : MonoBehaviour
{
	[SerializeField]
	private string clipPrefix = string.Empty;
	
	public AnimationType currentAnimationType { get; private set; }
	
	/// <summary>
	/// Plays the pet's clip of the animation type, named as the type with the prefix before it; a
	/// pet without that clip keeps what it plays.
	/// </summary>
	public void PlayAnimation(AnimationType animationType, WrapMode wrapMode, bool crossFade)
	{
		Animation animation = GetComponent<Animation>();
		if (animation == null) animation = GetComponentInChildren<Animation>();
		if (animation == null) return;
		
		string clipName = clipPrefix + animationType.ToString();
		AnimationState state = animation[clipName];
		if (state == null) return;
		
		currentAnimationType = animationType;
		state.wrapMode = wrapMode;
		if (crossFade) animation.CrossFade(clipName);
		else animation.Play(clipName);
	}
}
