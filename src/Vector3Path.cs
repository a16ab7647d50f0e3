/*
 * A serializable, inspector-editable set of path points, play time and easing, matching the path,
 * playTime and easeType that ScoreBall.Emit takes. The indexer and Length read straight through to
 * the array. playTime defaults to -1.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

[Serializable]
public class Vector3Path
{
	[SerializeField]
	Vector3[] _path = new Vector3[0];
	public Vector3[] path { get { return _path; } set { _path = value; } }

	[SerializeField]
	float _playTime = -1.0f;
	public float playTime { get { return _playTime; } set { _playTime = value; } }

	[SerializeField]
	EaseType _easeType = EaseType.EaseInQuart;
	public EaseType easeType { get { return _easeType; } set { _easeType = value; } }

	public Vector3 this[int index]
	{
		get { return _path[index]; }
		set { _path[index] = value; }
	}

	public int Length
	{
		// Reads through the path property, so it follows any array assigned later.
		get { return path.Length; }
	}
}
