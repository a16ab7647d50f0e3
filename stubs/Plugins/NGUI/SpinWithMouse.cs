// Stands in for NGUI's SpinWithMouse: turns an object about its vertical axis as it is dragged, and keeps the turn.
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
	Transform mTarget;

	/// <summary>What the drags turn; the object itself unless set.</summary>
	public Transform target
	{
		get { return mTarget; }
		set { mTarget = value; }
	}
	public float speed = 1f;

	Quaternion mRotation = Quaternion.identity;

	/// <summary>The turn the drags have applied so far.</summary>
	public Quaternion GetRotation()
	{
		return mRotation;
	}

	void OnDrag(Vector2 delta)
	{
		if (!enabled) return;
		Quaternion turn = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f);
		mRotation = turn * mRotation;
		Transform t = target != null ? target : transform;
		t.localRotation = turn * t.localRotation;
	}
}
