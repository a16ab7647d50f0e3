/*
 * Builds and tracks the title scene's windows in registeredWindows. CreateGUI creates the title
 * and login windows under this object and opens the title banner, unless the logout was for a
 * language or server node change. Between Awake and OnDestroy it listens to the GUI event
 * generator, but only while the game is in the title scene. On Create events it builds the
 * account, nickname and policy windows, and on Destory events it destroys the named window.
 */
using UnityEngine;



public class TitleGUIPrefabs : GUIPrefabs
{
	void Awake()
	{
		
		EventGenerator.instance.OnGUIEvent += OnGUIEvent;
	}
	void OnDestroy()
	{
		EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
	}

    public void CreateGUI()
    {
        Transform parentTransform = transform;

        registeredWindows[WindowType.Title] = GUIManager.instance.CreateGUI<TitleGUI>(WindowType.Title, parentTransform) as WindowGUI;
        registeredWindows[WindowType.Login] = GUIManager.instance.CreateGUI<LoginGUI>(WindowType.Login, parentTransform) as WindowGUI;

		if(GameConfig.instance.logOutType != LogOutType.ChangeLanguage && GameConfig.instance.logOutType != LogOutType.ChangeServerNode)
			BannerManager.instance.OpenBanner(BannerPlace.Title, null);
    }

	void OnGUIEvent( GUIEventType guiEvent, WindowType windowType )
	{
		if (GameApp.instance.gameSceneType != GameSceneType.Title)
			return;

		switch (guiEvent)
		{
			case GUIEventType.Destory:
				DestroyGUI(windowType);
			break;

			case GUIEventType.Create:
				// Windows created from events are parented to this object's parent, whereas
				// CreateGUI parents its windows to this object itself.
				Transform parentTransform = gameObject.transform.parent.transform;

				switch (windowType)
				{
				case WindowType.CreateAccount:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<LoginCreateGUI>(windowType, parentTransform) as WindowGUI;
					break;
				case WindowType.MakeNickname:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<MakeNicknameGUI>(windowType, parentTransform) as WindowGUI;
					break;
				case WindowType.PolicyTerms:
					registeredWindows[windowType] = GUIManager.instance.CreateGUI<PolicyTermsGUI>(windowType, parentTransform) as WindowGUI;
					break;
				}
			break;
		}
	}
}
