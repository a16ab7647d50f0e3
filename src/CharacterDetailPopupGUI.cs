/*
 * Detail popup for a character that holds a stat panel and a skill panel. It is filled either from
 * a live Character, which is remembered so that closing raises OnCloseDetailPopupEvent with it, or
 * from a data id and type, which raises no event. Opening and closing register and remove the
 * close handler with InputController under the same region and dungeon-clear condition. They also
 * toggle the game HUD's map-object display.
 */
using UnityEngine;


public class CharacterDetailPopupGUI : WindowGUI
{
	[SerializeField]
	private CharacterDetailStatGUI	uiStatPopup;
	[SerializeField]
	private CharacterDetailSkillGUI	uiSkillPopup;
	[SerializeField]
	private UIButton				uiCloseButton;
	[SerializeField]
	private GameObject						uiBackground;

	public delegate void OnCloseDetailPopupHandler( Character target);
	public event OnCloseDetailPopupHandler OnCloseDetailPopupEvent;

	private Character owner;

	protected override void Awake()
	{
		// The close button, the back action pushed in OpenWindow and CloseDetailPopup all end in
		// OnCloseDetailPopup.
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseDetailPopup;
		uiCloseButton.titleText = StringTableManager.GetString(UIText.CommonReturnGame);

		uiStatPopup.OnDetailPopupOpenEvent += uiStatDetailPopupOpen;
		uiSkillPopup.OnDetailPopupOpenEvent += uiSkillDetailPopuOpen;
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
		uiStatPopup.OnDetailPopupOpenEvent -= uiStatDetailPopupOpen;
		uiSkillPopup.OnDetailPopupOpenEvent -= uiSkillDetailPopuOpen;

		if(uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseDetailPopup;
	}

	public override bool OpenWindow ()
	{
		// In region 256 the close handler is pushed only once the current dungeon is cleared.
		// CloseWindow checks the same condition so that pushes and removals stay paired.
		if (!DungeonManager.instance.IsEqaulCurRegionID(256))
		{
			InputController.instance.PushPopup(OnCloseDetailPopup, true);
		}
		else
        {
            if (DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeon.dgId))
                InputController.instance.PushPopup(OnCloseDetailPopup, true);
        }
        if( GUIManager.instance.uiGameGUI != null)
            GUIManager.instance.uiGameGUI.MapObjectHud(true);

		return base.OpenWindow ();
	}

	public override bool CloseWindow ()
	{
        if (DungeonManager.instance != null && InputController.instance != null)
        {
            if (!DungeonManager.instance.IsEqaulCurRegionID(256))
            {
                InputController.instance.RemoveAtPopupAction(OnCloseDetailPopup);
            }
            else
            {
                if (DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeon.dgId))
                    InputController.instance.RemoveAtPopupAction(OnCloseDetailPopup);
            }
        }
        // On close, Defense stages leave the map-object HUD as it is, though OpenWindow always
        // turns it on.
        if( GameStage.instance!= null && GameStage.instance.stageType != GameStageType.Defense &&
            GUIManager.instance.uiGameGUI != null)
            GUIManager.instance.uiGameGUI.MapObjectHud(false);

		return base.CloseWindow ();
	}
	
	public void UpdatePopup(Character target)
	{
		owner = target;
		uiStatPopup.UpdateDisplay(owner);
		uiSkillPopup.UpdatePopup(owner);
		OpenWindow();
	}

	public void UpdatePopup(int dataID, CharacterType type)
	{
		// Clearing owner means that closing after this overload raises no OnCloseDetailPopupEvent,
		// even if a Character was shown before.
		owner = null;
		uiStatPopup.UpdateDisplay(dataID, type);
		uiSkillPopup.UpdatePopup(dataID, type);
		OpenWindow();
	}

	public void CloseDetailPopup()
	{
		OnCloseDetailPopup(null);
	}

	public void HideBackground(bool isActive)
	{
		uiBackground.SetActive(isActive);
	}
	
	private void OnCloseDetailPopup(GameObject go)
	{
		// A null sender comes from CloseDetailPopup and plays no touch sound.
		if(go != null)
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		CloseWindow();

		if(owner != null && OnCloseDetailPopupEvent != null)
		{
			OnCloseDetailPopupEvent(owner);	
		}
	}
	
	//스킬창이랑 스탯창이 서로 배타함.
	private void uiStatDetailPopupOpen(bool isOpen)
	{
		// Passes the stat panel's open state on to the skill panel; the skill handler below does
		// the reverse.
		uiSkillPopup.OpenOtherDetailPopup(isOpen);
	}

	private void uiSkillDetailPopuOpen(bool otherOpen)
	{
		uiStatPopup.OpenOtherDetailPopup(otherOpen);
	}

	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialActionBtnPhase actPhase)
	{
		GameObject uiTutoBtnObj = null;

		switch (actPhase)
		{
			case TutorialActionBtnPhase.CloseDetailCreatureInfo:
				uiTutoBtnObj = uiCloseButton.gameObject;
				break;
		}


		if (uiTutoBtnObj != null)
		{
			// The tutorial button is hooked only while the close button is active; other phases
			// register nothing.
			if (uiTutoBtnObj.activeSelf == true)
			{
				evnetbtn.SetEventGameObject(uiTutoBtnObj, uiTutoBtnObj.transform.parent);
				evnetbtn.RegisteBackButtonEvent();
			}
		}
	}
}
