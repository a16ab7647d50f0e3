/*
 * Fixed guide-quest help window. On enable, every label is filled from string-table texts. The
 * reward button reveals rewardDetailPopup. OK, or the InputController popup action, closes the
 * window and reopens GuideQuestGUI. While EquipmentDivert is open, enabling and disabling send
 * OpenMessageBox and CloseMessageBox equip-inventory events.
 */
using UnityEngine;

public class GuideQuestInfoGUI : WindowGUI
{

#region Unity Variables

    [SerializeField]
    private UIButton showRewardButton;
    [SerializeField]
    private UIButton OkButton;
    [SerializeField]
    private UILabel popupTileLabel;
    [SerializeField]
    private UILabel infoNameLabel;
    [SerializeField]
    private UILabel infoDescLabel;
    [SerializeField]
    private UILabel rewardItemNameLabel;
    [SerializeField]
    private UILabel rewardConditionLabel;
    [SerializeField]
    private UIPanel rewardDetailPopup;
    [SerializeField]
    private UILabel popupRewardItemNameLabel;
    [SerializeField]
    private UILabel popupRewardDescriptionLabel;

#endregion
	
    /// <summary>
    /// The OK title is set once here, not on each enable.
    /// </summary>
    protected override void Awake()
    {
        if(OkButton != null)
        {
            OkButton.titleText = StringTableManager.GetString(UIText.OK);
        }
    }

    protected override void OnEnable()
    {
        if(GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert))
        {
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenMessageBox, -1);
        }

        if(showRewardButton != null)
        {
            UIEventListener.Get(showRewardButton.gameObject).onClick += this.OnClickRewardButton;
        }
        else
        {
        }

        // OnClickOKButton is also the popup action, so that path reopens GuideQuestGUI as well.
        InputController.instance.PushPopup(this.OnClickOKButton, false);

        if(OkButton != null)
        {
            UIEventListener.Get(OkButton.gameObject).onClick += this.OnClickOKButton;
        }
        else
        {
        }

        // All seven labels are assigned without null checks and must be wired in the inspector.
        this.popupTileLabel.text  = StringTableManager.GetString(UIText.GuideQuestInfoPopupTitle);
        this.infoNameLabel.text   = StringTableManager.GetString(UIText.GuideQuestInfoName);
        this.infoDescLabel.text   = StringTableManager.GetString(UIText.GuideQuestInfoDesc);
        this.rewardItemNameLabel.text = StringTableManager.GetString(UIText.GuideQuestRewardName);
        this.rewardConditionLabel.text  = StringTableManager.GetString(UIText.GuideQuestRewardCondition);
        this.popupRewardItemNameLabel.text = StringTableManager.GetString(UIText.GuideQuestRewardName);
        this.popupRewardDescriptionLabel.text = StringTableManager.GetString(UIText.GuideQuestRewardDesc);
    }

    protected override void OnDisable()
    {
        if(GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert))
        {
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CloseMessageBox, -1);
        }

        if(showRewardButton != null)
        {
            UIEventListener.Get(showRewardButton.gameObject).onClick -= this.OnClickRewardButton;
        }
        else
        {
        }

        if(InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(this.OnClickOKButton);
        }

        if(OkButton != null)
        {
            UIEventListener.Get(OkButton.gameObject).onClick -= this.OnClickOKButton;
        }
        else
        {
        }

    }

    /// <summary>
    /// Closes first, then opens GuideQuestPopupGUI; GuideQuestGUI's detail button does the reverse.
    /// </summary>
    private void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.CloseWindow();
        GuideQuestGUI guideQuestGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestPopupGUI) as GuideQuestGUI;
    }

    /// <summary>
    /// Only activates the rewardDetailPopup panel. No code in this class deactivates it again.
    /// </summary>
    protected virtual void OnClickRewardButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        this.rewardDetailPopup.gameObject.SetActive(true);
    }
}
