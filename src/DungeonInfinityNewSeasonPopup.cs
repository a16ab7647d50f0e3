/*
 * Announces a new infinity dungeon season with a popup that tweens in on open. When the opening
 * tween finishes, it plays an effect on the message. When the closing tween finishes, it closes
 * and sends a Destory event for itself.
 */
using UnityEngine;

public class DungeonInfinityNewSeasonPopup : WindowGUI
{
    [SerializeField] UILabel uiGUITitle;
    [SerializeField] UILabel uiMessage;
    [SerializeField] GameObject tweenGameObject;
    protected override void Awake()
    {
        LocalizeDisplayText();
    }

    protected override void OnEnable()
    {

    }

    protected override void OnDisable()
    {

    }

    protected override void OnDestroy()
    {

    }
    public override bool OpenWindow()
    {
        bool bResult = base.OpenWindow();
        // The tween is restarted on every open.
        AnimationUtil.PlayTween(tweenGameObject, true, 0, true);
        return bResult;
    }

    void LocalizeDisplayText()
    {
        string displayStr = StringTableManager.GetString(UIText.CommonInfinityDungeon);
        uiGUITitle.text = displayStr;
        displayStr = StringTableManager.GetString(UIText.PVPNewSeasonOpen);
        uiMessage.text = displayStr;
    }


    public void OnBeginTweenCompleted()
    {
        EffectManager.PlayUIEffect(EffectId.InfinityDungeonNewSeason, uiMessage.gameObject, true, true);
    }

    public void OnEndTweenCompleted()
    {
        // The window closes before the Destory event is sent.
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.DungeonInfinityNewSeasonPopup);
    }
}
