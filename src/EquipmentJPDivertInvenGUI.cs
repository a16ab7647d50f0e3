/*
 * Lets the player inspect one equipment item in a detail popup and add it to, or remove it from,
 * the ingredients held by the EquipmentJPDivert window. Awake makes a private copy of the shared
 * detail popup, wires its select and cancel buttons and close event, then hides it; OnDestroy
 * unwires the same handlers. SelectEquipment or OpenRightPopup stores the item's instance id in
 * selectedEquipments and opens the popup, with button states taken from the divert window. The
 * select and cancel handlers pass that item to SetIngredient or UnSetIngredient, reset the id to
 * -1, close the popup and clear this view.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentJPDivertInvenGUI : WindowGUI {
	[SerializeField] private GameObject uiRewardParent;			// 분해되는 재료가 표시되는 부모 객체
	[SerializeField] private GameObject uiMaterialIconParent;		// 재료 아이콘 부모
	[SerializeField] private GameObject uiDirectParent;			// 재료 아이콘에서 오른쪽으로 나가는 화살표
	[SerializeField] private ScoreBallEmitter[] uiMaterialScoreBalls;
	
	[SerializeField] private EquipmentDisAssemblyRewardResultPopup uiRewardResultPoup;				// 일반 결과창 팝업
	[SerializeField] private EquipmentDisAssemblyRewardResultPopup uiRewardResultPoupWithEquipments;	// 결과창에서 장비 3개를 획득했을때 나오는 결과창
	[SerializeField] private UILabel uiTitle;
	[SerializeField] private UILabel uiDesc;
	[SerializeField] private GameObject detailPopupParent;
		
	public delegate void OnDisAssemblySelectCanceltHandler();	// 분해 취소 또는 분해창 닫기
	public event OnDisAssemblySelectCanceltHandler OnDisAssemblySelectCanceltEvent;
	
	public int currentShowGrade
	{
		get { return _currentShowGrade; }
		set { _currentShowGrade = value; }
	}
	
	// selectPopup
	public GameObject divertSelectGO;
	
	private int _currentShowGrade;
	private EquipmentDetailWithSetPopup rightDetailPopup;
	
	
	/// <summary>
	/// Instance id of the item shown in the popup, or -1 for none; OnSelectButtonPressed looks the
	/// item up by this id, so SelectEquipment or OpenRightPopup must set it before the popup's
	/// buttons are used.
	/// </summary>
	private long selectedEquipments = -1;
	
	/// <summary>
	/// Pool filled by CreateMaterialEquipIcon; ClearUpdate only hides these icons and OnDestroy
	/// destroys them.
	/// </summary>
	private List<PortraitIconAsEquip> materialEquips = new List<PortraitIconAsEquip>();
	private Vector3 gapPosition = new Vector3(132.0f, 132.0f);
	
	private InventoryEquipmentData[] ingredientEquip = new InventoryEquipmentData[2] ;
	
	protected override void Awake()
	{
		uiTitle.text = StringTableManager.GetString(UIText.EquipDivert);
		uiDesc.text  = StringTableManager.GetString(UIText.EquipDivertDesc);
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		EquipmentDetailWithSetPopup tempPopup = widgetGUIPrefabs.equipmentDetailSetPopupInEquipMenu;
		// The popup is a per-window instance of the prefab from WidgetGUIPrefabs, parented under
		// detailPopupParent and given the prefab's transform.
		rightDetailPopup = Instantiate(tempPopup) as EquipmentDetailWithSetPopup;
		UtilFunc.SetTransform(rightDetailPopup.gameObject, this.detailPopupParent.transform, tempPopup.transform);
		Vector3 popupPosition = new Vector3(320f , -325f);
		
		// The slide tween is pinned to end at (320, -325) with the same start x, so only y changes
		// as the popup animates in; if there is no TweenPosition the prefab's values are kept.
		TweenPosition tp = rightDetailPopup.GetComponent<TweenPosition>();
		if( tp != null )
		{
			tp.to.x = popupPosition.x;
			tp.from.x = popupPosition.x;
			tp.to.y = popupPosition.y;
		}
		
		// These handlers are removed in OnDestroy, so subscribing them anywhere else would leave
		// extra handlers behind.
		UIEventListener.Get(rightDetailPopup.uiDivertSelect.gameObject).onClick += OnSelectButtonPressed;
		UIEventListener.Get(rightDetailPopup.uiDivertCancel.gameObject).onClick += OnUnSelectButtonPressed;
		rightDetailPopup.OnCloseEvent			+= OnPopupCloseButtonPressed;
		
		divertSelectGO = rightDetailPopup.uiDivertSelect.gameObject;
		
		// The popup stays hidden until an item is chosen.
		rightDetailPopup.CloseWindow();
	}
	
	protected override void OnEnable()
	{
		
	}
	
	protected override void OnDisable()
	{
		// Disabling this window also closes the EquipmentAlchemyExpect window and the detail
		// popup.
		GUIManager.instance.CloseWindow(WindowType.EquipmentAlchemyExpect);
		rightDetailPopup.CloseWindow();
	}
	
	protected override void Start()
	{
	}
	
	protected override void OnDestroy()
	{
		for (int i = 0; i < materialEquips.Count; ++i)
		{
			UtilFunc.Destroy(materialEquips[i].gameObject);
		}
		
		UIEventListener.Get(rightDetailPopup.uiDivertSelect.gameObject).onClick -= OnSelectButtonPressed;
		UIEventListener.Get(rightDetailPopup.uiDivertCancel.gameObject).onClick -= OnUnSelectButtonPressed;
		rightDetailPopup.OnCloseEvent			-= OnPopupCloseButtonPressed;
	}
	
	
	public override bool OpenWindow()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.InitAsMenu( MenuType.EquipmentDisAssemble );
		// OnCloseButtonPressed goes on the input controller's popup stack here and CloseWindow
		// removes it again, so the two calls must stay paired.
		InputController.instance.PushPopup(OnCloseButtonPressed, false);
		
		ClearUpdate();
		
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		if ( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		ClearReward();
		return base.CloseWindow();
	}
	
	public void ClearUpdate()
	{
		ClearReward();
				
		selectedEquipments = -1;
		
		// This hides the parent of the icon container, so the whole icon area disappears, not only
		// the icons.
		uiMaterialIconParent.transform.parent.gameObject.SetActive(false);
		for (int i = 0; i < materialEquips.Count; ++i)
		{
			materialEquips[i].gameObject.SetActive(false);
		}
	}
	
	public void SelectEquipment( long id )
	{
		selectedEquipments = id;

		InventoryEquipmentData equip = InventoryEquipmentManager.instance.GetItem(id); 
		OpenRightPopup( equip );
	}
	
#region ####------------------------- UI Display -------------------------####
	private void ClearReward()
	{
	}
	
	/// <summary>
	/// Grows the pool to max icons and creates only the missing ones: with 2 pooled and max 5,
	/// icons 2 to 4 are made hidden; when the count already equals max the loop does nothing, and
	/// above max the method returns.
	/// </summary>
	private void CreateMaterialEquipIcon(int max)
	{
		if (materialEquips.Count > max)
		{
			return;
		}
		
		WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsEquip tempGet = widget.equipIconPrefab;
		
		for (int i = materialEquips.Count; i < max; ++i)
		{
			PortraitIconAsEquip equip = Instantiate(tempGet) as PortraitIconAsEquip;
			UtilFunc.SetTransform(equip.gameObject, uiMaterialIconParent.transform, tempGet.transform);
			equip.gameObject.SetActive(false);
			materialEquips.Add(equip);
		}
	}
#endregion
	
	public void OpenRightPopup( InventoryEquipmentData item, bool buttonOff = false )
	{
		selectedEquipments = item.instanceId;
		// 우측 장비 창 열어주기
		EquipmentJPDivertGUI temp = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
		// An open popup is closed first so it can be refilled for the new item.
		if(rightDetailPopup.isOpened)
		{
			rightDetailPopup.CloseWindow();
		}
		
		// Priority order: buttonOff disables both flags; an item that is already an ingredient
		// gets only the second flag; a full ingredient list or a disassembly lock disables both;
		// only an item that passes every check gets the first flag.
		if( buttonOff )
		{
			rightDetailPopup.UpdateDivertSelectButton(false, false);
		}
		else if( temp.isSelectedEquip( item.instanceId ) )
		{
			rightDetailPopup.UpdateDivertSelectButton(false, true);
		}
		else if( temp.isMaxIngredient() )
		{
			rightDetailPopup.UpdateDivertSelectButton(false, false);
		}
		else if( item.IsDisAssemblyLock() )
		{
			rightDetailPopup.UpdateDivertSelectButton(false, false);
		}
		else
		{
			rightDetailPopup.UpdateDivertSelectButton(true, false);
		}
		
		rightDetailPopup.UpdateDisplayInDivertMenu(item, EquipmentDetailPopupType.EquipmentCompose_Ingredient);
	}
	
	/// <summary>
	/// For a table entry rather than an owned item, both button flags are always off and
	/// selectedEquipments is left unchanged.
	/// </summary>
	public void OpenRightPopup( EquipTable item, bool buttonOff = false )
	{
		// 우측 장비 창 열어주기
		EquipmentJPDivertGUI temp = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
		if(rightDetailPopup.isOpened)
		{
			rightDetailPopup.CloseWindow();
		}
				
		rightDetailPopup.UpdateDivertSelectButton(false, false);
		
		
		rightDetailPopup.UpdateDisplayInDivertMenu(item, EquipmentDetailPopupType.EquipmentCompose_Ingredient);
	}
	
	#region ##### INPUT HANDLER #########
	private void OnCloseButtonPressed(GameObject go)
	{
		EquipmentJPDivertGUI equipDivertGUI = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
		if( equipDivertGUI != null )
		{
			equipDivertGUI.ResetDisplayItem();
		}
	}

	private void OnPopupCloseButtonPressed()
	{
		EquipmentJPDivertGUI equipDivertGUI = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
		if( equipDivertGUI != null )
		{
			equipDivertGUI.ResetDisplayItem();
		}
	}
	
	private void OnSelectButtonPressed(GameObject go)
	{
		// GetItem is given -1 when nothing is selected; the handler returns on null.
		InventoryEquipmentData item = InventoryEquipmentManager.instance.GetItem(selectedEquipments); 
		if (item == null)
			return;
		
		// The lock is checked again here because a click can reach this handler whatever state the
		// popup was opened with.
		if (item.IsDisAssemblyLock())
		{
			// 잠긴 장비는 선택할 수 없습니다.
			AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertCannotLockedEquip);
			return;
		}
		
		if (rightDetailPopup.uiDivertSelect.state != ButtonState.On) 
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EquipmentJPDivertGUI wind = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
		wind.SetIngredient( item );
		
		// The id is reset before the popup closes, so a later click cannot add the same item
		// twice.
		selectedEquipments = -1;
		
		rightDetailPopup.CloseWindow();
		
		ClearUpdate();
	}
	
	private void OnUnSelectButtonPressed(GameObject go)
	{
		if( rightDetailPopup.uiDivertCancel.state != ButtonState.On ) 
			return;
		
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		EquipmentJPDivertGUI equipJPDivertGUI = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
		// Whatever GetItem returns for the stored id is passed on, even when nothing is selected.
		equipJPDivertGUI.UnSetIngredient( InventoryEquipmentManager.instance.GetItem(selectedEquipments) );
		
		
		selectedEquipments = -1;
		
		rightDetailPopup.CloseWindow();
		
		ClearUpdate();
	}
	
	#endregion
}
