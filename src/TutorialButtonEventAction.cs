/*
 * Tutorial step that blocks ordinary action buttons and waits for the player to press one
 * highlighted button chosen by buttonActType. Each frame, UpdateAction runs InitOnStateSetObject
 * until the circle button and its TutorialEventButton are ready, then InitButtonParent until that
 * button reports a selected target. IsCompletable waits a short grace period, then completes on a
 * click and hides the circle button. The two AllActionUIButtons phases only switch button blocking
 * on or off and complete at once.
 */
using UnityEngine;

public class TutorialButtonEventAction : EventAction
{
	[SerializeField]
	private TutorialActionBtnPhase buttonActType = TutorialActionBtnPhase.None;

	private bool IsTouchActivation = false;

	private bool IsCompleteButtonSetup = false;

	private bool IsInstantlyCompleteAction = false;

	private Transform pushButtonTrans;

	private TutorialEventButton pushTutorialButtonEvent;

	private bool IsSettingObject = false;

	/// <summary>
	/// Counted inside IsCompletable after setup; clicks are ignored until it reaches 0.1 s.
	/// </summary>
	private float pushActiveTime = 0.0f;
	
	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;
	}

	protected override void UpdateAction()
	{
		InitOnStateSetObject();

		// Instant phases never set up a button, so the rest is skipped.
		if(IsInstantlyCompleteAction) return;

		if(IsCompleteButtonSetup) return;

		InitButtonParent();
	}

	protected override bool IsCompletable()
	{
		if(IsInstantlyCompleteAction) return true;

		if(!IsCompleteButtonSetup) return false;

		// Example: at 60 fps, frames of about 0.0167 s reach 0.1 s on the sixth call, and the
		// click is first checked on the seventh.
		if(!IsTouchActivation)
		{
			pushActiveTime += Time.deltaTime;

			if(pushActiveTime >= 0.1f)
			{
				IsTouchActivation = true;
			}
			
			return false;
		}

		if(pushTutorialButtonEvent.IsClicked)
		{
			ExecuteActionButton();
			return true;
		}

		return false;
	}

	protected override void DoComplete()
	{
		// The InActive phase leaves buttons blocked after it ends; every other phase unblocks them
		// here.
		if(buttonActType != TutorialActionBtnPhase.AllActionUIButtonsInActive)
		{
			TutorialManager.instance.SetStopPushButton(false);
		}
	}

	public override void OnSkipEventScript()
	{
		ExecuteActionButton();
		this.excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void InitOnStateSetObject()
	{
		if(IsSettingObject) return;

		// Button phases block pushes and use the tutorial circle button; the two
		// AllActionUIButtons phases set blocking off or on and complete at once.
		switch(buttonActType)
		{
			case TutorialActionBtnPhase.None:
			case TutorialActionBtnPhase.Move:
			case TutorialActionBtnPhase.SkillFirst:
			case TutorialActionBtnPhase.SkillSec:
			case TutorialActionBtnPhase.SkillThird:
			case TutorialActionBtnPhase.End:
			case TutorialActionBtnPhase.NormalCenter:
			case TutorialActionBtnPhase.CloseDetailCreatureInfo:
			case TutorialActionBtnPhase.UseLordSkillButton:
			case TutorialActionBtnPhase.MercenaryButton:
			case TutorialActionBtnPhase.FullScreen:
				TutorialManager.instance.SetStopPushButton(true);
				pushButtonTrans = GUIManager.instance.tutorialGUIManager.circleButtonTrans;
				break;
			case TutorialActionBtnPhase.AllActionUIButtonsActive:
				IsInstantlyCompleteAction = true;
				TutorialManager.instance.SetStopPushButton(false);
				break;
			case TutorialActionBtnPhase.AllActionUIButtonsInActive:
				IsInstantlyCompleteAction = true;
				TutorialManager.instance.SetStopPushButton(true);
				
				break;
		}

		// Reuses a TutorialEventButton already on the circle button and adds one only if none is
		// present.
		if(pushButtonTrans != null)
		{
			pushTutorialButtonEvent = pushButtonTrans.GetComponent<TutorialEventButton>();
			if(pushTutorialButtonEvent == null)
			{
				pushTutorialButtonEvent = pushButtonTrans.gameObject.AddComponent<TutorialEventButton>();
			}

			IsSettingObject = true;
		}

		// Instant phases need no button, so setup is marked done without one.
		if(IsInstantlyCompleteAction)
		{
			IsSettingObject = true;
		}
	}


	private void InitButtonParent()
	{
		// Once the button has a selected target, its action is filled in and it is shown. Until
		// then, the matching GUI window is asked each frame to register it.
		if(pushTutorialButtonEvent.HasSelctedButton)
		{
			IsCompleteButtonSetup = true;
			pushTutorialButtonEvent.ButtonFillAction(buttonActType);
			
			pushTutorialButtonEvent.gameObject.SetActive(true);
			return;
		}

		switch(buttonActType)
		{
			case TutorialActionBtnPhase.None:
			case TutorialActionBtnPhase.Move:
			case TutorialActionBtnPhase.SkillFirst:
			case TutorialActionBtnPhase.SkillSec:
			case TutorialActionBtnPhase.SkillThird:
			case TutorialActionBtnPhase.End:
				ActionButtonGUI actionGUi = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
				if( actionGUi != null) actionGUi.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
				break;
			case TutorialActionBtnPhase.NormalCenter:
			case TutorialActionBtnPhase.FullScreen:
				pushTutorialButtonEvent.SetEventGameObject(pushButtonTrans, null, -1);
				if(buttonActType == TutorialActionBtnPhase.FullScreen) 
				{
					// FullScreen enlarges the circle button a thousandfold; ExecuteActionButton
					// later restores scale one.
					pushButtonTrans.localScale = new Vector3(1000f, 1000f, 1000f);
				}
				
				break;
			case TutorialActionBtnPhase.CloseDetailCreatureInfo:
				CharacterDetailPopupGUI detailGui = GUIManager.instance.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI;
				if(detailGui != null) 
				{
					detailGui.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
					// The larger scale is applied only when the detail popup window exists.
					pushButtonTrans.localScale = new Vector3(1.3f, 1.3f, 1f);
				}
				break;
			case TutorialActionBtnPhase.UseLordSkillButton:
				LordSkillGUI lordSkillGui = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
				if(lordSkillGui != null) lordSkillGui.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
				break;
			case TutorialActionBtnPhase.MercenaryButton:
				FriendChangeGUI mercenaryGui = GUIManager.instance.GetWindow(WindowType.FriendChangeGUI) as FriendChangeGUI;
				if(mercenaryGui != null) mercenaryGui.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
				break;
		}
	}

	private void ExecuteActionButton()
	{
		// Resets the circle button's position and scale and hides it, undoing the FullScreen or
		// detail-popup enlargement; this also runs on skip.
		if(pushButtonTrans != null) 
		{
			pushButtonTrans.localPosition = Vector3.zero;
			pushButtonTrans.localScale = Vector3.one;
			pushButtonTrans.gameObject.SetActive(false);
		}
	}
	
//////////////////////////////////	< Data Setting >	//////////////////////////////////

	public override string ExtractionSetupDataToStr() 
	{
		string resultData = base.ExtractionSetupDataToStr();
		
		// The phase is stored as its byte value and cast back in SelfSetupData.
		resultData += GameEventParser.StrdataSpliter (((byte)buttonActType).ToString());
		
		return resultData;
	}
	
	public override int SelfSetupData(params string[] datas)
	{
		
		int dataIndex = base.SelfSetupData (datas);
		
		buttonActType 	= (TutorialActionBtnPhase)GameEventParser.GetStrTypeByte	(datas, dataIndex++);
		
		return 0;
	}

}
