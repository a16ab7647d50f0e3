/*
 * Shows the outcome of a smelt material mix or dismantle. UpdateDisplay fills the reward icon and
 * amount label, opens the window, and plays one sound for a mix and another for anything else.
 * Opening registers the OK handler with the input controller's popup stack and closing removes it,
 * so the controller can call the same handler as the OK button.
 */
using UnityEngine;

public class SmeltMaterialComposeResultPopup : WindowGUI
{
	#region Property

	[SerializeField] private RewardIcon	uiIcon;		// 획득한 재료 아이콘

	[SerializeField] private UILabel uiPopupTitle;		// Title
	[SerializeField] private UIButton uiOkButton;		// OK 버튼
	[SerializeField] private UILabel uiResult;

	private PortraitIconAsItem resultIcon;

	#endregion

	#region Function

	#region Unity

	protected override void Awake()
	{
		UIEventListener.Get(uiOkButton.gameObject).onClick += OnOKButtonPressed;

		uiPopupTitle.text = StringTableManager.GetString(UIText.SmeltMaterialComposeResult);
		uiOkButton.titleText = StringTableManager.GetString(UIText.OK);
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
		if (uiOkButton != null)
		{
			UIEventListener.Get(uiOkButton.gameObject).onClick -= OnOKButtonPressed;
		}

		if (resultIcon != null)
		{
			UtilFunc.Destroy(resultIcon);
		}
	}

	#endregion

	#region implement

	/// <summary>
	/// Pushes OnOKButtonPressed to the input controller so it can close the popup too; CloseWindow
	/// must remove the same handler.
	/// </summary>
	public override bool OpenWindow()
	{
		// input 등록.
		InputController.instance.PushPopup(OnOKButtonPressed, false);

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// The null check lets closing proceed when the input controller no longer exists.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		}

		return base.CloseWindow();
	}

	/// <summary>
	/// count is the total obtained; the menu passes excuteCount × resultMetalCount.
	/// </summary>
	public void UpdateDisplay(int itemID, int count, EquipInventoryEventType eventType)
	{
		Item item = ItemManager.GetItem(itemID);

		uiIcon.ShowIconAsItem(item, count, true, true, false, false, false);

		OpenWindow();

		if (eventType == EquipInventoryEventType.SmeltMaterialMix)
		{
			SoundManager.PlaySFX(UISoundType.AchievementNotification, gameObject);
		}
		else
		{
			SoundManager.PlaySFX(UISoundType.Reward, gameObject);
		}

		uiIcon.gameObject.SetActive(true);
		uiIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true, true);

		// Builds the amount message from the material's smelt type name and the count.
		uiResult.text = string.Format(StringTableManager.GetString(UIText.SmeltMaterialComposeAmountResult),
									  StringTableManager.GetString(GameRule.instance.GetSmeltType(itemID)), count);
	}

	#endregion

	#region Call Back

	private void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	#endregion

	#endregion
}
