/*
 * Displays a MessageAlramBoxData as an alert popup. Show fills the title, description and move
 * text from popupData, and chooses the tutorial icon, shop icon or neither from popupTag and
 * shopData. It then applies button text overrides and the button layout before opening. OK invokes
 * the data's result handlers, which perform the navigation, and then clears them; Cancel clears
 * them without invoking. A coroutine running while enabled refreshes a left-time label every 0.1
 * s, which only has effect after OpenLostisland sets a region.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class MessageBoxGUIResultAlram : MessageBoxGUI
{
	[SerializeField]
	UISprite spriteTutorial;

	[SerializeField]
	UISprite spriteShopRecommend;

	[SerializeField]
	UILabel contentMoveLabel;

    [SerializeField]
    SpriteOnOff uiShowLeftTime;

    [SerializeField]
    UILabel uiLeftTimeTitle;

    [SerializeField]
    UILabel uiLeftTime;

    [SerializeField]
    GameObject uiSpriteDeco;

    /// <summary>
    /// Copied from the data at each Show; read when OK is pressed.
    /// </summary>
    bool isLockButton = false;

    /// <summary>
    /// Set only by OpenLostisland; UpdateTime does nothing while it is null.
    /// </summary>
    RegionData currentRegionData = null;

    protected override void Awake()
    {
        base.Awake();

    }

	protected override void Start()
	{
		// Default titles set before base.Start; Show replaces them with custom or define-table
		// text every time.
		uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
		uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
		base.Start();
	}
	protected override void OnEnable()
	{
        // Restarted on every enable and stopped by StopAllCoroutines in OnDisable, so only one
        // refresh loop runs at a time.
        StartCoroutine(OnUpdate());
		InitPosition();
		if (uiCancelButton != null)
		{
			// Listeners added here are removed in OnDisable, so repeated enable/disable cycles do
			// not stack duplicate click handlers.
			UIEventListener.Get(uiCancelButton.gameObject).onClick += this.OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get (uiOKButton.gameObject).onClick += this.OnOKButtonPressed;
		}

        TutorialManager.instance.UnLockInstantLockButton();
	}

	protected override void OnDisable()
	{
        StopAllCoroutines();

		if (uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= this.OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get (uiOKButton.gameObject).onClick -= this.OnOKButtonPressed;
		}

        // TutorialManager is null-checked here but not in OnEnable, since disabling can happen
        // during teardown.
        if (TutorialManager.instance != null)
        {
            TutorialManager.instance.InitializeInstantLockButton();
        }
	}

	protected override void OnDestroy()
	{
		spriteTutorial.Clear ();
		spriteShopRecommend.Clear ();
        
        
        base.OnDestroy();

    }

    public void Show(MessageBoxData data)
    {
		messageBoxData = data;
		// The result object passed to handlers carries the same expand params as the data.
		reusltData.expandParams = data.expandParams;

        //해금형식에 따른 아이콘 변화
		MessageAlramBoxData target = data as MessageAlramBoxData;
		// Any other MessageBoxData type is stored but nothing is shown or opened.
		if (target == null)
			return;
		
		// A recommendation popup (tag 1) hides the decoration; any other tag or a missing record
		// shows it.
		if (target.popupData != null && target.popupData.popupTag == 1) {//구매추천
            uiSpriteDeco.gameObject.SetActive(false);
        } 
        else 
		{
            uiSpriteDeco.gameObject.SetActive(true);
        }
		
        isLockButton = target.isLockButton;
        // The left-time block starts off; only OpenLostisland turns it on after Show.
        uiShowLeftTime.state = ButtonState.Off;

        //커스텀 텍스트 사용시 우선으로 변경
        if (string.IsNullOrEmpty(data.OKButtonText) == true)
        {
            uiOKButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Ok);
        }
        else
        {
            uiOKButton.titleText = data.OKButtonText;
        }

        if (string.IsNullOrEmpty(data.cancelButtonText) == true)
        {
            uiCancelButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Cancel);
        }
        else
        {
            uiCancelButton.titleText = data.cancelButtonText;
        }
        
		OpenPopup popupdata = (target != null)?target.popupData:null;
		if (popupdata!= null)
		{
			// Each text field of the record goes through DataFunc.ConverHexToDec and the result is
			// looked up in the string table.
			uiMessageBoxTitle.text = StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(popupdata.popupTitle));
			uiDesc.text			   = StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(popupdata.popupDisc));
            
            //직접 보낼 스트링 적용
			if(string.IsNullOrEmpty(target.openMoveString) == false)
			{
				// Set by the data in shop mode when the expedition is still locked; otherwise the
				// record's move string is used.
				contentMoveLabel.text = target.openMoveString;
			}
			else
			{
				contentMoveLabel.text = StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(popupdata.popupMove));
			}
			
            
			//튜토리얼 형식
			if (popupdata.popupTag == 0)
			{
				// Tutorial popups take their icon by name from the OpenAlarmIcon atlas and hide
				// the shop icon.
				spriteTutorial.atlas 		= AtlasManager.GetAtlasSelf(AtlasType.OpenAlarmIcon);
				spriteTutorial.spriteName 	= popupdata.popupIcon;

				spriteShopRecommend.gameObject.SetActive(false);
				spriteTutorial.gameObject.SetActive(true);
			}

			//구매추천
			else if(target.shopData != null)//구매 추천 이미지 relaoad
			{
				// Recommendation popups with a shop entry resolve the atlas and sprite from that
				// entry.
				spriteShopRecommend.atlas 		= AtlasManager.GetAtlasAsShopData(target.shopData);
				spriteShopRecommend.spriteName 	= SpriteManager.GetSpriteAsShopData(target.shopData);

				spriteShopRecommend.gameObject.SetActive(true);
				spriteTutorial.gameObject.SetActive(false);
			}
            //사용하지않음
            else
            {
                // A recommendation without shopData shows neither icon.
                spriteShopRecommend.gameObject.SetActive(false);
                spriteTutorial.gameObject.SetActive(false);
            }
		}
		else
		{
			// Fallback when SetupPopupInfo found no record.
			uiMessageBoxTitle.text 	= "No Data";
			uiDesc.text 			= "No Data";
			contentMoveLabel.text 	= "No Data";
        }

		// The override records the type in currentShoType before the base layout change.
		ChangeButtonState(data.messageBoxButtonType);
			
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		SwitchParent();
		OpenWindow();
    }

	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		currentShoType = type;
		base.ChangeButtonState(type);
	}

	protected override void SetButtonEvent()
	{
		// Registers Cancel as the popup action with InputController; both button handlers remove
		// it again.
		InputController.instance.PushPopup(OnCancelButtonPressed, false);
	}

    /// <summary>
    /// 로스트 아일랜드에 대한 강제 연동
    /// </summary>
    public void OpenLostisland()
    {
        // Uses the first region of the LostIsland group and does nothing if there are none. It
        // shows the same ID that SetEventInTutorial maps to OpenLostIslandMenu, turns the timer
        // on, and puts the record's description on the timer label.
        List<RegionData> regions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland, true);
        if (regions.Count <= 0)
            return;

        currentRegionData = regions[0];


        MessageAlramBoxData data = new MessageAlramBoxData();
        data.SetMessageBoxData(1048577, false);
        Show(data);

        uiShowLeftTime.state = ButtonState.On;
        uiLeftTimeTitle.text = StringTableManager.GetString(UIText.CommonLeftTime);

        OpenPopup popupdata = (data != null) ? data.popupData : null; ;
        if (popupdata != null)
            uiShowLeftTime.SetOnLabel(StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(popupdata.popupDisc)));
      
        //즉시 1회 갱신
        UpdateTime();
    }
    
    void UpdateTime()
    {
        if (currentRegionData == null)
            return;

        // Only regions whose type is 4 get a time; for others the label keeps its previous text.
        if (currentRegionData.regionType != 4)
            return;

        bool isFiveDays = false;
        string displayTimeString;

        EventTimeLineType type;
        GameEventInfo gameEvent = EventManager.instance.GetNearEvent(currentRegionData.regionId, out type);
        // Uses the nearest event's display end term when that event is valid for this region;
        // otherwise a fixed past DateTime is formatted instead.
        if (gameEvent != null && gameEvent.IsValidEventRegion(currentRegionData.regionId))
        {
            displayTimeString = GameRule.instance.GetDestTimeString(gameEvent.displayEndEventTerm, out isFiveDays);
        }
        else
        {
            DateTime endTime = new DateTime(1900, 1, 1); ;

            displayTimeString = GameRule.instance.GetDestTimeString(endTime, out isFiveDays);
        }

        uiLeftTime.text = displayTimeString;    
    }

	protected override void OnCancelButtonPressed (GameObject go)
	{
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		// Cancel removes the back-input action, closes, and clears the handlers without calling
		// them, so cancelling never navigates.
		InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		CloseWindow();

		reusltData.resultType = MessageBoxResultType.Cancel;
		messageBoxData.RemoveResultHander();
    }



    protected override void OnOKButtonPressed (GameObject go)
	{
        // For locked tutorial targets, TutorialManager is told to stop button pushes before the
        // handlers run.
        if (isLockButton)
            TutorialManager.instance.SetStopPushButton(true);

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		CloseWindow();

		reusltData.resultType = MessageBoxResultType.OK;
		// Handlers are invoked and then removed, so one Show triggers navigation at most once.
		messageBoxData.CallEventResultHandler(reusltData);
		messageBoxData.RemoveResultHander();
    }

    IEnumerator OnUpdate()
    {
        // Loops until OnDisable stops all coroutines.
        while (true)
        {
            UpdateTime();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
