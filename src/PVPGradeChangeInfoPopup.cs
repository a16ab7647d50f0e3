/*
 * Shows a one-off notice that the player's PvP grade went up or down. The grade's title and icon
 * come from PvPGradeGuideManager. SetGrade fills the labels and records the direction, and
 * OpenWindow starts the tween. OnBeginTweenCompleted adds an effect only when the grade went up.
 * OnEndTweenCompleted closes the popup and reports it with a Destory event.
 */
using UnityEngine;

public class PVPGradeChangeInfoPopup : WindowGUI
{
    [SerializeField]
    UILabel uiGradeName;
    [SerializeField]
    UISprite uiGradeIcon;
    [SerializeField]
    UILabel uiMessage;
    [SerializeField]
    GameObject tweenGameObject;
    [SerializeField]
    TypesOnOff gradeState;

    /// <summary>
    /// Stored by SetGrade so that OnBeginTweenCompleted can tell later whether to play the effect.
    /// </summary>
    bool isRankUp;

    protected override void Awake()
    {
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
        bool returnValue = base.OpenWindow();
        // The tween starts after the base open, and every open replays it.
        AnimationUtil.PlayTween(tweenGameObject, true);
        return returnValue;
    }

    public void SetGrade(int grade, bool isUp)
    {
        isRankUp = isUp;

        PvPGradeGuide gradeGuide = PvPGradeGuideManager.GetData(grade);
        // An unknown grade hides both name and icon, but the up or down message is still set.
        if (gradeGuide != null)
        {
            uiGradeName.gameObject.SetActive(true);
            uiGradeIcon.gameObject.SetActive(true);
            uiGradeName.text = gradeGuide.gradeTitle;
            uiGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(gradeGuide.gradeIcon, string.Empty);
            uiGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(gradeGuide.gradeIcon, string.Empty);
        }
        else
        {
            uiGradeName.gameObject.SetActive(false);
            uiGradeIcon.gameObject.SetActive(false);
        }

        // State index 0 is used for a grade increase and 1 for a decrease.
        if (isRankUp)
        {
            gradeState.OnOnlyAtIndex(0);
            uiMessage.text = StringTableManager.GetString(UIText.PVPGradeUp);
        }
        else
        {
            gradeState.OnOnlyAtIndex(1);
            uiMessage.text = StringTableManager.GetString(UIText.PVPGradeDown);
        }
    }

    public void OnBeginTweenCompleted()
    {
        if (isRankUp)
        {
            EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, uiMessage.gameObject, true);
        }
    }

    /// <summary>
    /// Closing happens at the end of the tween, then the Destory event is sent for this popup type.
    /// </summary>
    public void OnEndTweenCompleted()
    {
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.PVPGradeChangeInfoPopup);
    }
}
