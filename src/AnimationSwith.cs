/*
 * Rewinds, starts or stops, as one group, every UITweener and UISpriteAnimation on a serialized
 * list of GameObjects. Init rewinds them, Play enables them and Stop disables them; other
 * component types are skipped. Calling Init before Play makes them run from the start.
 */
using UnityEngine;

public class AnimationSwith : MonoBehaviour {	
	[SerializeField] GameObject[] tweenObjectContainer;

	public void Init() {	
		foreach (GameObject item in tweenObjectContainer) {
		
			// Every component on the object is fetched and tested against the two types. A
			// component that is a UITweener is not also tried as a sprite animation.
			Component[] components = item.GetComponents(typeof(Component));
			foreach(Component component in components) {
				UITweener uiTween = component as UITweener;
				if(uiTween != null) {
					uiTween.ResetToBeginning();
					continue;
				}

				UISpriteAnimation uiSpriteAnimation = component as UISpriteAnimation;
				if(uiSpriteAnimation != null) {
					uiSpriteAnimation.Reset();
					continue;
				}									
			}
		}
	}

	public void Play() {	
		foreach (GameObject item in tweenObjectContainer) {
			
			Component[] components = item.GetComponents(typeof(Component));
			foreach(Component component in components) {
				UITweener uiTween = component as UITweener;
				if(uiTween != null) {
					uiTween.enabled = true;						
					continue;
				}
				
				UISpriteAnimation uiSpriteAnimation = component as UISpriteAnimation;
				if(uiSpriteAnimation != null) {
					uiSpriteAnimation.enabled = true;					
					continue;
				}									
			}
		}
	}

	public void Stop() {	
		foreach (GameObject item in tweenObjectContainer) {		
			Component[] components = item.GetComponents(typeof(Component));
			foreach(Component component in components) {
				UITweener uiTween = component as UITweener;
				if(uiTween != null) {
					uiTween.enabled = false;						
					continue;
				}
				
				UISpriteAnimation uiSpriteAnimation = component as UISpriteAnimation;
				if(uiSpriteAnimation != null) {
					uiSpriteAnimation.enabled = false;					
					continue;
				}									
			}
		}
	}	
}
