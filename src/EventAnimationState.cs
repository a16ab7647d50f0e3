using UnityEngine;

/// <summary>
/// Plays the animation that an event asks for (an AnimationChangeData parameter): repeatCount
/// times, or once when isAnimationOnce is set, then exits.
/// </summary>
public class EventAnimationState : GameStateWithAsset
{
	private AnimationChangeData changeData;
	private int playedCount = 0;

	protected override AnimationType animationType { get { return changeData.animationType; } }
	protected override WrapMode wrapMode { get { return WrapMode.Once; } }

	public override bool IsEndable()
	{
		return true;
	}

	public override void Awake(params object[] parameters)
	{
		changeData = default(AnimationChangeData);
		changeData.animationType = AnimationType.Idle;
		if (parameters != null && parameters.Length > 0 && parameters[0] is AnimationChangeData)
		{
			changeData = (AnimationChangeData)parameters[0];
		}
		playedCount = 0;

		base.Awake(parameters);
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();

		++playedCount;
		int repeat = changeData.isAnimationOnce ? 1 : Mathf.Max(1, (int)changeData.repeatCount);
		if (playedCount < repeat)
		{
			ResetAnimationFrame();
			PlayAnimation(animationType, wrapMode);
			return;
		}

		Exit();
	}
}
