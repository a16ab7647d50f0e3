/*
 * Base class for PVP sub-tab pages. Its Awake calls the virtual LocalizeDisplayText, and its
 * InitUI and DisposeUI hooks are empty by default. RefreshUI reloads a page that is already active
 * by disabling and then re-enabling it.
 */
using UnityEngine;

public class PVPSubTabPage : WindowGUI
{
    public virtual PVPTabPageType tabPageType
    {
        get
        {
            return PVPTabPageType.Max;
        }
    }

	protected override void Awake()
	{
        LocalizeDisplayText();
	}

    protected virtual void LocalizeDisplayText()
    {
        
    }

    public virtual void InitUI()
    {
        
    }

    public virtual void DisposeUI()
    {
        
    }

    /// <summary>
    /// Turning the object off and on again runs the subclass's OnDisable and OnEnable. An inactive
    /// page is left alone, because it will refresh when it is next enabled.
    /// </summary>
    public virtual void RefreshUI()
    {
        // On ~ Off를 강제해서 윈도우 리 오픈
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
    }
}
