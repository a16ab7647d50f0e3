/*
 * Opens the lord info window on top of the laboratory as a given menu and lifts its panel to this
 * window's depth. On disable, that depth is restored and the close handler is removed. Closing
 * returns to the window that was open before.
 */
using UnityEngine;

public class LaboratoryTopInfoGUI : ShopTopInfoGUI 
{
	protected void Awake()
	{
	}

	protected override void Start()
	{
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
		if ( GUIManager.instance == null )
		{
			return;
		}

		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if ( lordInfoGUI == null )
		{
			return;
		}

		lordInfoGUI.CloseWindow();
		lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnClickClose;
		UIPanel uiPanel = lordInfoGUI.GetComponent<UIPanel>();
		if ( uiPanel != null )
		{
			uiPanel.depth = savePanelDepth;
		}
	}

	protected override void OnDestroy()
	{
	}

	public void OpenWindowInLaboratory( MenuType window )
	{
		OpenWindow();
		
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		
		// The previous menu is handled before LordInfo is reopened for the new menu; a menu other
		// than Shop has its window closed and remembered.
		ProcessBeforeMenu( lordInfoGUI.currentMenuType );

		lordInfoGUI.OpenWindow();
		lordInfoGUI.InitAsMenu( window );
		
		lordInfoGUI.OnCloseButtonInLordInfoEvent += OnClickClose;
		
		UIPanel	uiPanel = lordInfoGUI.GetComponent<UIPanel>();
		if ( uiPanel != null )
		{
			// The original depth is kept in savePanelDepth so that OnDisable can restore it.
			savePanelDepth = uiPanel.depth;						
			
			int depth = GetComponent<UIPanel>().depth;
			uiPanel.depth = depth;
		}		
	}

	protected override void ProcessBeforeMenu( MenuType beforMenu )
	{
		if ( beforMenu != MenuType.Shop )
		{
			previousOpenWindowType = GameRule.GetWindowTypeAsMenuType( beforMenu );
			GUIManager.instance.CloseWindow(previousOpenWindowType);
		}				
	}

	public override void OnClickClose()
	{
		if ( GUIManager.instance.IsOpen(WindowType.Shop) )
		{
			GUIManager.instance.CloseWindow(WindowType.Shop);
		}
		// Only when an earlier window was recorded does closing also shut the laboratory and go
		// back to that window.
		if ( previousOpenWindowType != WindowType.NONE )
		{
			GUIManager.instance.CloseWindow(WindowType.LaboratoryGUI);
			CloseWindow();
			BackBeforeWindow();
		}
	}
}
