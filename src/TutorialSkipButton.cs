/*
 * Manages the tutorial skip button and the confirm dialog it raises. InitSkipButton records
 * whether the skip happens in battle or in the UI, clears earlier event subscribers and wires both
 * the button click and the back input to OnShowMessageBox. ShowMessageBox creates the skip message
 * box on first use, dims the fade hole and shows an OK/Cancel prompt. OK unhooks the button and
 * the back input and runs the skip sequence, while Cancel re-registers the back input. A skip
 * sequence raises OnSkipEvent, waits or runs directing, raises OnAfterSkipResetDataEvent, closes
 * windows, clears subscribers and resets the tutorial manager and tutorial GUI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TutorialSkipButton : MonoBehaviour
{
	#region Delegate
	public delegate void OnSkipSceneHandler();
	/// <summary>
	/// Both events are emptied at the end of each skip and at each InitSkipButton, so subscribers
	/// must register after InitSkipButton is called.
	/// </summary>
	public event OnSkipSceneHandler OnSkipEvent;
	public event OnSkipSceneHandler OnAfterSkipResetDataEvent;
	#endregion

	#region UI
	[SerializeField]
	UIButton uiTutoButton;
	#endregion

	/// <summary>
	/// Cached after the first creation, so later prompts reuse the same window.
	/// </summary>
	MessageBoxGUISkipTutorial	msgBoxGUI;
	SkipStateInWhere curSkipState;
	/// <summary>
	/// Records whether the fade hole was active when a prompt opened; the OK and Cancel handlers
	/// set it back to false.
	/// </summary>
	bool IsFadeView = false;

    TweenPosition tweenPosition;
    /// <summary>
    /// Captured in Awake and restored by OpenWindow and CloseWindow, which undoes HideOutOfView's
    /// off-screen move.
    /// </summary>
    Vector3 localPosition = Vector3.one;

    void Awake()
    {
        localPosition = transform.localPosition;
		tweenPosition = gameObject.GetComponent<TweenPosition>();

    }
	#region life cycle
	void OnEnable()
	{
		//skip button add event
		SkipButtonNotifier skipBtnNotifier = uiTutoButton.gameObject.GetComponent<SkipButtonNotifier>();
		if (skipBtnNotifier == null)
			uiTutoButton.gameObject.AddComponent<SkipButtonNotifier>();
	}

	void OnDisable()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

    void OnDestroy()
    {
    }
	#endregion

    #region direct function
    public void OpenWindow()
    {
		// Fetched lazily because Awake has not run yet if the object was never active before this
		// call.
		if(tweenPosition == null)
			tweenPosition = gameObject.GetComponent<TweenPosition>();

        gameObject.SetActive(true);

        transform.localPosition = localPosition;
        tweenPosition.enabled = true;

        // Only replaces a title text that already exists.
        if (uiTutoButton.titleText != null)
            uiTutoButton.titleText = StringTableManager.GetString(BattleString.TutorialButtonTitle);
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
        transform.localPosition = localPosition;

        InputController.instance.RemoveAtPopupAction(OnShowMessageBox);
    }

    public void RemoveInputControllerEvent()
    {
		InputController.instance.RemoveAtPopupAction(OnShowMessageBox);
    }

    public void HideOutOfView()
    {
		if(tweenPosition == null)
			tweenPosition = gameObject.GetComponent<TweenPosition>();

		// Removes the click handler and parks the button off screen, but leaves the back-input
		// registration in place; CloseWindow and RemoveInputControllerEvent remove that.
		UIEventListener.Get(uiTutoButton.gameObject).onClick -= OnShowMessageBox;
		tweenPosition.enabled = false;
        
		transform.localPosition = new Vector3(5000f, 5000f, 5000f);
    }


	void ShowMessageBox(SkipStateInWhere skipInState)
	{

		if (msgBoxGUI == null)
		{
			// Requests creation through a Create GUI event, then fetches the created window from
			// GUIManager.
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUISkipTutorial);
			msgBoxGUI = GUIManager.instance.GetWindow(WindowType.MessageBoxGUISkipTutorial) as MessageBoxGUISkipTutorial;
		}

		MessageBoxData data = new MessageBoxData();

		// The battle and UI prompts differ in their strings and in which OK handler they call.
		if (skipInState == SkipStateInWhere.InBattle) {
			data.titleMessage = StringTableManager.GetString(BattleString.TutorialSkipContents);
			data.SetMessageBoxData(StringTableManager.GetString(BattleString.TutorialSkipContents), OnOkSkipInBattle, MessageBoxShowType.OK_CANCEL, null, null);
		} else {
			data.titleMessage = StringTableManager.GetString(MessageBoxType.TutorialSkipContents);
			data.SetMessageBoxData(StringTableManager.GetString(MessageBoxType.TutorialSkipContents), OnOkSkipInUI, MessageBoxShowType.OK_CANCEL, null, null);

		}

		// fade hide
		GameObject fadeHole = GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj;
		if (fadeHole != null)
		{
			IsFadeView = fadeHole.activeSelf;

			TutorialFadeView fadview = fadeHole.GetComponent<TutorialFadeView>();
			// The fade view is hidden by alpha while the prompt is up; both OK handlers pass false
			// to undo this.
			if (fadview != null)
				fadview.SetHideUseAlpha(true);
		}

		msgBoxGUI.Show(ref data);
	}

	void OnOkSkipInBattle( MessageBoxResult result )
	{
		// fade hide
		GameObject fadeHole = GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj;
		if (fadeHole != null)
		{
			IsFadeView = fadeHole.activeSelf;

			TutorialFadeView fadview = fadeHole.GetComponent<TutorialFadeView>();
			if (fadview != null)
				fadview.SetHideUseAlpha(false);
		}
		IsFadeView = false;

		// On Cancel, OnShowMessageBox is pushed back onto the popup stack so the back input
		// reopens the prompt; the click handler was never removed.
		if (result.resultType == MessageBoxResultType.Cancel)
		{
			InputController.instance.PushPopup(OnShowMessageBox, true);
			return;
		}
		

		UIEventListener.Get(uiTutoButton.gameObject).onClick -= OnShowMessageBox;
		InputController.instance.RemoveAtPopupAction(OnShowMessageBox);

		// A coroutine cannot be started on an inactive object, so in this case the battle skip
		// stops here.
		if (!gameObject.activeSelf) // gameobject 가 inactive 상태.
			return;

		StartCoroutine(IESkipBattleActive());
	}

	void OnOkSkipInUI( MessageBoxResult result )
	{
		// fade hide
		GameObject fadeHole = GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj;
		if (fadeHole != null)
		{
			IsFadeView = fadeHole.activeSelf;

			TutorialFadeView fadview = fadeHole.GetComponent<TutorialFadeView>();
			if (fadview != null)
				fadview.SetHideUseAlpha(false);
		}
		IsFadeView = false;

		if (result.resultType == MessageBoxResultType.Cancel)
		{
			InputController.instance.PushPopup(OnShowMessageBox, true);
			return;
		}
		UIEventListener.Get(uiTutoButton.gameObject).onClick -= OnShowMessageBox;
		InputController.instance.RemoveAtPopupAction(OnShowMessageBox);

		// When inactive, the UI skip runs the same steps synchronously, but without the server
		// wait and without resetting the back-button dialog flag.
		if (!gameObject.activeSelf) { // gameobject 가 inactive 상태.
			SkipUIActive();
			return;
		}
		StartCoroutine(IESkipUIActive());
	}

	public void DestroyObjects()
	{
		if (uiTutoButton != null)
		UIEventListener.Get(uiTutoButton.gameObject).onClick -= OnShowMessageBox;
		InputController.instance.RemoveAtPopupAction(OnShowMessageBox);
		// Destroys the button immediately, then asks for the message box to be destroyed through a
		// Destory GUI event.
		DestroyImmediate(this.gameObject);

		if( msgBoxGUI != null )
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.MessageBoxGUISkipTutorial);
            // Checked again because handling the Destory event may already have destroyed the
            // window, which Unity's null comparison then reports as null.
            if(msgBoxGUI != null)
                DestroyImmediate(msgBoxGUI.gameObject);
		}
		
	}

	void RemoveBeforeEvent()
	{
		// Delegate.RemoveAll with the same list as source and value strips every entry, leaving
		// the event null.
		OnSkipEvent = (OnSkipSceneHandler)Delegate.RemoveAll(OnSkipEvent, OnSkipEvent);
		OnAfterSkipResetDataEvent = (OnSkipSceneHandler)Delegate.RemoveAll(OnAfterSkipResetDataEvent, OnAfterSkipResetDataEvent);
	}

	public void InitSkipButton(SkipStateInWhere skipState)
	{
		curSkipState = skipState;
        RemoveBeforeEvent();

		// Removing before adding keeps repeated Init calls from subscribing the handler twice; the
		// popup action is handled the same way below.
		UIEventListener.Get(uiTutoButton.gameObject).onClick -= OnShowMessageBox;
		UIEventListener.Get(uiTutoButton.gameObject).onClick += OnShowMessageBox;

		TweenPosition tweenPosition = gameObject.GetComponent<TweenPosition>();
		tweenPosition.enabled = true;

		InputController.instance.RemoveAtPopupAction(OnShowMessageBox);
		InputController.instance.PushPopup(OnShowMessageBox, true);

		if (skipState == SkipStateInWhere.InBattle)
			InputController.instance.RegisterTutorialOnBattlePauseEvent();
	}
	#endregion
	#region invoked Button Event

	public void OnShowMessageBox(GameObject go)
	{
		// This check blocks both the click and the back input from opening the prompt.
		if (TutorialManager.instance.IsStopTutorialSkip)
			return;

		ShowMessageBox(curSkipState);
	}

	IEnumerator IESkipBattleActive()
	{
		// In a guild raid both wait loops break at once.
		bool IsGuildRaid = (GameStage.instance.stageType == GameStageType.GuildRaidDungeon);

		while (true)
		{
			if( IsGuildRaid )
				break;

			// Waits until the current member is a Player before raising OnSkipEvent; a null member
			// just waits another frame.
			Character tutoplayer = GameStage.instance.currentMember;
			if (tutoplayer == null)
				yield return null;

			Player p = tutoplayer as Player;
			//valid id
			if (p != null)
				break;

			yield return null; ;
		}

		//Before skip event invoke	
		if (OnSkipEvent != null)
			OnSkipEvent();

		// After OnSkipEvent, waits until any current member exists again before raising the
		// after-reset event.
		while (true)
		{
			if( IsGuildRaid )
				break;

			Character creature = GameStage.instance.currentMember;
			if (creature != null)
				break;

			yield return null; ;
		}

		//After skip event invoke
		if (OnAfterSkipResetDataEvent != null)
			OnAfterSkipResetDataEvent();


		CloseUI();
        //destory event
        RemoveBeforeEvent();

		TutorialManager.instance.InitTutorialManager(true);
		GUIManager.instance.tutorialGUIManager.CloseAllGUIWithResetButtonEvent();
		InputController.instance.isDialogIngInBackButton = false;
	}



	IEnumerator IESkipUIActive()
	{
        if (OnSkipEvent != null)
			OnSkipEvent();

        // Waits while a tutorial server request is pending before running the skip directing.
        while (TutorialManager.instance.IsWaitServerRequest)
			yield return null;

		TutorialManager.instance.TutorialSkipDirecting();

		//After skip event invoke
		if (OnAfterSkipResetDataEvent != null)
			OnAfterSkipResetDataEvent();

		OpenLobby();

		//destory event
		RemoveBeforeEvent();
		TutorialManager.instance.InitTutorialManager(true);
		GUIManager.instance.tutorialGUIManager.CloseAllGUIWithResetButtonEvent();
		InputController.instance.isDialogIngInBackButton = false;
	}

	void SkipUIActive()
	{
		if (OnSkipEvent != null)
			OnSkipEvent();

		TutorialManager.instance.TutorialSkipDirecting();

		//After skip event invoke
		if (OnAfterSkipResetDataEvent != null)
			OnAfterSkipResetDataEvent();

		OpenLobby();

		//destory event
		RemoveBeforeEvent();
		TutorialManager.instance.InitTutorialManager(true);
		GUIManager.instance.tutorialGUIManager.CloseAllGUIWithResetButtonEvent();

	}


	/// <summary>
	/// Closes only the character detail popup, if it is open.
	/// </summary>
	void CloseUI()
	{
		GUIManager guiMgr = GUIManager.instance;

		//characterDetailPopupGUI
		CharacterDetailPopupGUI characterDetailPopup = guiMgr.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI;
		if (characterDetailPopup != null && characterDetailPopup.isOpened)
			characterDetailPopup.CloseDetailPopup();
	}

	/// <summary>
	/// Closes whichever of seven menus and popups are open. The small creature inventory has its
	/// tutorial skipped before it is closed.
	/// </summary>
	void OpenLobby()
	{
		GUIManager guiMgr = GUIManager.instance;

		// EquipmentMenuGUI
		EquipmentMenuGUI equipmentMenuGUI = guiMgr.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		if (equipmentMenuGUI != null && equipmentMenuGUI.isOpened)
			equipmentMenuGUI.ClosePopupWindow();

		//InventoryMonsterGUI
		InventoryMonsterGUI inventoryMonsterGUI = guiMgr.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
		if (inventoryMonsterGUI != null && inventoryMonsterGUI.isOpened)
			inventoryMonsterGUI.CloseWindow();

		//ShopEquipPopupJewerly
		ShopEquipPopupJewerly shopEquipPopupJewerlyGUI = guiMgr.GetWindow(WindowType.ShopEquipPopupJewerly) as ShopEquipPopupJewerly;
		if (shopEquipPopupJewerlyGUI != null && shopEquipPopupJewerlyGUI.isOpened)
			shopEquipPopupJewerlyGUI.CloseWindow();

		//MessageBoxGUIIcon
		MessageBoxGUIIcon messageBoxIcon = guiMgr.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
		if (messageBoxIcon != null && messageBoxIcon.isOpened)
			messageBoxIcon.CloseWindow();

		//InventoryCreatureSmallGUI
		InventoryCreatureSmallGUI inventoryCreatureSmall = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;
		if (inventoryCreatureSmall != null && inventoryCreatureSmall.isOpened)
		{
			inventoryCreatureSmall.SkipTutorial();
			inventoryCreatureSmall.CloseWindow();
		}

		//ExpeditionOrganizerGUI
		ExpeditionOrganizerGUI expeditionOrganizerGUI = guiMgr.GetWindow( WindowType.ExpedetionOrganizer ) as ExpeditionOrganizerGUI;
		if( expeditionOrganizerGUI != null && expeditionOrganizerGUI.isOpened )
			expeditionOrganizerGUI.OnClickExit();

		HeroInfoPotentialUPGUI potentialUpGUI = guiMgr.GetWindow(WindowType.HeroInfoPotentailUP) as HeroInfoPotentialUPGUI;
		if (potentialUpGUI != null && potentialUpGUI.isOpened)
			potentialUpGUI.ClosePopupWindow();

	}

	#endregion
}
