/*
 * A popup lets the player pick an infinity-dungeon level from toggle buttons, where button index i
 * stands for DungeonInfinityLevelType value i. Opening it registers the cancel handler with
 * InputController and marks the manager's current level as On. It also lays out two or three
 * buttons, depending on whether the third level exists. Pressing a level button only moves the On
 * state locally. OK reads the first On button; if that level differs from the manager's, it stores
 * it and raises a ChangeLevelType event, then closes. Cancel and CloseWindow unregister the popup
 * action.
 */
using UnityEngine;

public class DungeonInfinityLevelPopupUI : WindowGUI 
{
	[SerializeField]
	private UILabel		uiPopupTitle = null;
	[SerializeField]
	private UIButton	uiButtonOK = null;
	[SerializeField]
	private UIButton	uiButtonCancel = null;
	[SerializeField]
	private SpriteOnOff[] uiLevelTypeButtons = null;

	DungeonInfinityLevelType			selectLevelType;

	protected override void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString(UIText.InfinityDungeonLevelPopupTitle);
		uiButtonOK.titleText = StringTableManager.GetString(UIText.OK);
		uiButtonCancel.titleText = StringTableManager.GetString(UIText.Cancel);

		UIEventListener.Get(uiButtonOK.gameObject).onClick += OnOKButtonPressed;
		UIEventListener.Get(uiButtonCancel.gameObject).onClick += OnCancelButtonPressed;

		for(int i = 0; i < uiLevelTypeButtons.Length; i++) {
			// Because the button index doubles as the enum value, button i is labelled with the
			// string for level type i.
			uiLevelTypeButtons[i].SetLabel(StringTableManager.GetString((DungeonInfinityLevelType)i));
			UIEventListener.Get(uiLevelTypeButtons[i].gameObject).onClick += OnLevelTypeButtonPressed;
		}
	}

	protected override void OnEnable(){}
	protected override void OnDisable(){}
	protected override void Start(){}

	protected override void OnDestroy()
	{
		if (uiButtonOK != null) {
			UIEventListener.Get( uiButtonOK.gameObject ).onClick -= OnOKButtonPressed;
		}
		if (uiButtonCancel != null) {
			UIEventListener.Get( uiButtonCancel.gameObject ).onClick -= OnCancelButtonPressed;
		}
		for (int i = 0; i < uiLevelTypeButtons.Length; i++) {
			if (uiLevelTypeButtons[i] != null) {
				UIEventListener.Get( uiLevelTypeButtons[i].gameObject ).onClick -= OnLevelTypeButtonPressed;
			}
		}
	}

	public override bool OpenWindow ()
	{
		// Cancel is registered as this popup's back action, and CloseWindow removes the same
		// delegate, so both places must keep using OnCancelButtonPressed.
		InputController.instance.PushPopup( OnCancelButtonPressed, false );

		DungeonInfinityLevelType		myType = DungeonInfinityManager.instance.currentInfinityLevelType;
		for(int i = 0; i < uiLevelTypeButtons.Length; i++) 
		{
			if(i == (int)myType) {
				uiLevelTypeButtons[i].state = ButtonState.On;
			} else {
				uiLevelTypeButtons[i].state = ButtonState.Off;
			}
		}

		// When the third level is available, the three buttons are spaced about 97 units apart;
		// otherwise the first two move to other fixed positions and the third is hidden.
		if(DungeonInfinityManager.instance.isExistDawnHell()) 
		{
			uiLevelTypeButtons[0].transform.localPosition = new Vector3(0, 58.5f, 0);
			uiLevelTypeButtons[1].transform.localPosition = new Vector3(0, -38, 0);
			uiLevelTypeButtons[2].transform.localPosition = new Vector3(0, -135.1f, 0);

			uiLevelTypeButtons[2].gameObject.SetActive(true);
		} 
		else 
		{
			uiLevelTypeButtons[0].transform.localPosition = new Vector3(0, 27.2f, 0);
			uiLevelTypeButtons[1].transform.localPosition = new Vector3(0, -76.9f, 0);
			uiLevelTypeButtons[2].gameObject.SetActive(false);
		}

		return base.OpenWindow ();
	}

	public override bool CloseWindow ()
	{
		if (InputController.instance != null) {
			InputController.instance.RemoveAtPopupAction( OnCancelButtonPressed );
		}
		return base.CloseWindow ();
	}

	private void OnLevelTypeButtonPressed(GameObject go)
	{
		for(int i = 0; i < uiLevelTypeButtons.Length; i++) {
			// This works as a radio group: the pressed button becomes On and all others become
			// Off, so only one selection exists at a time.
			if(uiLevelTypeButtons[i].gameObject == go) {
				uiLevelTypeButtons[i].state = ButtonState.On;
			} else {
				uiLevelTypeButtons[i].state = ButtonState.Off;
			}
		}
	}

	private void OnOKButtonPressed(GameObject go)
	{
		// Max means nothing is selected, so if no button is On the level is left unchanged.
		DungeonInfinityLevelType myType = DungeonInfinityLevelType.Max;
		for(int i = 0; i < uiLevelTypeButtons.Length; i++) {
			if(uiLevelTypeButtons[i].state == ButtonState.On) {
				myType = (DungeonInfinityLevelType)i;
				break;
			}
		}

		// Choosing the level already in use closes the popup without firing the change event.
		if(myType != DungeonInfinityLevelType.Max && myType != DungeonInfinityManager.instance.currentInfinityLevelType) {
			DungeonInfinityManager.instance.currentInfinityLevelType = myType;

			EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.ChangeLevelType, true);
		}

		CloseWindow();
	}

	private void OnCancelButtonPressed(GameObject go)
	{
		CloseWindow ();
	}
}
