using UnityEngine;

/// <summary>
/// The friend mercenary panel of the battle screen: the friend who lends a hero, that hero's
/// portrait and the button that calls the mercenary in. The panel exists only in battles with a
/// friend mercenary (BattleManager.tagManager.friendData).
/// </summary>
public class FriendChangeGUI : WindowGUI
{
	public delegate void OnFriendChangeButtonPressedHandler(InventoryCreatureData mercenary);
	/// <summary>
	/// Raised when the player calls the mercenary; the battle carries out the tag.
	/// </summary>
	public event OnFriendChangeButtonPressedHandler OnFriendChangeButtonPressedEvent;

	#region Variable_Member

	[SerializeField] private SpriteOnOff uiChangeButton = null;
	[SerializeField] private PortraitIconAsPlayerInven uiMercenaryIcon = null;
	[SerializeField] private UILabel uiFriendName = null;

	#endregion // Variable_Member

	#region MonoBehaviour

	protected override void Awake()
	{
		if (uiChangeButton != null)
			UIEventListener.Get(uiChangeButton.gameObject).onClick += OnChangeButtonPressed;
	}

	protected override void OnEnable()
	{
		UpdateDisplay();
	}

	protected override void OnDestroy()
	{
		if (uiChangeButton != null)
			UIEventListener.Get(uiChangeButton.gameObject).onClick -= OnChangeButtonPressed;
	}

	#endregion // MonoBehaviour

	#region Display

	/// <summary>
	/// The button is on while the mercenary has not joined the battle yet.
	/// </summary>
	public void UpdateDisplay()
	{
		TagManager tagManager = BattleManager.instance.tagManager;
		if (tagManager == null)
			return;

		TagManager.MercenaryFriendData friendData = tagManager.friendData;
		if (uiFriendName != null)
			uiFriendName.text = (friendData != null && friendData.info != null) ? friendData.info.friend_nick : string.Empty;

		InventoryCreatureData mercenary = tagManager.mercenaryCreatureData;
		if (uiMercenaryIcon != null)
		{
			uiMercenaryIcon.gameObject.SetActive(mercenary != null);
			if (mercenary != null)
				uiMercenaryIcon.UpdateDisplay(mercenary);
		}

		if (uiChangeButton != null)
			uiChangeButton.state = IsChangeable() ? ButtonState.On : ButtonState.Off;
	}

	private bool IsChangeable()
	{
		TagManager tagManager = BattleManager.instance.tagManager;
		return tagManager != null
			&& tagManager.isUsingMercenaryCharacter
			&& tagManager.mercenaryCreatureData != null
			&& tagManager.mercenaryCharacter == null;
	}

	#endregion // Display

	#region Event

	private void OnChangeButtonPressed(GameObject go)
	{
		if (IsChangeable() == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnFriendChangeButtonPressedEvent != null)
			OnFriendChangeButtonPressedEvent(BattleManager.instance.tagManager.mercenaryCreatureData);

		UpdateDisplay();
	}

	/// <summary>
	/// Hands the mercenary button to the tutorial.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialActionBtnPhase actPhase)
	{
		GameObject eventBtnGo = null;
		switch (actPhase)
		{
		case TutorialActionBtnPhase.MercenaryButton:
			if (uiChangeButton != null)
				eventBtnGo = uiChangeButton.gameObject;
			break;
		}

		if (eventBtnGo != null && eventBtnGo.activeSelf)
			evnetbtn.SetEventGameObject(eventBtnGo, eventBtnGo.transform.parent);
	}

	#endregion // Event
}
