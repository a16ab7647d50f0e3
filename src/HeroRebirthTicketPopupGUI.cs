/*
 * Holds a hero and a ticket count handed in by UpdateDisplay, which must run before OK can send
 * anything. OK rechecks the stored values and then the live inventory entry for the hero's ticket
 * before sending the rebirth request with both instance ids; Cancel just closes.
 */
using UnityEngine;

/// <summary>
/// Confirms an instant rebirth with a rebirth ticket: shows the hero and the tickets held for its
/// rebirth count, and on OK asks the server to rebirth with one ticket. The ticket item ids follow
/// one another from REBIRTH_TICKET_ITEM_ID, one per rebirth count.
/// </summary>
public class HeroRebirthTicketPopupGUI : WindowGUI
{
	public const int REBIRTH_TICKET_ITEM_ID = 1638401;

	#region Variable_Member

	[SerializeField]
	private UILabel			uiNameLabel;
	[SerializeField]
	private UILabel			uiTicketCountLabel;
	[SerializeField]
	private SpriteOnOff		uiOKButton;
	[SerializeField]
	private GameObject		uiCancelButton;

	private InventoryCreatureData _invenCreatureData = null;
	private int				_ticketCount		= 0;
	#endregion // Variable_Member

	#region Property

	public InventoryCreatureData invenCreatureData { get { return _invenCreatureData; } }

	public int ticketCount { get { return _ticketCount; } }
	#endregion // Property

	protected override void Awake()
	{
		base.Awake();

		// The buttons are optional in the prefab, so each listener is attached only when its
		// reference is set.
		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;

		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton).onClick += OnCancelButtonPressed;
	}

	public void UpdateDisplay(InventoryCreatureData invenCreatureData, int ticketCount)
	{
		_invenCreatureData = invenCreatureData;
		_ticketCount = ticketCount;

		if (uiNameLabel != null && invenCreatureData != null)
			uiNameLabel.text = string.Format("{0} {1}", invenCreatureData.title, invenCreatureData.name);

		if (uiTicketCountLabel != null)
			uiTicketCountLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), ticketCount);

		// Only the look of the button follows the count; the press handler repeats the check on
		// its own.
		if (uiOKButton != null)
			uiOKButton.state = ticketCount > 0 ? ButtonState.On : ButtonState.Off;
	}

	private void OnOKButtonPressed(GameObject go)
	{
		if (_invenCreatureData == null || _ticketCount <= 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		// The ticket id is the base id plus the hero's rebirth count, e.g. a rebirth count of 2
		// gives 1638403; the stored count may be stale, so the held entry is checked here.
		InventoryItemData ticket = InventoryItemManager.instance.GetItem(REBIRTH_TICKET_ITEM_ID + _invenCreatureData.rebirthCount);
		if (ticket == null || ticket.count <= 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The window is not closed here.
		NetworkManager.instance.SendInstantlyRebirthCreature(_invenCreatureData.instanceId, ticket.instanceId);
	}

	private void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
