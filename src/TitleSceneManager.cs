/*
 * Drives the title scene's patch flow. OpenPatchUI builds the patch window under uiAnchor if
 * needed, hooks OnCompletePatch and opens it. When the patch completes, a coroutine polls
 * NetworkManager every 0.1 seconds until the update status is UpdateSkipped, then unhooks, closes
 * any quit or message boxes, and opens the voice patch window. Finishing the voice patch closes
 * those boxes again and loads "GameScene".
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Collections;

public class TitleSceneManager : MonoBehaviour 
{
	private static TitleSceneManager		_instance = null;
	/// <summary>
	/// Searches the scene on first access and caches the result; if none is found, it returns null
	/// and searches again on the next access.
	/// </summary>
	public static TitleSceneManager instance
	{
		get
        {
			if (_instance == null)
            {
				_instance = FindObjectOfType( typeof( TitleSceneManager ) ) as TitleSceneManager;
			}
			
			return _instance;
		}				
	}
	
	[HideInInspector]
	public PatchGUI										uiPatchGUI;
	[HideInInspector]
	public VoicePatchGUI								uiVoicePatchGUI;
	[SerializeField]
	public UIAnchor										uiAnchor;
	
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Init repeats this check, so whichever runs first creates the InputController.
		if(InputController.instance == null)
		{
            GameObject obj = new GameObject();
            obj.AddComponent<InputController>();
            obj.name = "InputController";
		}
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void Start()
	{
	}
	
	void OnDestroy()
	{		
		// Only the patch window is destroyed here; the voice patch window is left alone.
		if(uiPatchGUI != null)
		{
			UtilFunc.Destroy(uiPatchGUI.gameObject);
		}
	}

	void Init()
	{
		GameStatistics.instance.SendFunnel ("로고 스플래시", true, true);

		if(InputController.instance ==  null)
		{
			GameObject obj = new GameObject();
			obj.AddComponent<InputController>();
			obj.name = "InputController";
		}

		if(uiPatchGUI == null)
		{
			string path = ResourceManager.GetPathGUI(WindowType.Patch);
			GameObject go = ResourceManager.CreateGUIPrefab(path, uiAnchor.gameObject);
			uiPatchGUI = go.GetComponent<PatchGUI>();
		}

		// Each Init call adds another subscription, and CheckGameUpdate removes just one.
		uiPatchGUI.OnCompletePatchEvent += OnCompletePatch;
			
		// Init leaves the window closed; OpenPatchUI opens it right after.
		uiPatchGUI.CloseWindow();
	}

	public void OpenPatchUI()
	{
		Init();

		uiPatchGUI.OpenWindow();
	}

    IEnumerator CheckGameUpdate()
    {
		// Nothing else ends this loop, so the coroutine waits forever unless the status becomes
		// UpdateSkipped.
		while(true)
		{
			if (NetworkManager.instance.gameUpdateStatus == GameUpdateStatus.UpdateSkipped)
			    break;

			yield return new WaitForSeconds(0.1f);
		}

		uiPatchGUI.OnCompletePatchEvent -= OnCompletePatch;

		if(InputController.instance != null && 
		   InputController.instance.uiQuitBox != null && 
		   InputController.instance.uiQuitBox.isOpened == true)
		{
			InputController.instance.uiQuitBox.CloseWindow();
		}
		
		if(MessageBoxManager.instance != null && 
		   MessageBoxManager.instance.messageBox != null)
		{
			MessageBoxManager.instance.messageBox.CloseWindow();
		}
		
		if(MessageBoxManager.instance != null && 
		   MessageBoxManager.instance.toastMessageBox != null)
		{
			MessageBoxManager.instance.toastMessageBox.CloseWindow();
		}

		if(uiVoicePatchGUI == null)
		{
			string path = ResourceManager.GetPathGUI(WindowType.VoicePatchGUI);
			// Uses the singleton's anchor rather than this object's own field.
			GameObject go = ResourceManager.CreateGUIPrefab(path, instance.uiAnchor.gameObject);
			uiVoicePatchGUI = go.GetComponent<VoicePatchGUI>();
		}

        uiVoicePatchGUI.OnCompletePatchEvent += OnCompleteVoicePatch;
        uiVoicePatchGUI.OpenWindow();
	}

	void OnCompletePatch()
	{
        StartCoroutine(CheckGameUpdate());
	}

    void OnCompleteVoicePatch()
    {
        if (uiVoicePatchGUI != null)
        {
            uiVoicePatchGUI.OnCompletePatchEvent -= OnCompleteVoicePatch;
        }

		if(InputController.instance != null && 
		   InputController.instance.uiQuitBox != null && 
		   InputController.instance.uiQuitBox.isOpened == true)
		{
			InputController.instance.uiQuitBox.CloseWindow();
		}
		
		if(MessageBoxManager.instance != null && 
		   MessageBoxManager.instance.messageBox != null)
		{
			MessageBoxManager.instance.messageBox.CloseWindow();
		}
		
		if(MessageBoxManager.instance != null && 
		   MessageBoxManager.instance.toastMessageBox != null)
		{
			MessageBoxManager.instance.toastMessageBox.CloseWindow();
		}

        // Loading the new scene by name unloads this one, which triggers OnDestroy.
        Application.LoadLevel("GameScene");
    }
}
