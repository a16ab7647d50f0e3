/*
 * Listens for GUI events while this component exists and builds the shared always-present windows
 * on request. CreateGUI loads the server wait image once, creates the InputBreaker under this
 * object and the Blind window under the GUI anchor, then opens Blind. Destroy events are passed to
 * DestroyGUI; create events build a BannerBackground only.
 */
using UnityEngine;

public class CommonGUIPrefabs : GUIPrefabs
{
	private void Awake()
	{
		EventGenerator.instance.OnGUIEvent += OnGUIEvent;
	}

	private void OnDestroy()
	{
		// The instance may already be gone during teardown, so the handler is removed only while
		// it still exists.
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
		}
	}

	public void CreateGUI()
	{
		Transform transform = base.transform;
		if (PacketLockManager.instance != null && PacketLockManager.instance.serverWaitingGUI == null)
		{
			PacketLockManager.instance.LoadServerWaitImage(base.gameObject);
		}
		registeredWindows[WindowType.InputBreaker] = GUIManager.instance.CreateGUI<InputBreakerGUI>(WindowType.InputBreaker, transform);
		registeredWindows[WindowType.Blind] = GUIManager.instance.CreateGUI<WindowGUI>(WindowType.Blind, GUIManager.anchorTransform);
		GUIManager.instance.OpenWindow(WindowType.Blind);
	}

	private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
	{
		if (guiEvent == GUIEventType.Destory)
		{
			DestroyGUI(windowType);
			return;
		}
		switch (guiEvent)
		{
		case GUIEventType.Create:
		{
			Transform transform = base.gameObject.transform;
			WindowGUI window = GUIManager.instance.GetWindow(windowType);
			// A window of this type already known to GUIManager is kept, so repeated Create events
			// never build a duplicate.
			if (window != null)
			{
				break;
			}
			switch (windowType)
			{
			case WindowType.BannerBackground:
				registeredWindows[windowType] = GUIManager.instance.CreateGUI<BannerBackground>(windowType, transform);
				break;
			}
			break;
		}
		}
	}
}
