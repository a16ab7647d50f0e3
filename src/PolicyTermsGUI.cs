/*
 * Shows the policy-terms agreement window. Awake fills in the labels. OnEnable hooks the buttons
 * and the back-input action, and OnDisable unhooks them. OK stores the agreement and sends it to
 * the server. Cancel closes the window and shows a message whose answer opens it again, so the
 * flow only moves on through OK.
 */
using UnityEngine;
using System.Text;

public class PolicyTermsGUI : WindowGUI
{
	[SerializeField] 
	private UILabel titleLabel;

	[SerializeField] 
	private UILabel policyTermsGuide;

	[SerializeField] 
	private SpriteOnOff policyTermsButton;
	
	[SerializeField] 
	private UIButton cancelButton;
	
	[SerializeField] 
	private UIButton OKButton;

	protected override void Awake ()
	{
		base.Awake();

		titleLabel.text = StringTableManager.GetString(UIText.PolicyTerms);

		policyTermsGuide.text = StringTableManager.GetString(UIText.PolicyTermsGuide);
		// The link button reuses the title text as its label.
		policyTermsButton.SetLabel(titleLabel.text);

		cancelButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Cancel);
		OKButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Ok);
	}

	protected override void OnEnable ()
	{
		// Back input runs the same path as Cancel. OnDisable removes this same method, so the
		// action is not registered twice across enable cycles.
		InputController.instance.PushPopup(OnClickCancelButton);

		UIEventListener.Get(policyTermsButton.gameObject).onClick += OnClickPolicyTermsLinkButton;
		UIEventListener.Get(cancelButton.gameObject).onClick += OnClickCancelButton;
		UIEventListener.Get(OKButton.gameObject).onClick += OnClickOKButton;
	}

	protected override void OnDisable ()
	{
		InputController.instance.RemoveAtPopupAction(OnClickCancelButton);
		
		// Unity's null check is also true for destroyed objects, which can happen during teardown.
		if (policyTermsButton != null)
		{
			UIEventListener.Get(policyTermsButton.gameObject).onClick -= OnClickPolicyTermsLinkButton;
		}
		
		if (cancelButton != null)
		{
			UIEventListener.Get(cancelButton.gameObject).onClick -= OnClickCancelButton;
		}
		
		if (OKButton != null)
		{
			UIEventListener.Get(OKButton.gameObject).onClick -= OnClickOKButton;
		}
	}

	public void OnClickPolicyTermsLinkButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NPA.NPAccount.Instance.ShowWeb(policyTermsButton.GetOnLabel(), "http://terms-page.example/terms/12");
	}
	
	public void OnClickCancelButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		// The window closes before the reminder is shown, and OnResultConfigCancel reopens it
		// after any answer.
		GUIManager.instance.CloseWindow(WindowType.PolicyTerms);

		AlarmManager.instance.AlarmClientMessage(ClientMessage.YouHaveToAgreePolicyTerms, OnResultConfigCancel);
	}

	private void OnResultConfigCancel(MessageBoxResult result)
	{
		GUIManager.instance.OpenWindow(WindowType.PolicyTerms);
	}

	public void OnClickOKButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// A value of 1 marks the terms as agreed.
		GameConfig.instance.policyTermsAgreement = 1;

		GUIManager.instance.CloseWindow(WindowType.PolicyTerms);
		NetworkManager.instance.SendTermsConditions();
	}
}
