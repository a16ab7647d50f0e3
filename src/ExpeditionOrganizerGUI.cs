/*
 * Sets up an expedition for one slot and region, then asks the server to start it. ShowOrganizer
 * stores the slot index and region code and opens the window. While the window is enabled it
 * listens to the small creature inventory. The slot buttons open that inventory in one of two
 * modes, and its report fills either the player's creature or both friend slots, then closes the
 * inventory and refreshes the labels. Start packs the friend user IDs and mercenary codes into
 * fixed-size arrays and sends them with the slot, region and creature.
 */
using UnityEngine;

/// <summary>
/// Makes up an expedition before it starts: one of the player's creatures and up to two friends'
/// mercenaries, chosen in the small creature inventory. Start sends the expedition to the server.
/// </summary>
public class ExpeditionOrganizerGUI : WindowGUI
{
	/// <summary>
	/// Sizes the friend slots, the name labels and both arrays sent at start; the mercenary report
	/// fills indices 0 and 1 only.
	/// </summary>
	public const int MAX_FRIEND_COUNT = 2;

	#region Variable_Member

	[SerializeField]
	private GameObject				uiExitButton;
	[SerializeField]
	private GameObject				uiMyCreatureSlot;
	[SerializeField]
	private GameObject[]			uiFriendSlots			= new GameObject[MAX_FRIEND_COUNT];
	[SerializeField]
	private SpriteOnOff				uiStartButton;
	[SerializeField]
	private UILabel					uiMyCreatureName;
	[SerializeField]
	private UILabel[]				uiFriendNames			= new UILabel[MAX_FRIEND_COUNT];

	/// <summary>
	/// Position of the slot in ExpeditionManager's expedition container, as ShowOrganizer receives
	/// it.
	/// </summary>
	private byte					_expeditionIndex		= 0;
	/// <summary>
	/// Stays -1 until ShowOrganizer sets a region; CanStart checks it with Global.IsValidValue.
	/// </summary>
	private int						_regionCode				= -1;
	/// <summary>
	/// Nothing in this class clears it, so a chosen creature stays when the window is opened again.
	/// </summary>
	private InventoryCreatureData	_selectedMyCreature		= null;
	/// <summary>
	/// Both entries are replaced together by the mercenary report; null marks an empty slot.
	/// </summary>
	private FriendInfo[]			_organizingFriends		= new FriendInfo[MAX_FRIEND_COUNT];
	#endregion // Variable_Member

	#region Property

	public byte expeditionIndex { get { return _expeditionIndex; } }

	public int regionCode { get { return _regionCode; } }
	#endregion // Property

	#region Window

	/// <summary>
	/// Button handlers are hooked once for the object's lifetime; unassigned buttons are skipped.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (uiExitButton != null)
			UIEventListener.Get(uiExitButton).onClick += OnExitButtonPressed;

		if (uiMyCreatureSlot != null)
			UIEventListener.Get(uiMyCreatureSlot).onClick += OnMyCreatureSlotPressed;

		for (int i = 0; i < uiFriendSlots.Length; ++i)
		{
			if (uiFriendSlots[i] != null)
				UIEventListener.Get(uiFriendSlots[i]).onClick += OnFriendSlotPressed;
		}

		if (uiStartButton != null)
			UIEventListener.Get(uiStartButton.gameObject).onClick += OnStartButtonPressed;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Reports reach this window only while it is enabled, since OnDisable removes the handler
		// again.
		EventGenerator.instance.OnSmallInventory += OnSmallInventory;
		UpdateDisplay();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnSmallInventory -= OnSmallInventory;
	}
	#endregion // Window

	#region Public

	/// <summary>
	/// Opens the organizer for the expedition slot and the region chosen in the expedition window.
	/// </summary>
	public void ShowOrganizer(byte expeditionIndex, int regionCode)
	{
		// Stored before OpenWindow so the window opens with this slot and region.
		_expeditionIndex = expeditionIndex;
		_regionCode = regionCode;
		OpenWindow();
	}

	public InventoryCreatureData GetSelectedMyCreature()
	{
		return _selectedMyCreature;
	}

	/// <summary>
	/// The friend in slot index, or null.
	/// </summary>
	public FriendInfo GetOriganizingFriend(int index)
	{
		// An out-of-range index gives null rather than an exception; with two slots, index 2
		// returns null.
		if (index < 0 || index >= _organizingFriends.Length)
			return null;

		return _organizingFriends[index];
	}

	public void OnClickExit()
	{
		// The small inventory is closed as well, so it does not stay open after the organizer
		// closes.
		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
		CloseWindow();
	}
	#endregion // Public

	#region Display

	private void UpdateDisplay()
	{
		if (uiMyCreatureName != null)
			uiMyCreatureName.text = _selectedMyCreature != null ? _selectedMyCreature.name : string.Empty;

		// Bounded by both arrays, so a label array shorter than the friend array does not overrun.
		for (int i = 0; i < uiFriendNames.Length && i < _organizingFriends.Length; ++i)
		{
			if (uiFriendNames[i] == null)
				continue;

			FriendInfo friend = _organizingFriends[i];
			// Shows the friend's mercenary creature name, or blank when the slot is empty or the
			// friend has no mercenary.
			uiFriendNames[i].text = (friend != null && friend.firstCreatureData != null) ? friend.firstCreatureData.name : string.Empty;
		}

		if (uiStartButton != null)
			uiStartButton.state = CanStart() ? ButtonState.On : ButtonState.Off;
	}

	private bool CanStart()
	{
		// Friends are optional; only the player's creature and a region are required.
		return _selectedMyCreature != null && Global.IsValidValue(_regionCode);
	}
	#endregion // Display

	#region Event

	/// <summary>
	/// The small inventory reports the chosen creature, or the creatures of the chosen friends'
	/// mercenaries.
	/// </summary>
	private void OnSmallInventory(SmallInventoryType inventoryType, long selectedInstanceID, long secondInstanceID, bool isAutoSelect)
	{
		switch (inventoryType)
		{
		case SmallInventoryType.ExpeditionCreature:
			// An invalid ID leaves the earlier choice in place.
			if (Global.IsValidValue(selectedInstanceID))
				_selectedMyCreature = InventoryCreatureManager.instance.GetItem(selectedInstanceID);
			break;

		case SmallInventoryType.FriendExpeditionMercenary:
			// Both slots are overwritten at once, looked up in the Game friend list; an invalid ID
			// empties its slot.
			_organizingFriends[0] = Global.IsValidValue(selectedInstanceID) ? FriendManager.instance.GetFriendFromMercenary(FriendType.Game, selectedInstanceID) : null;
			_organizingFriends[1] = Global.IsValidValue(secondInstanceID) ? FriendManager.instance.GetFriendFromMercenary(FriendType.Game, secondInstanceID) : null;
			break;

		default:
			// Other inventory types return before the close and refresh below, leaving the small
			// inventory open and this window unchanged.
			return;
		}

		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
		UpdateDisplay();
	}

	private void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		OnClickExit();
	}

	private void OnMyCreatureSlotPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OpenSmallInventory(SmallInventoryType.ExpeditionCreature);
	}

	private void OnFriendSlotPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Every friend slot opens the same mode, because the report sets both slots no matter
		// which one was pressed.
		OpenSmallInventory(SmallInventoryType.FriendExpeditionMercenary);
	}

	private void OpenSmallInventory(SmallInventoryType type)
	{
		// The window is created first and then looked up; if it is missing or of another type,
		// nothing opens.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreatureSmall);
		InventoryCreatureSmallGUI window = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;
		if (window == null)
			return;

		// The mode is set before opening, so the inventory opens in that mode.
		window.SetInventoryType(type);
		window.OpenWindow();
	}

	private void OnStartButtonPressed(GameObject go)
	{
		// A press while start is not possible gives the cancel sound and sends nothing.
		if (CanStart() == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Both arrays always hold MAX_FRIEND_COUNT entries; an empty slot sends -1 and "-1".
		long[] friendIDs = new long[MAX_FRIEND_COUNT];
		string[] friendMercenaryCodes = new string[MAX_FRIEND_COUNT];
		for (int i = 0; i < MAX_FRIEND_COUNT; ++i)
		{
			FriendInfo friend = _organizingFriends[i];
			if (friend != null && friend.firstCreatureData != null)
			{
				friendIDs[i] = friend.userId;
				// The mercenary's dataId goes as uppercase hexadecimal, for example 255 becomes
				// "FF".
				friendMercenaryCodes[i] = friend.firstCreatureData.dataId.ToString("X");
			}
			else
			{
				friendIDs[i] = -1;
				friendMercenaryCodes[i] = (-1).ToString();
			}
		}

		// Nothing changes here after sending; the start arrives later through the server's answer.
		NetworkManager.instance.SendStartExpedition(_expeditionIndex, _regionCode, _selectedMyCreature.instanceId, friendIDs, friendMercenaryCodes);
	}
	#endregion // Event
}
