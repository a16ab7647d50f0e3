/*
 * Base for a GUI prefab group that tracks its windows by WindowType. Subclasses fill
 * registeredWindows. The methods act on the window GUIManager currently holds for each type, not
 * on the stored reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIPrefabs : MonoBehaviour {
	protected Dictionary<WindowType,WindowGUI> registeredWindows = new Dictionary<WindowType, WindowGUI>();
	
	public void CloseAllGUI() {
		foreach (KeyValuePair<WindowType, WindowGUI> item in registeredWindows) {
			WindowGUI window = GUIManager.instance.GetWindow(item.Key);		
			
			if(window == null){
				continue;
			}
			
			window.CloseWindow();
		}		
	}

	public void DestroyAllGUI() {
		foreach (KeyValuePair<WindowType, WindowGUI> item in registeredWindows) {
			WindowGUI window = GUIManager.instance.GetWindow(item.Key);		

			if(window == null){ 
				// The type is unregistered even when its window is already gone, so GUIManager
				// keeps no stale entry.
				GUIManager.instance.UnregisterGUI(item.Key);
				continue;
			}
			
			GUIManager.instance.UnregisterGUI(item.Key);
			UtilFunc.Destroy(window.gameObject);		
		}		

		// The map is cleared after the loop because removing entries during foreach would throw.
		registeredWindows.Clear();
	}

	protected void DestroyGUI(WindowType windowType) {
		// Unknown types are ignored. The entry is removed before the lookup, so it is dropped even
		// when no window is found.
		if(registeredWindows.ContainsKey(windowType) == false)	return;
		
		registeredWindows.Remove(windowType);			
		
		WindowGUI window = GUIManager.instance.GetWindow(windowType);
		if(window == null){ 
			GUIManager.instance.UnregisterGUI(windowType);
			return;
		}
		
		GUIManager.instance.UnregisterGUI(windowType);
		UtilFunc.Destroy(window.gameObject);
	}
}
