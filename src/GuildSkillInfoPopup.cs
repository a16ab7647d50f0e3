/*
 * Popup listing guild skills. Awake wires the close button, fills fixed texts from string-table
 * ids, and sets each skill title from GuildSkillInfoManager data. The InputController popup action
 * is pushed in OpenWindow and removed in CloseWindow, rather than in OnEnable and OnDisable.
 */
using UnityEngine;

public class GuildSkillInfoPopup : WindowGUI
{
    [SerializeField]
    private UILabel uiTitleText = null;

    [SerializeField]
    private UILabel uiBottomTitleText = null;

    /// <summary>
    /// uiSkillTitle needs one label per GuildSkillInfoManager.data entry, since Awake indexes it by
    /// that data's length. uiSkillDesc needs at least four.
    /// </summary>
    [SerializeField]
    private UILabel[] uiSkillTitle = null;

    [SerializeField]
    private UILabel[] uiSkillDesc = null;

    [SerializeField]
    private UIButton uiCloseButton = null;

    protected override void Awake()
    {
        UIEventListener.Get(this.uiCloseButton.gameObject).onClick  += this.OnCloseButtonPressed;

        this.uiTitleText.text   = StringTableManager.GetStringAtValue(90881);
        this.uiBottomTitleText.text = StringTableManager.GetStringAtValue(90777);
        this.uiSkillDesc[0].text = StringTableManager.GetStringAtValue(90773);
        this.uiSkillDesc[1].text = StringTableManager.GetStringAtValue(90774);
        this.uiSkillDesc[2].text = StringTableManager.GetStringAtValue(90775);
        this.uiSkillDesc[3].text = StringTableManager.GetStringAtValue(90776);

        for(int index = 0; index < GuildSkillInfoManager.instance.data.Length; ++index)
        {
            GuildSkillInfo curGuildSkillInfo = GuildSkillInfoManager.instance.data[index];
            this.uiSkillTitle[index].text = curGuildSkillInfo.skillName;
        }
    }

    /// <summary>
    /// These empty overrides replace the base OnEnable, OnDisable and Start with no behaviour.
    /// </summary>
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
        if(this.uiCloseButton != null)
        {
            UIEventListener.Get(this.uiCloseButton.gameObject).onClick  -= this.OnCloseButtonPressed;
        }
    }

    /// <summary>
    /// Pushes the popup action before the base opens the window. CloseWindow removes the same
    /// delegate.
    /// </summary>
    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(this.OnCloseButtonPressed, false);

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        if(InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(this.OnCloseButtonPressed);
        }

        return base.CloseWindow();
    }

    private void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.CloseWindow();
    }
}
