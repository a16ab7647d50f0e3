/*
 * Top bar shown over shop-related windows. It opens the lord info popup at the requested menu,
 * closes the window that was open before, and records that window in _previousOpenWindowType so
 * that closing can reopen it. OpenWindowInShop raises the popup's panel depth to match this window
 * and saves the old depth; OnDisable closes the popup, unsubscribes the close handler and restores
 * that depth. isThroughShopToCostume marks a costume visit entered from the shop, so closing the
 * costume window reopens the shop.
 */
using UnityEngine;


public class ShopTopInfoGUI : WindowGUI
{
	#region Windows Control

	/// <summary>
	/// 같은 인터페이스에서 새로 불러올 수 있는 경우가 있음으로, 잠시 저장해 둠
	/// </summary>
	protected WindowType _previousOpenWindowType	= WindowType.None;

	public WindowType previousOpenWindowType
	{
		get { return _previousOpenWindowType; }
		set { _previousOpenWindowType = value; }
	}

	#endregion


	#region Panel

	/// <summary>
	/// Stays -1 until OpenWindowInShop records the popup's own depth.
	/// </summary>
	protected int savePanelDepth					= -1;

	#endregion
	
	private bool isThroughShopToCostume				= false;

	#region mono base
	
	protected override void Start() {}

	protected override void OnEnable() {}
	
	protected override void OnDisable()
	{
		if (GUIManager.instance == null)
			return;

		// dependent on shop lord info GUI
		if (GUIManager.instance.isActiveOffDirect)
			return;

		LordInfoGUI popup			= GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;

		if (popup == null)
			return;

		popup.CloseWindow();
		popup.OnCloseButtonInLordInfoEvent	-= OnClickClose;
		UIPanel currentPanel				= popup.GetComponent<UIPanel>();

		if (currentPanel != null) 
		{
			currentPanel.depth				= savePanelDepth;
		}
	}

	protected override void OnDestroy() {}

	#endregion

	/// <summary>
	/// open shop tapped tap
	/// </summary>
	/// <param name="window"></param>
	public void OpenWindowInShop(MenuType window)
	{
		if (isOpened)
		{
			// When already open, switching to costume closes the shop; any other menu closes the
			// costume and soul gear windows.
			if(window == MenuType.CosutemGUI)
			{
				isThroughShopToCostume = true;

				GUIManager.instance.CloseWindow(WindowType.Shop);
			}
			else
			{
				isThroughShopToCostume = false;

				GUIManager.instance.CloseWindow(WindowType.CostumeGUI);
				GUIManager.instance.CloseWindow(WindowType.SoulGearGUI);
			}
		}


		OpenWindow();

		LordInfoGUI popup					= GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		// The menu is read before InitAsMenu changes it, so the earlier menu is still known.
		MenuType beforMenu					= popup.currentMenuType;

		popup.OpenWindow();
		popup.InitAsMenu(window);

		// Coming from the shop records no previous window and leaves the popup depth unchanged.
		if (beforMenu != MenuType.Shop)
		{
			ProcessBeforeMenu(beforMenu);

			popup.OpenWindow();
			// Removing before adding keeps a single subscription across repeated calls.
			popup.OnCloseButtonInLordInfoEvent -= OnClickClose;
			popup.OnCloseButtonInLordInfoEvent += OnClickClose;
			UIPanel currentPanel			= popup.GetComponent<UIPanel>();

			if (currentPanel != null) 
			{
				int depth					= GetComponent<UIPanel>().depth;
				// Example: popup depth 5 and this window 20 saves 5 and sets 20. A second call
				// sees 20 equal to 20 and keeps the saved 5.
				if (currentPanel.depth != depth)
					savePanelDepth			= currentPanel.depth;
				currentPanel.depth			= depth;
			}			
		}
	}

	protected virtual void ProcessBeforeMenu(MenuType beforMenu)
	{
		// Shop, costume and soul gear are left open and not recorded; only other menus become the
		// previous window.
		if ((beforMenu != MenuType.Shop) &&
			(beforMenu != MenuType.CosutemGUI) &&
			(beforMenu != MenuType.SoulGear)
			)
		{
			_previousOpenWindowType		= GameRule.GetWindowTypeAsMenuType(beforMenu);

			GUIManager.instance.CloseWindow(_previousOpenWindowType);
		}
	}

	/// <summary>
	/// tapped close button
	/// </summary>
	public virtual void OnClickClose()
	{
		// Closes one layer: the costume or soul gear window first, otherwise the top menu and the
		// shop.
		if (GUIManager.instance.IsOpen(WindowType.CostumeGUI))
		{
			GUIManager.instance.CloseWindow(WindowType.CostumeGUI);
		}
		else if (GUIManager.instance.IsOpen(WindowType.SoulGearGUI))
		{
			GUIManager.instance.CloseWindow(WindowType.SoulGearGUI);
		}
		else
		{
			GUIManager.instance.CloseWindow(WindowType.ShopTopMenu);	// lord info package
			GUIManager.instance.CloseWindow(WindowType.Shop);
		}

		/// 이전 UI가 없는 경우, 상태만 변경해 둔다.
		/// 없는 경우는 ShopTopMenu에서 main UI으로 돌아가는 경우다.
		if (_previousOpenWindowType == WindowType.None)
			return;

		// After a costume visit entered from the shop, closing reopens the shop and keeps
		// _previousOpenWindowType for a later close.
		if(isThroughShopToCostume)
		{
			ShopGUI shop = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;

			GUIManager.instance.OpenWindow(WindowType.Shop);
			
			isThroughShopToCostume = false;

			return;
		}

		CloseWindow();

		BackBeforeWindow();
	}

	protected void BackBeforeWindow()
	{
		if (_previousOpenWindowType == WindowType.HeroInfo)
		{		
			HeroInfoMenuGUI menu 	= GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;

			menu.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
			menu.OpenWindow();
			menu.OpenMenu();
		}
		else if (_previousOpenWindowType == WindowType.EquipmentMenu)
		{
			EquipmentMenuGUI menu	= GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;						

			// The equipment menu is redrawn with its stored backMenuType instead of being reopened
			// through OpenWindow.
			menu.UpdateDisplay(menu.backMenuType);			
		}
		else if (_previousOpenWindowType == WindowType.ContentsShop)
		{
			// The contents shop is reopened on the Honor tab at index 0.
			ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.Honor, 0);
		
			GUIManager.instance.OpenWindow(WindowType.ContentsShop);
		}
		else if (_previousOpenWindowType == WindowType.EventCoinShop)
		{
			GUIManager.instance.OpenWindow(WindowType.EventCoinShop);
		}
		else
		{
			GUIManager.instance.OpenWindow(_previousOpenWindowType);
		}

		// Cleared so that a later close with nothing recorded returns early.
		_previousOpenWindowType			= WindowType.None;
	}

}
