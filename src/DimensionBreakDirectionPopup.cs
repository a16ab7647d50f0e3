/*
 * Shows a popup whose message depends on whether it opened for an all-clear or a restart, with a
 * localized title set on Awake. Opening sets the message, opens the base window and plays the
 * tween forward. The tween callbacks finish the job: the begin callback plays a UI effect on the
 * message, and the end callback notifies the event generator, closes the window and requests its
 * destruction.
 */
using UnityEngine;

public class DimensionBreakDirectionPopup : WindowGUI
{
    [SerializeField]    private UILabel         uiGUITitle;
    [SerializeField]    private UILabel         uiMessage;

    [SerializeField]	private GameObject		tweenGameObject;

    // 초기화
    protected override void Awake()
    {
        LocalizeDisplayText();
    }
    /// <summary>
    /// These overrides are empty and do not call the base class versions.
    /// </summary>
    protected override void OnEnable() {}
    protected override void OnDisable() {}
    protected override void OnDestroy() {}

    public override bool OpenWindow()
    {
		// The plain open path behaves like the all-clear case.
		return OpenWindowEx(true);
    }
	public bool OpenWindowForAllClear()
	{
		return OpenWindowEx(true);
	}
	public bool OpenWindowForRestart()
	{
		return OpenWindowEx(false);
	}
	private bool OpenWindowEx(bool isOpeningForAllClear)
	{
		UIText textId = isOpeningForAllClear ? UIText.DimensionBreakInfo_AllClear : UIText.DimensionBreakInfo_Restart;
		string msg = StringTableManager.GetString(textId);
		uiMessage.text = msg;

		bool isOpened = base.OpenWindow();

		AnimationUtil.PlayTween(tweenGameObject, true, 0);

		return isOpened;
	}

    void LocalizeDisplayText()
	{
		string dimensionText = StringTableManager.GetString(UIText.CommonDimension);		
		uiGUITitle.text = dimensionText;
	}

    // - HOTween callback 을 멤버로 지정해야한다.
	public void OnBeginTweenCompleted()
	{
		EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, uiMessage.gameObject, true, true);
	}
	public void OnEndTweenCompleted()
	{
		// The completion event is sent before the window closes, and the destroy request comes
		// last.
		EventGenerator.instance.UpdateDimensionBreakDirectionPopupCompleted();
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.DimensionBreakDirectionPopup);
	}
}
