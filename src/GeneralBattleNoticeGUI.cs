/*
 * Shows a general notice with a title, a subtitle, a message and a warning or normal state. It
 * opens the window and plays the Instant01-group tween; when that tween completes, the window
 * closes and OnCompleteNoticeEvent is raised. If there is no direct object or no such tween, the
 * notice completes at once, so listeners are always notified.
 */
using UnityEngine;

public class GeneralBattleNoticeGUI : WindowGUI 
{
	[SerializeField] private UILabel uiTitle;
	[SerializeField] private UILabel uiSubtitle;
	[SerializeField] private UILabel uiDesc;
	[SerializeField] UITweener uiDirectGO;
	[SerializeField] SpriteOnOff uiNoticeTypeOnOff;

	//EventListener
	public delegate void OnCompleteNoticeHandler();
	public event OnCompleteNoticeHandler OnCompleteNoticeEvent;

	#region Unity Function
	protected override void Awake()
	{
	}
	protected override void OnEnable()
	{
	}
	protected override void OnDisable()
	{
	}
	protected override void Start ()
	{	
	}
	protected override void OnDestroy()
	{
	}
	#endregion
	
	#region ShowNotice
	public void ShowNotice(string title, string subtitle, string message, bool isWarning)
	{
		uiTitle.text = title;
		uiSubtitle.text = subtitle;
		uiDesc.text = message;
		// A warning sets the toggle to Off; a normal notice sets it to On.
		if (isWarning == true)
		{
			uiNoticeTypeOnOff.state = ButtonState.Off;
		}
		else
		{
			uiNoticeTypeOnOff.state = ButtonState.On;
		}
		OpenWindow();
		
		if(uiDirectGO != null && uiDirectGO.gameObject != null)
		{
			UITweener tween = AnimationUtil.GetTweenAtGroupIDInThisObject(uiDirectGO.gameObject, (int)UIPanelTableID.Instant01);
			if(tween != null)
			{
				tween.OnCompleteEvent += OnShowNoticeCompleted;
				AnimationUtil.PlayTween(uiDirectGO.gameObject);
			}
			else
			{
				OnShowNoticeCompleted();
			}
		}
		else
		{
			OnShowNoticeCompleted();
		}
	}

	private void OnShowNoticeCompleted()
	{
		// The tween is looked up again to unsubscribe, because no reference to it is kept between
		// the two calls.
		if(null != uiDirectGO && null != uiDirectGO.gameObject)
		{
			UITweener tween = AnimationUtil.GetTweenAtGroupIDInThisObject(uiDirectGO.gameObject, (int)UIPanelTableID.Instant01);
			if(tween != null)
			{
				tween.OnCompleteEvent -= OnShowNoticeCompleted;
			}
		}

		CloseWindow();
		
		if (OnCompleteNoticeEvent != null)
		{
			OnCompleteNoticeEvent();
		}
	}
	#endregion
}
