using UnityEngine;

/// <summary>
/// A tween that a stage event plays on an object: the target, the tween group and its duration.
/// Two actions are the same when they play the same group on the same target.
/// </summary>
public class TweeningAction
{
	public GameObject target;
	public int tweenGroup;
	public float duration;

	public bool IsEqual(TweeningAction other)
	{
		if (other == null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		return target == other.target && tweenGroup == other.tweenGroup;
	}
}
