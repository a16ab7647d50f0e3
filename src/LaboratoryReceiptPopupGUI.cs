/*
 * Popup showing the maximum receipt amount for a goods type and the hour range of each time zone.
 * OpenWindow registers the close handler with InputController as the popup's back action, then
 * fills the labels from GoodsReceiptManager. CloseWindow removes that action and hides the root.
 */
using System;
using UnityEngine;

[Serializable]
public class LaboratoryReceiptPopupGUI
{
	public delegate void OnPressedCloseButtonHandler ( GoodsReceiptType type );
	public event OnPressedCloseButtonHandler OnPressedCloseButtonEvent;
	
	public delegate void OnPressedPaymentButtonHandler ( GoodsReceiptType type );	
	public event OnPressedPaymentButtonHandler OnPressedPaymentButtonEvent;

	[SerializeField]
	GameObject	uiRoot = null;
	[SerializeField]
	UIButton	uiCloseButton = null;
	[SerializeField]
	UILabel		uiWindowNames = null;
	[SerializeField]
	UILabel		uiAmountText = null;
	[SerializeField]
	UILabel		uiAmount = null;

	[SerializeField]
	UILabel[]	uiTimeZoneTexts = new UILabel[2];
	[SerializeField]
	UILabel[]	uiTimeZones = new UILabel[2];	

	public void SetAmount( int currentAmount )
	{
		uiAmount.text = currentAmount.ToString();
	}
	
	public void SetHour( int index, int startHour, int endHour )
	{
		// Hours are zero-padded to two digits, so 9 and 18 give "09:00~18:00".
		uiTimeZones[index].text = string.Format("{0:d2}:00~{1:d2}:00", startHour, endHour); 
	}

	public void Awake()
	{
		uiWindowNames.text = StringTableManager.GetString( UIText.LaboratorReceiptName );
		uiAmountText.text = StringTableManager.GetString( UIText.LaboratorPopupReceiptAmountText );

		// Label i uses the UIText value i steps after LaboratoryPopupReceiptTime01, so the time
		// texts must be consecutive in that enum.
		for ( int i = 0; i < uiTimeZoneTexts.Length; i++ )
		{
			uiTimeZoneTexts[i].text = StringTableManager.GetString( (UIText)((int)UIText.LaboratoryPopupReceiptTime01 + i) );
		}
	}
	
	public void Start()
	{
		UIEventListener.Get( uiCloseButton.gameObject ).onClick += OnCloseButtonPressed;
	}
	
	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
	}

	new public void OnDestroy()
	{
		if ( uiCloseButton != null )
		{
			UIEventListener.Get( uiCloseButton.gameObject ).onClick -= OnCloseButtonPressed;
		}
	}

	public bool OpenWindow( GoodsReceiptType type )
	{
		InputController.instance.PushPopup( OnCloseButtonPressed, false );

		uiRoot.SetActive( true );
		
		SetAmount( GoodsReceiptManager.instance.GetMaxAmount(type) );
		for ( int i = 0; i < uiTimeZones.Length; i++ )
		{
			SetHour( i, GoodsReceiptManager.instance.GetStartHourOfTimeZone(i), GoodsReceiptManager.instance.GetEndHourOfTimeZone(i) );
		}		
		
		return true;
	}
	new public bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction( OnCloseButtonPressed );
		
		uiRoot.SetActive( false );
		
		return true;
	}

	/// <summary>
	/// Closes the window before notifying listeners; they always receive GoodsReceiptType.Energy,
	/// whatever type OpenWindow was given.
	/// </summary>
	void OnCloseButtonPressed( GameObject go )
	{		
		CloseWindow();
	
		OnPressedCloseButtonHandler handler = OnPressedCloseButtonEvent;
		if ( handler != null )
		{
			handler( GoodsReceiptType.Energy );
		}

		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Acts on release only: a call with isPressed true returns at once.
	/// </summary>
	void OnPaymentButtonPressed( GameObject go, bool isPressed )
	{
		if ( isPressed )
		{
			return;
		}
		
		CloseWindow();

		OnPressedPaymentButtonHandler handler = OnPressedPaymentButtonEvent;
		if ( handler != null )
		{
			handler( GoodsReceiptType.Energy );
		}
		
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );	
	}
}
