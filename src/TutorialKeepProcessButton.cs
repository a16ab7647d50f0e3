/*
 * Drives a tutorial popup with two choices: keep going with the current step, or enter a dungeon.
 * InitButton sets the label texts, the dungeon id and the flags. The keep button and the back
 * input, which is pushed onto InputController's popup stack while the popup is enabled, both call
 * OnKeepEnvet. The enter button hides the popup off screen and runs a radial fade coroutine that
 * closes open menus, returns to the main lobby and then hides the popup.
 */
using UnityEngine;
using System;
using System.Collections;

public class TutorialKeepProcessButton : MonoBehaviour
{
    [SerializeField]
    UILabel keepbuttonLebel;
    [SerializeField]
    UILabel enterDungeonLabel;
    [SerializeField]
    UIButton keepButton;
    [SerializeField]
    UIButton enterDungeonButton;

    /// <summary>
    /// Reset on every enable and set true by either choice, so IsClick reports whether the current
    /// showing has been answered.
    /// </summary>
    bool _IsClick = false;
    public bool IsClick { get { return _IsClick; } }

    bool isCompleteMessage = false;
    bool IsIgonreMove = false;
    int entranceDungeonID = -1;

    void Awake()
    {
        UIEventListener.Get(keepButton.gameObject).onClick += OnKeepEnvet;
        UIEventListener.Get(enterDungeonButton.gameObject).onClick += OnEnterDungeon;
    }

    void OnEnable()
    {
        _IsClick = false;//if ture get clicked Object
        // Lets the device back input act as the keep choice while the popup is enabled; OnDisable
        // removes it again.
        InputController.instance.PushPopup(OnKeepEnvet);
    }

    void OnDisable()
    {
        entranceDungeonID = -1;
        if (InputController.instance != null)
            InputController.instance.RemoveAtPopupAction(OnKeepEnvet);
    }

    void OnDestroy()
    {
        if (keepButton != null)
            UIEventListener.Get(keepButton.gameObject).onClick -= OnKeepEnvet;
        if (enterDungeonButton != null)
            UIEventListener.Get(enterDungeonButton.gameObject).onClick -= OnEnterDungeon;
    }

    //keepButton
    public void InitButton(bool isShowMessage, TutorialStringType tutorialType, int DungeonId, bool IsIgnoreMoveFalg)
    {
        entranceDungeonID = DungeonId;
        //setting text
        if (tutorialType == TutorialStringType.GuildContent)
            keepbuttonLebel.text = StringTableManager.GetGuildText(GuildText.GuildTutorialMessage);
        else
            keepbuttonLebel.text = StringTableManager.GetTutorialString(tutorialType);

        enterDungeonLabel.text = StringTableManager.GetTutorialString(TutorialStringType.IntoDungeon);

        isCompleteMessage = isShowMessage;
        IsIgonreMove = IsIgnoreMoveFalg;
    }

    void OnKeepEnvet(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Before hiding, reopens the guide quest popup only when the potential-up window is open
        // and the current guide quest sub step has clear type 13.
        if(GUIManager.instance.IsOpen(WindowType.HeroInfoPotentailUP)
            && GuideQuestManager.instance.CurruntQuestSub.currentQuestSubTable.clearType == 13)
            GUIManager.instance.OpenWindow(WindowType.GuideQuestPopupGUI);
        
        _IsClick = true;
        gameObject.SetActive(false);

        if (isCompleteMessage)
            GUIManager.instance.tutorialGUIManager.ShowSystemMessage(StringTableManager.GetTutorialString(TutorialStringType.UITutorialCompleted));
    }

    void OnEnterDungeon(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Parks the popup off screen instead of deactivating it, because deactivating the
        // GameObject would stop the coroutine started below.
        transform.localPosition = new Vector3(5000f, 5000f, 5000f);
        // The back input no longer counts as keep once the transition has started.
        if (InputController.instance != null)
            InputController.instance.RemoveAtPopupAction(OnKeepEnvet);
        StartCoroutine(IEEnterDungeon());        
    }

    IEnumerator IEEnterDungeon()
    {
        // The flag is true during the transition unless the ignore-move flag was set, and it is
        // cleared to false once the fade ends.
        TutorialManager.instance.isMoveUIPage = !IsIgonreMove;

        //start effect
        UISprite fadescreen = GUIManager.instance.tutorialGUIManager.fadeScreenSprite;
        Transform fadeScreenTrans = fadescreen.transform;
        fadescreen.gameObject.SetActive(true);
        fadeScreenTrans.localPosition = new Vector3(0, 0, -2000);

        fadescreen.type = UISprite.Type.Filled;
        fadescreen.fillDirection = UISprite.FillDirection.Radial360;
        fadescreen.fillAmount = 0f;
        fadescreen.alpha = 1;
        // Fills by 0.03 per frame, so starting from 0 it takes about 34 frames to pass 0.99. The
        // next step then snaps the fill to exactly 1.
        while (fadescreen.fillAmount <= 0.99f)
        {
            yield return null;
            fadescreen.fillAmount += 0.03f;
        }

        //fill 1 start~
        fadescreen.fillAmount = 1;
        yield return new WaitForSeconds(0.2f);

        // Menus are closed while the screen is fully covered, so the switch to the lobby is
        // hidden.
        EnterDungeonCloseOtherWindow();
        yield return new WaitForSeconds(0.2f);

        // Unfills at the same 0.03 per frame until the fill drops below 0.01.
        while (fadescreen.fillAmount >= 0.01f)
        {
            yield return null;
            fadescreen.fillAmount -= 0.03f;
        }
        //end

        
        TutorialNumbering curTutorialState = TutorialManager.instance.curTutorialState;
        // The hand object is kept for the two party-setup steps and removed in every other state.
        if ( curTutorialState != TutorialNumbering.SetPartyAlfredo
            && curTutorialState != TutorialNumbering.SetPartySraca)
        {
            GUIManager.instance.tutorialGUIManager.RemoveGUIObject(TutorialGUIRes.HandObject);
        }
        
        _IsClick = true;
        gameObject.SetActive(false);

        //if entry dungeon is sraca dungeon, not show message.
        int curDungeonID = DungeonManager.instance.curDungeonId;
        // Recomputes the message flag from DungeonManager's current dungeon, not from
        // entranceDungeonID.
        isCompleteMessage = IsEnableShowMessage(curDungeonID);

        TutorialManager.instance.isMoveUIPage = false;

        if (isCompleteMessage)
            GUIManager.instance.tutorialGUIManager.ShowSystemMessage(StringTableManager.GetTutorialString(TutorialStringType.UITutorialCompleted));
    }

    /// <summary>
    /// Returns false if the message flag is off, if the dungeon is 1052704 and SetPartyAlfredo is
    /// not yet cleared, or if the Sraca tutorial is enabled. Otherwise it returns true.
    /// </summary>
    bool IsEnableShowMessage(int dungeonID)
    {
        if(!isCompleteMessage)
            return false;

        switch(dungeonID)
        {
        case 1052704:
            if(!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.SetPartyAlfredo))
                return false; 
            break;
        }

        if(TutorialManager.instance.IsEnableSracaTutorial())
            return false;

        return true;
    }

    /// <summary>
    /// Closes each of five menus that is currently open, then makes sure the main lobby is open.
    /// </summary>
    void EnterDungeonCloseOtherWindow()
    {
        GUIManager guiMgr = GUIManager.instance;

        HeroInfoMenuGUI heroInfoMenu = guiMgr.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
        if (heroInfoMenu != null && heroInfoMenu.isOpened)
            heroInfoMenu.OnHomeButtonAtMenu();

        ExpeditionGUI expedition = guiMgr.GetWindow(WindowType.Expedetion) as ExpeditionGUI;
        if (expedition != null && expedition.isOpened)
            expedition.OnClickExit(); // close

        LordMenuGUI lordMenuGUI = guiMgr.GetWindow(WindowType.LordMenu) as LordMenuGUI;
        if (lordMenuGUI != null && lordMenuGUI.isOpened)
            lordMenuGUI.OnCloseButtonsPressed();

        LordInfoGUI lordInfoGUI = guiMgr.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        if (lordInfoGUI != null && lordInfoGUI.isOpened)
            lordInfoGUI.OnCloseButtonPressed(lordInfoGUI.gameObject);

        EquipmentMenuGUI equipmentMenu = guiMgr.GetWindow( WindowType.EquipmentMenu ) as EquipmentMenuGUI;
        if( equipmentMenu!=null && equipmentMenu.isOpened ) 
            equipmentMenu.OnHomeButtonPressed();

        if (!GUIManager.instance.IsOpen(WindowType.MainLobby))
            GUIManager.instance.OpenWindow(WindowType.MainLobby);
    }
}
