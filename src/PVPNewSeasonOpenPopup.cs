/*
 * A popup announcing a new PVP season. The title and message are localized once in Awake, and
 * OpenWindow starts a tween. The tween callbacks handle the rest: OnBeginTweenCompleted plays the
 * season effect on the message, and OnEndTweenCompleted closes the window and requests its
 * destruction. SetData shows or hides the past-season top row depending on whether a value was
 * given.
 */
using UnityEngine;


public class PVPNewSeasonOpenPopup : WindowGUI
{
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Inspector Fields
    ///////////////////////////////////////////////////////////////////////////////////////////////

    [SerializeField] private UILabel uiGUITitle;
    [SerializeField] private UILabel uiMessage;
    /// <summary>
    /// The object whose tween plays forward when the popup opens.
    /// </summary>
    [SerializeField] private GameObject tweenGameObject;
    [SerializeField] private UILabel uiPastSeasonTopTitle;
    [SerializeField] private UILabel uiPastSeasonTopValue;


    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Mono Methods
    ///////////////////////////////////////////////////////////////////////////////////////////////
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
        bool result = base.OpenWindow();

        // Runs after base.OpenWindow, so the window is already open when the tween starts from its
        // beginning.
        AnimationUtil.PlayTween(tweenGameObject, true, 0);

        return result;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Private Methods
    ///////////////////////////////////////////////////////////////////////////////////////////////
    private void LocalizeDisplayText()
    {
        string uiText = StringTableManager.GetString(UIText.CommonPVP);
        uiGUITitle.text = uiText;

        uiText = StringTableManager.GetString(UIText.PVPNewSeasonOpen);
        uiMessage.text = uiText;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Event Methods
    ///////////////////////////////////////////////////////////////////////////////////////////////
    public void OnBeginTweenCompleted()
    {
        // The effect is attached to the message label's object, so it appears where the season
        // text is.
        EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, uiMessage.gameObject);
    }

    #region PopupData

    public void SetData(string pastSeasonTopValue)
    {
        // 지난 시즌 top이 없다면 UI를 숨김
        if (string.IsNullOrEmpty(pastSeasonTopValue))
        {
            // Each label is checked for null separately, so a prefab may omit the title, the value
            // or both.
            if (uiPastSeasonTopTitle != null)
            {
                uiPastSeasonTopTitle.gameObject.SetActive(false);
            }

            if (uiPastSeasonTopValue != null)
            {
                uiPastSeasonTopValue.gameObject.SetActive(false);
            }
        }
        else
        {
            if (uiPastSeasonTopTitle != null)
            {
                uiPastSeasonTopTitle.gameObject.SetActive(true);
                // The title text is set here rather than in Awake because it is only needed when a
                // value exists.
                uiPastSeasonTopTitle.text = StringTableManager.GetString(UIText.PVPPastSeasonTop);
            }

            if (uiPastSeasonTopValue != null)
            {
                uiPastSeasonTopValue.gameObject.SetActive(true);
                uiPastSeasonTopValue.text = pastSeasonTopValue;
            }
        }
    }

    #endregion

    public void OnEndTweenCompleted()
    {
        // Closes first, then sends a Destory event for this window type, so the popup is removed
        // instead of kept hidden.
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.PVPNewSeasonOpenPopup);
    }
}
