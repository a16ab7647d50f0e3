/*
 * Serializable holder for an inspector-set animation curve, whose end time is always 1.
 */
using UnityEngine;

[System.Serializable]
public struct AllStrategiesDirectingParams
{
	[SerializeField]
	private AnimationCurve	_aniCurve;
	
	public AnimationCurve aniCurve
	{
		get { return _aniCurve; }
	}
	
	public float endTime
	{
		get { return 1f; }
	}
}
