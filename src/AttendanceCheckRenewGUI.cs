/*
 * Shows a brief notice before the attendance calendar. Awake sets the localized title, and
 * OpenWindow opens the window and plays its tween. The two tween callbacks play a start effect on
 * the message, then close the window and report its destruction.
 */
using UnityEngine;

public class AttendanceCheckRenewGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiGUITitle;

	[SerializeField]
	private UILabel uiMessage;

	[SerializeField]
	private GameObject tweenGameObject;

	public AttendanceCheckRenewGUI()
	{
	}

	protected override void Awake()
	{
		this.LocalizeDisplayText();
	}

	protected override void OnDestroy()
	{
	}

	protected override void OnDisable()
	{
	}

	protected override void OnEnable()
	{
	}

	public override bool OpenWindow()
	{
		bool flag = base.OpenWindow();
		AnimationUtil.PlayTween(this.tweenGameObject, true, 0, true);
		return flag;
	}

	public void OnBeginTweenCompleted()
	{
		EffectManager.PlayUIEffect(EffectId.AttendanceCheckStart, this.uiMessage.gameObject, true, true);
	}

	public void OnEndTweenCompleted()
	{
		// Closes before reporting the destroy event.
		this.CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.AttendanceCheckRenewGUI);
	}

	private void LocalizeDisplayText()
	{
		string str = StringTableManager.GetString(UIText.AttendanceCheckRenew);
		this.uiGUITitle.text = str;
	}
}
