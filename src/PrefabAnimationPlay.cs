using UnityEngine;
using System.Collections;

/// <summary>
/// On a creature or lord model shown in the lobby and hero windows: a tap plays one of its touch
/// animations and then returns to idle; PlayVoiceInLobby plays one of its lobby voices.
/// </summary>
public class PrefabAnimationPlay : MonoBehaviour
{
	#region Variable_Member

	[SerializeField]
	private Animation		modelAnimation;
	[SerializeField]
	private string			idleAnimationName		= "idle";
	[SerializeField]
	private string[]		touchAnimationNames		= new string[0];
	[SerializeField]
	private string			appealAnimationName		= "appeal";
	[SerializeField]
	private string[]		lobbyVoiceNames			= new string[0];

	private bool			_isAnimating			= false;
	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// True while a touch or appeal animation plays.
	/// </summary>
	public bool isAnimating { get { return _isAnimating; } }

	private Animation animationComponent
	{
		get
		{
			if (modelAnimation == null)
				modelAnimation = GetComponentInChildren<Animation>();
			return modelAnimation;
		}
	}
	#endregion // Property

	/// <summary>
	/// A random touch animation; without any, the idle one again.
	/// </summary>
	public void PlayAnimation()
	{
		if (touchAnimationNames == null || touchAnimationNames.Length == 0)
		{
			PlayIdleAnimaion();
			return;
		}

		string animationName = touchAnimationNames[Random.Range(0, touchAnimationNames.Length)];
		PlayOnce(animationName);
	}

	public void PlayAppealAnimaion()
	{
		PlayOnce(appealAnimationName);
	}

	public void PlayIdleAnimaion()
	{
		StopAllCoroutines();
		_isAnimating = false;

		Animation anim = animationComponent;
		if (anim != null && string.IsNullOrEmpty(idleAnimationName) == false && anim.GetClip(idleAnimationName) != null)
			anim.CrossFade(idleAnimationName);
	}

	/// <summary>
	/// Plays a random lobby voice of the model and tells whether one played. voiceNumber -1 takes
	/// the model's own voices; other numbers (a creature numbering, or 999 for the lord) are left to
	/// the caller when the model has none.
	/// </summary>
	public bool PlayVoiceInLobby(int voiceNumber)
	{
		if (lobbyVoiceNames == null || lobbyVoiceNames.Length == 0)
			return false;

		string voiceName = lobbyVoiceNames[Random.Range(0, lobbyVoiceNames.Length)];
		if (string.IsNullOrEmpty(voiceName))
			return false;

		SoundManager.instance.PlayVoice(voiceName);
		return true;
	}

	private void PlayOnce(string animationName)
	{
		Animation anim = animationComponent;
		if (anim == null || string.IsNullOrEmpty(animationName) || anim.GetClip(animationName) == null)
		{
			_isAnimating = false;
			return;
		}

		StopAllCoroutines();
		anim.CrossFade(animationName);
		StartCoroutine(WaitAnimationEnd(anim, animationName));
	}

	private IEnumerator WaitAnimationEnd(Animation anim, string animationName)
	{
		_isAnimating = true;

		AnimationClip clip = anim.GetClip(animationName);
		float length = clip != null ? clip.length : 0f;
		yield return new WaitForSeconds(length);

		PlayIdleAnimaion();
	}
}
