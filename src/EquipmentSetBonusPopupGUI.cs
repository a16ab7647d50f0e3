/*
 * Shows the equipment set bonuses in a scroll list of fifteen rows, where row index i describes a
 * count of i + 1. The hero screen calls UpdateDisplay with its equipped count before opening the
 * popup. When rows are filled, only the row whose count equals that value is switched On, and
 * OnEnable scrolls that row toward the middle. Opening registers the close handler with
 * InputController so a back press closes the popup. Closing unregisters the handler and resets the
 * stored count to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentSetBonusPopupGUI : WindowGUI
{
	[SerializeField] UIScrollView2 uiScrollParent;
	[SerializeField] UIButton uiCloseButton;
	[SerializeField] UILabel uiPopupTitle;

	int equipmentSetCount = 0;

	List<EquipmentSetBonusElement> displayItems = new List<EquipmentSetBonusElement>();


	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		uiPopupTitle.text = StringTableManager.GetString (UIText.EquipmentEquipBonus);

		InitDataTable();
	}

	protected override void OnEnable()
	{
		bool isChanged = uiScrollParent.ResetPosition();

		// When ResetPosition reports no change, the rows are refreshed explicitly so their On/Off
		// states follow the current count.
		if(false == isChanged)
		{
			uiScrollParent.UpdateItemCallback();
		}

		// A count of zero matches no row (counts start at 1), so nothing is highlighted and the
		// list stays where it is.
		if(0 != equipmentSetCount)
		{
			uiScrollParent.ScrollMoveMiddleAtIndex(equipmentSetCount);
		}
	}

	protected override void OnDisable()
	{
		
	}
	
	protected override void Start()
	{
		
	}
	
	protected override void OnDestroy()
	{
		if(uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}
	}

	public override bool OpenWindow()
	{
		InputController.instance.PushPopup(OnCloseButtonPressed, false);
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		if(InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		equipmentSetCount = 0;
		return base.CloseWindow();
	}

	public void UpdateDisplay(int setEquipCount)
	{
		equipmentSetCount = setEquipCount;
	}

	void InitDataTable()
	{

		// Fixed at fifteen rows, the same number of slots the hero equipment panel counts when it
		// computes the set total.
		int totalItemCount = 15;

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		uiScrollParent.Init(totalItemCount, UpdateItemsAsDraggable, widgets.equipSetBonusElement.gameObject);
	}

	void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		EquipmentSetBonusElement element = item.Target.GetComponent<EquipmentSetBonusElement>();

		if(null == element)
			return;
		
		int count = index + 1;
		ButtonState isSetApply = (equipmentSetCount == count) ? ButtonState.On : ButtonState.Off;
		
		element.UpdateDisplay(index + 1, isSetApply);
		element.gameObject.SetActive(true);
		
		//받은 Tile을 관리하는 list에 추가한다.
		if (displayItems.Contains(element) == false)
			displayItems.Add(element);

	}

	void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

		
}
