/*
 * Announces a new guild raid season and shows the previous week's top guild name with a flag icon
 * when such a name exists. OpenWindow fills the display, opens the base window and then plays the
 * tween on tweenGameObject. The public OnBeginTweenCompleted plays the message effect. The public
 * OnEndTweenCompleted closes the window, raises a destroy event for it and then raises the close
 * notification.
 */
using UnityEngine;


public class GuildRaidNewSeasonPopup : WindowGUI 
{
    [SerializeField]
    private UILabel uiGUITitle;
    [SerializeField]
    private UILabel uiMessage;
    [SerializeField]
    private GameObject tweenGameObject;
    [SerializeField]
    private GameObject uiFlagIconParent;

    [SerializeField]
    private UILabel uiLastTopTitle;

    [SerializeField]
    private UILabel uiLastTopGuildName;

    private PortraitIconAsGuildFlagSmall flagIcon;

    protected override void Awake()
	{
        uiGUITitle.text = StringTableManager.GetString(MenuType.GuildRaid);
        uiMessage.text = StringTableManager.GetString(UIText.PVPNewSeasonOpen);
        uiLastTopTitle.text = StringTableManager.GetString(UIText.GuildRaidNewSeasonLastTopGuild);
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
        if(flagIcon !=null)
        {
            UtilFunc.Destroy(flagIcon.gameObject);
        }
    }

	public override bool OpenWindow()
	{
        UpdateDisplay();

        bool isOpened = base.OpenWindow();

        AnimationUtil.PlayTween(tweenGameObject, true, 0, true);

        return isOpened;
	}
    public override bool CloseWindow()
    {
        return base.CloseWindow();
    }

    private void UpdateDisplay()
    {
        string preWeekLastGuildName = GuildRaidManager.instance.preWeekTopGuildName;

        // With a valid name, the name is written, a flag icon is created from the WidgetGUIPrefabs
        // template and centered under uiFlagIconParent, and the whole group is shown. Otherwise
        // that group, which is the flag parent's own parent, is hidden.
        if (Global.IsValidValue(preWeekLastGuildName))
        {
            uiLastTopGuildName.text = preWeekLastGuildName;

            WidgetGUIPrefabs window = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            PortraitIconAsGuildFlagSmall orgItem = window.guildPortraitFlagSmall;
            flagIcon = MonoBehaviour.Instantiate(orgItem) as PortraitIconAsGuildFlagSmall;
            UtilFunc.SetTransform(flagIcon.gameObject, uiFlagIconParent.transform, orgItem.transform);
            flagIcon.transform.localPosition = Vector3.zero;

            uiFlagIconParent.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            uiFlagIconParent.transform.parent.gameObject.SetActive(false);
        }
    }
    

    public void OnBeginTweenCompleted()
    {
        EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, uiMessage.gameObject, true);
    }

    public void OnEndTweenCompleted()
    {
        // The order is: close, then raise the destroy event, then the close notification.
        CloseWindow();

        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GuildRaidNewSeasonPopup);
        EventGenerator.instance.UpdateOnCloseGuildRaidNewSeasonPopup();
    }
}
