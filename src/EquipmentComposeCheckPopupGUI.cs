/*
 * Confirms a divert or transcend before it runs. Each Set call passes its type to SelectLogic,
 * which adds the matching logic component if it is missing, enables it and disables the other,
 * then hands it the data. OK and Cancel both end in SendResult. SendResult detaches every handler
 * before it closes the window and calls them, so each subscription hears one result, and callers
 * subscribe again for each showing.
 */
using UnityEngine;

/// <summary>
/// Confirmation popup before an equipment divert or transcend. The contents come from the logic
/// component of the chosen kind on the same object (EquipmentDivertCheckPopup,
/// EquipmentTranscendCheckPopup); OK or cancel is reported once through OnResultHanlder, whose
/// handlers are then let go.
/// </summary>
public class EquipmentComposeCheckPopupGUI : WindowGUI
{
	public delegate void ResultHandler(bool isOK);
	/// <summary>
	/// Emptied by SendResult each time a button is pressed.
	/// </summary>
	public event ResultHandler OnResultHanlder;

	#region Variable_Member

	[SerializeField]
	public UILabel			titleLabel;
	[SerializeField]
	public UILabel			explainLabel;
	[SerializeField]
	public UILabel			meterialLabel;
	[SerializeField]
	public UILabel			resultLabel;
	[SerializeField]
	private GameObject		uiOKButton;
	[SerializeField]
	private GameObject		uiCancelButton;

	/// <summary>
	/// Divert until a Set call records another type.
	/// </summary>
	private EquipComposeCheckLogicType _logicType = EquipComposeCheckLogicType.Divert;
	#endregion // Variable_Member

	public EquipComposeCheckLogicType logicType { get { return _logicType; } }

	protected override void Awake()
	{
		base.Awake();

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton).onClick += OnOKButtonPressed;

		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton).onClick += OnCancelButtonPressed;
	}

	/// <summary>
	/// The type decides which logic component receives the data, and so which one fills the popup.
	/// </summary>
	public void SetDivertInfo(InventoryEquipmentData baseEquipData, int costItemID, int costCount, int resultEquipTableID, EquipComposeCheckLogicType type)
	{
		EquipmentComposeCheckLogicBase logic = SelectLogic(type);
		if (logic != null)
			logic.SetDivertInfo(baseEquipData, costItemID, costCount, resultEquipTableID);
	}

	public void SetEquipMaterial(InventoryEquipmentData baseEquipData, InventoryEquipmentData materialEquipData, EquipComposeCheckLogicType type)
	{
		EquipmentComposeCheckLogicBase logic = SelectLogic(type);
		if (logic != null)
			logic.SetEquipMaterial(baseEquipData, materialEquipData);
	}

	public void SetItemMaterial(InventoryEquipmentData baseEquipData, InventoryItemData materialItemData, EquipComposeCheckLogicType type)
	{
		EquipmentComposeCheckLogicBase logic = SelectLogic(type);
		if (logic != null)
			logic.SetItemMaterial(baseEquipData, materialItemData);
	}

	/// <summary>
	/// Enables the logic component of the kind, which sets the texts, and disables the other.
	/// </summary>
	private EquipmentComposeCheckLogicBase SelectLogic(EquipComposeCheckLogicType type)
	{
		// Recorded before the components are touched, so logicType always reflects the last Set
		// call.
		_logicType = type;

		EquipmentDivertCheckPopup divert = GetComponent<EquipmentDivertCheckPopup>();
		EquipmentTranscendCheckPopup transcend = GetComponent<EquipmentTranscendCheckPopup>();

		if (type == EquipComposeCheckLogicType.Divert)
		{
			// The component is added on first use and kept, so later calls reuse it.
			if (divert == null)
				divert = gameObject.AddComponent<EquipmentDivertCheckPopup>();
			// Disabling the other kind leaves only the chosen logic active.
			if (transcend != null)
				transcend.enabled = false;
			divert.enabled = true;
			return divert;
		}

		// Every type other than Divert takes the transcend path.
		if (transcend == null)
			transcend = gameObject.AddComponent<EquipmentTranscendCheckPopup>();
		if (divert != null)
			divert.enabled = false;
		transcend.enabled = true;
		return transcend;
	}

	private void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		SendResult(true);
	}

	private void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		SendResult(false);
	}

	private void SendResult(bool isOK)
	{
		// Copying and clearing first means a second press cannot reach the same handlers, and a
		// handler that subscribes again during its callback keeps that new subscription.
		ResultHandler handler = OnResultHanlder;
		OnResultHanlder = null;

		// The window closes before the handler runs.
		CloseWindow();

		if (handler != null)
			handler(isOK);
	}
}
