/*
 * Plays effect popups one at a time, in the order they were added. AddPopup first tries to merge a
 * new effect into the current popup or a queued popup with the same effectID, by adding the
 * target's icon. Otherwise it creates a hidden popup from the prefab, queues it, and starts
 * playback if nothing is playing. ShowPopup subscribes itself to each popup's completion event, so
 * every finished popup triggers the next. An empty queue clears isPlay and curPopup. Every popup
 * that has started is also kept in playedPopups so EndGame can destroy the ones still alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectStringPopupManager : MonoBehaviour
{
	#region Private Field 
	/// <summary>
	/// Fetched from GUIManager the first time a new popup is needed, then reused.
	/// </summary>
	private WidgetGUIPrefabs widgetGUIPrefabs;
	private Queue<EffectStringPopupGUI> popups = new Queue<EffectStringPopupGUI>();
	private EffectStringPopupGUI curPopup;
	private List<EffectStringPopupGUI> playedPopups = new List<EffectStringPopupGUI>();
	#endregion
	
	#region Public Field 
	/// <summary>
	/// True while a popup is on screen. AddPopup only starts playback when this is false.
	/// </summary>
	public bool isPlay;
	#endregion
	
	#region Unity Function 
	void Awake()
	{
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	void Start ()
	{
	}
	void OnDestroy()
	{
	}
	#endregion
	
	#region StartGame 
	public void StartGame()
	{
		isPlay = false;
	}
	#endregion
	#region EndGame 
	public void EndGame()
	{
		isPlay = false;
		// Queued popups are destroyed and the queue is emptied.
		foreach (var eachPopup in popups)
		{
			if (eachPopup != null)
			{
				Destroy(eachPopup.gameObject);
			}
		}
		popups.Clear();
		foreach (var eachPopup in playedPopups)
		{
			if (eachPopup != null)
			{
				Destroy(eachPopup.gameObject);
			}
		}
	}
	#endregion
	
	#region AddPopup 
	public void AddPopup(string title, bool isBuff, int effectID, Character castee)
	{
		// 假如有相同buffID的，要修改他的ication，而且禁止加入clone
		bool added = AddPopupAsAlready(effectID, castee);
		if (added)
		{
			return;
		}

		if (widgetGUIPrefabs == null)
		{
			WindowGUI window = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs);
			widgetGUIPrefabs = window as WidgetGUIPrefabs;
		}
		
		EffectStringPopupGUI popup = Instantiate(widgetGUIPrefabs.buffTilePopupGUIPrefab) as EffectStringPopupGUI;
		UtilFunc.SetTransform(popup.gameObject, this.transform, widgetGUIPrefabs.buffTilePopupGUIPrefab.transform);
		// Stays inactive until ShowPopup reaches it and PlayBuffTile activates it.
		popup.gameObject.SetActive(false);
		
		popup.UpdateEffectString(title, isBuff, effectID, castee);
		popups.Enqueue(popup);
		
		if (isPlay == false)
		{
			ShowPopup();
		}
	}

	/// <summary>
	/// Searches the current popup first, then the queue from front to back. The first popup with
	/// the same effectID gets the icon. Popups that have already finished are not searched, so the
	/// same effect can show again later.
	/// </summary>
	private bool AddPopupAsAlready(int effectID, Character castee)
	{
		if (curPopup == null)
		{
			return false;
		}
		
		if (curPopup.effectID == effectID)
		{
			curPopup.AddIcon(castee);
			return true;
		}

		foreach (var eachPopup in popups)
		{
			if (eachPopup.effectID == effectID)
			{
				eachPopup.AddIcon(castee);
				return true;
			}
		}

		return false;
	}
	#endregion	
	
	#region ShowPopup 
	private void ShowPopup()
	{
		if (popups.Count <= 0)
		{
			isPlay = false;
			curPopup = null;
			return;
		}
		isPlay = true;
		
		// The completion handler is attached before playing. Because of that, every popup that
		// finishes, or is forced to finish, calls ShowPopup again.
		curPopup = popups.Dequeue();
		if (curPopup != null)
		{
			curPopup.OnEffectStringCompleteEvent += ShowPopup;
			curPopup.PlayBuffTile();
			playedPopups.Add(curPopup);
		}
	}
	#endregion
	#region CloseCurrentEffectPopup
	/// <summary>
	/// Destroying the popup directly skips its completion event, so ShowPopup is called here to
	/// move on to the next one.
	/// </summary>
	public void CloseCurrentEffectPopup()
	{
		if (curPopup != null)
		{
			UtilFunc.Destroy(curPopup.gameObject);
			ShowPopup();
		}
	}

	#region HideEffectString
	/// <summary>
	/// Only deactivates the current popup. The queue is not advanced here.
	/// </summary>
	public void HideEffectString()
	{
		if(curPopup != null)
		{
			curPopup.gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region ForceNextEffectString
	/// <summary>
	/// Goes through the popup's normal completion path, so its event calls ShowPopup and the next
	/// popup starts.
	/// </summary>
	public void ForceNextEffectString()
	{
		if (curPopup != null)
		{
			curPopup.EffectStringComplete();
		}
	}
	#endregion
	#endregion
}
