/*
 * Debounces a refresh request. Each call restarts a ten-second timer, and EventGenerator's
 * UpdateDimensionBreakMatchingPPRefresh runs only when a timer expires without another call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventPostGenerator : MonoBehaviour
{
	#region singleton
	private static EventPostGenerator _instance;
	public static EventPostGenerator instance
	{
		get {
			
			return _instance; 
		}
	}
	#endregion
	
	#region implements method
	/// <summary>
	/// instance stays null until this Awake runs.
	/// </summary>
	public void Awake()
	{
		_instance = this;
	}
	
	public void Clear()
	{
		StopAllCoroutines ();
	}

	public void UpdateDimensionBreakMatchingPP()
	{
		// Stopping first cancels any pending timer, so calls at 0 s and 4 s produce one refresh,
		// at 14 s.
		StopCoroutine ("CoDelayUpdateDimensionBreakMatchingPP");
		StartCoroutine ("CoDelayUpdateDimensionBreakMatchingPP");
	}

	IEnumerator CoDelayUpdateDimensionBreakMatchingPP()
	{
		yield return new WaitForSeconds(10);
		EventGenerator.instance.UpdateDimensionBreakMatchingPPRefresh ();
	}
	#endregion
}
