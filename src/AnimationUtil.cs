/*
 * Static helpers that rewind, play, finish, time and query NGUI UITweener components on a
 * GameObject, alone or together with its descendants, filtered by tween group. Most helpers
 * activate the owner first. In PlayTween, PlayTweenWithChildren, PlayTweenWithSetFromCurrentValue
 * and IsPlayTween, group 0 means any group. FindTweeners, and PlayTweenWithChild, FinishAllTween
 * and GetTweenDuration which are built on it, treat group 0 as a literal group number.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween.Core;

public class AnimationUtil : MonoBehaviour {
	public static TweenDelegate.TweenCallback completeFunction;

	//애니매이션 돌릴때 Group이 무엇이냐 관계 없이 모두 실행 되진데. Group을 정해서 특별한 움직임을 줄때..
	public static void PlayTween(GameObject owner, bool isPlay, int group = 0, bool isAlive = true) {
		if(owner == null)		return;

		owner.SetActive(true);				
		UITweener[] tweeners = owner.GetComponents<UITweener>();
		foreach (UITweener item in tweeners)
		{
			if(group != 0 && item.tweenGroup != group)				continue;					

			// When isAlive is false, only zero-delay tweens are rewound. A tween with delay 0.5
			// keeps its current position and is just enabled or disabled.
			if(isAlive || item.delay == 0)				item.ResetToBeginning();		
				
			item.enabled = isPlay;
		}
	}

	/// <summary>
	/// Plays every tween on the object from the start.
	/// </summary>
	public static void PlayTween(GameObject owner) {
		PlayTween(owner, true);
	}

	public static void PlayTween(UITweener tween, bool isPlay, bool isAlive = true) {
		if(tween == null)		return;

		if(isAlive || tween.delay == 0)				tween.ResetToBeginning();		
				
		tween.enabled = isPlay;
	}	
	
	public static void PlayTweenWithChildren(GameObject owner, bool isPlay, int group = 0) {	
		// Unlike PlayTween, every matching tween here is rewound regardless of its delay.
		owner.gameObject.SetActive(true);					
		UITweener[] tweeners = owner.GetComponentsInChildren<UITweener>();
		foreach (UITweener item in tweeners) {		
			if(group != 0 && item.tweenGroup != group)				continue;	
						
			item.ResetToBeginning();		
			item.enabled = isPlay;
		}
	}
	
	/// <summary>
	/// Plays the group 0 tweens of the object and its children from the start.
	/// </summary>
	public static void PlayTweenWithChild(GameObject owner) {
		// The group defaults to 0, and FindTweeners matches 0 exactly, so only group 0 tweens
		// play.
		PlayTweenWithChild(owner, true);
	}

	public static void PlayTweenWithChild(GameObject owner, bool isPlay, int group = 0) {
		owner.gameObject.SetActive(true);
		// Each descendant transform is mapped to its tweens of exactly this group.
		Dictionary<Transform, List<UITweener>> findTweeners = FindTweeners(owner,group);

		foreach(Transform tr in findTweeners.Keys) {
			foreach (UITweener item in findTweeners[tr]) { 
				item.ResetToBeginning();		
				item.enabled = isPlay;
			}
		}

		foreach(Transform tr in findTweeners.Keys) {		
			findTweeners[tr].Clear();
		}	
		findTweeners.Clear();
	}

	public static void PlayTweenWithSetFromCurrentValue(GameObject owner, bool isPlay, int group = 0) {		
		owner.SetActive(true);					
		UITweener[] tweeners = owner.GetComponents<UITweener>();
		foreach (UITweener item in tweeners) {		
			if (group != 0 && item.tweenGroup != group)				continue;

			item.ResetToBeginning();
			// After rewinding, the tween's start is overwritten with the object's current value,
			// so it animates from where the object is now.
			item.SetStartToCurrentValue();
			item.enabled = isPlay;
		}
	}
	
	//Group중에 단 하나만 PlayTween중이라도 모두 ResetToFisnish시킴.
	public static void FinishAllTween(GameObject owner, int group = 0) {
		Dictionary<Transform, List<UITweener>> findTweeners = FindTweeners(owner,group);

		foreach(Transform tr in findTweeners.Keys) {
			foreach (UITweener item in findTweeners[tr]) {			
				// Each tween of the group on the owner and its active descendants jumps to its end
				// state.
				item.ResetToFinish();
			}
		}

		foreach(Transform tr in findTweeners.Keys) {		
			findTweeners[tr].Clear();
		}
		findTweeners.Clear();
	}	
	
	public static Dictionary<Transform, List<UITweener>> FindTweeners(GameObject owner, int group = 0){		
		owner.SetActive(true);
		// The result includes the owner's own transform; inactive descendants are skipped because
		// GetComponentsInChildren is called without includeInactive.
		Transform[] children = owner.GetComponentsInChildren<Transform>();
		Dictionary<Transform, List<UITweener>> findTweeners = new Dictionary<Transform, List<UITweener>>();
		foreach (Transform tr in children) {
			UITweener[] tweeners = tr.GetComponents<UITweener>();
			
			foreach (UITweener item in tweeners) {
				// This is an exact match, so group 0 is not a wildcard here.
				if(item.tweenGroup == group) {				
					if(!findTweeners.ContainsKey(tr)) {
						findTweeners.Add(tr, new List<UITweener>());
					}						
					findTweeners[tr].Add(item);					
				}
			}
		}

		return findTweeners;
	}

	public static float GetTweenDuration(GameObject owner, int group = 0) {
		float duration = 0;

		owner.SetActive(true);
		Dictionary<Transform, List<UITweener>> findTweeners = FindTweeners(owner,group);
		float temp = 0;
		foreach (Transform key in findTweeners.Keys) {
			foreach (UITweener item in findTweeners[key]){
				// The result is the longest delay plus duration. For tweens (0.3 s, delay 0.2) and
				// (1.0 s, delay 0), the values are 0.5 and 1.0, so 1.0 is returned; with no match
				// it returns 0.
				temp = item.duration + item.delay;				
				if (duration < temp) {				
						duration = temp;
				}
			}
			
		}

		foreach(Transform tr in findTweeners.Keys) {		
			findTweeners[tr].Clear();
		}
		findTweeners.Clear();

		return duration;
	}

	//Group을 UITweener계열 안에 포함시켜서 사용해야 하고. 놀고있는 Group 이 있으면 NULL return
	public static UITweener GetTweenAtGroupIDInThisObject(GameObject go, int group) {
		UITweener[] ant = go.GetComponents<UITweener>();
		foreach (UITweener play in ant) {
			// Returns the first tween on this object alone whose group matches, or null if none
			// does.
			if(play.tweenGroup == group) {
				return play;
			}
		}

		return null;
	}

	public static void ForceFinishAllTween(GameObject owner)
	{
		// Only disables every tween in the hierarchy, whatever its group; values stay wherever
		// they were.
		UITweener[] tweeners = owner.GetComponentsInChildren<UITweener>();
		foreach (UITweener item in tweeners)
		{
			if (item == null)		continue;

			item.enabled = false;
		}
	}

	public static bool IsPlayTween(GameObject owner, int group = 0) {		
		owner.gameObject.SetActive(true);					
		UITweener[] tweeners = owner.GetComponentsInChildren<UITweener>();
		foreach (UITweener item in tweeners) {		
			if(group != 0 && item.tweenGroup != group)				continue;	

			// Returns true as soon as any matching tween is enabled.
			if(item.enabled) {
				return true;
			}
		}

		return false;
	}
}
