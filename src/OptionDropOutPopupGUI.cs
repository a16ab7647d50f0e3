/*
 * Confirmation popup whose OK and cancel buttons both simply close the window.
 */
using UnityEngine;

public class OptionDropOutPopupGUI : WindowGUI
{
    [SerializeField]
    UIButton uiButtonOK = null;
    [SerializeField]
    UIButton uiButtonCancel = null;
    [SerializeField]
    UILabel uiDesc = null;
    [SerializeField]
    UILabel uiAlertDesc = null;
	
	// Use this for initialization
	void Awake () 
    {
        // Handlers are attached once here and detached in OnDestroy, which checks each button for
        // null first.
        UIEventListener.Get(uiButtonOK.gameObject).onClick += OnOKButtonsPressed;
        UIEventListener.Get(uiButtonCancel.gameObject).onClick += OnCancelButtonsPressed;
	}
	
    void OnEnable () 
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
        if (uiButtonOK != null)
        {
            UIEventListener.Get(uiButtonOK.gameObject).onClick -= OnOKButtonsPressed;
        }
        if (uiButtonCancel != null)
        {
            UIEventListener.Get(uiButtonCancel.gameObject).onClick -= OnCancelButtonsPressed;
        }
    }


    /// <summary>
    /// OK and cancel behave the same way: each only calls CloseWindow.
    /// </summary>
    void OnOKButtonsPressed(GameObject go)
    {
        CloseWindow();
    }

    void OnCancelButtonsPressed(GameObject go)
    {
        CloseWindow();
    }



}
