/*
 * Information popup listing maximum transcend counts. Labels are filled once in Awake, and both
 * the close click and the back-key popup action lead to OnCloseButtonPressed.
 */
using UnityEngine;

public class EquipmentTranscendInfoPopup : WindowGUI
{
    [SerializeField]
	UIButton uiCloseButton;
	[SerializeField]
	UILabel uiPopupTitle;
	[SerializeField]
	UILabel uiPopupDesc;
	[SerializeField]
	UILabel uiSetSSCount;
	[SerializeField]
	UILabel uiSetSCount;
	[SerializeField]
	UILabel uiSetACount;
	[SerializeField]
	UILabel uiPlatinumCount;

    protected override void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString (UIText.EquipTranscendPopupTitle);
		uiPopupDesc.text = StringTableManager.GetString (UIText.EquipTranscendPopupDesc);

		// Each count comes from GetTranscendMax with the equipment type and argument shown,
		// formatted with one shared string. Values are read only in Awake, so they are not
		// refreshed when the window reopens.
		uiSetSSCount.text = string.Format(StringTableManager.GetString(UIText.ComposeCreatureGradeUpCount), TranscendTableManager.instance.GetTranscendMax(EquipType.Set, 3));
		uiSetSCount.text = string.Format(StringTableManager.GetString(UIText.ComposeCreatureGradeUpCount), TranscendTableManager.instance.GetTranscendMax(EquipType.Set, 2));
		uiSetACount.text = string.Format(StringTableManager.GetString(UIText.ComposeCreatureGradeUpCount), TranscendTableManager.instance.GetTranscendMax(EquipType.Set, 1));
		uiPlatinumCount.text = string.Format(StringTableManager.GetString(UIText.ComposeCreatureGradeUpCount), TranscendTableManager.instance.GetTranscendMax(EquipType.Platinum, 0));
    }

    protected override void OnEnable()
    {
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
    }

    protected override void OnDisable()
    {
        UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
    }

    protected override void Start()
    {
				
    }

    protected override void OnDestroy()
    {
		
    }

    /// <summary>
    /// The back-key action is pushed on open and removed on close, so it exists only while the
    /// window is open; CloseWindow skips the removal when InputController is already gone.
    /// </summary>
    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnCloseButtonPressed);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        if(InputController.instance)
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        
        return base.CloseWindow();
    }

    void OnCloseButtonPressed(GameObject go)
    {
        // Plays the OK sound, then closes through CloseWindow so the back-key action is removed as
        // well.
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
    }
}
