/*
 * Asks the player to rate the app, offering remind-later, accept and decline. OpenWindow fills the
 * texts from the string table and registers decline as the popup action. Each button plays a
 * sound, closes the window and stores a choice code with the current time. Accepting also opens
 * the app rating page.
 */
using UnityEngine;

public class UserReviewPopupGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiPopupTitle;
	[SerializeField]
	private UILabel uiDesc;
	[SerializeField]
	private UIButton uiRemindButton;
	[SerializeField]
	private UILabel uiRemind;
	[SerializeField]
	private UIButton uiReviewButton;
	[SerializeField]
	private UILabel uiReview;
	[SerializeField]
	private UIButton uiCancelButton;
	[SerializeField]
	private UILabel uiCancel;

	protected override void Awake()
	{
	}
	
	protected override void OnEnable()
	{
		UIEventListener.Get(uiRemindButton.gameObject).onClick += OnRemindButtonPressed;

		UIEventListener.Get(uiReviewButton.gameObject).onClick += OnReviewButtonPressed;

		UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
	}

	protected override void OnDisable()
	{
		if(uiRemindButton != null)
		{
			UIEventListener.Get(uiRemindButton.gameObject).onClick -= OnRemindButtonPressed;
		}

		if(uiReviewButton != null)
		{
			UIEventListener.Get(uiReviewButton.gameObject).onClick -= OnReviewButtonPressed;
		}

		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}
	}

	public override bool OpenWindow()
	{
        // The popup action runs the decline handler, so leaving through it records 4.
        InputController.instance.PushPopup(OnCancelButtonPressed);

        uiPopupTitle.text = StringTableManager.GetString(UIText.RatePopupTitle);
		uiDesc.text = StringTableManager.GetString(UIText.RatePopupDescription);
		uiRemind.text = StringTableManager.GetString(UIText.RatePopupRemind);
		uiReview.text = StringTableManager.GetString(UIText.RatePopupAccept);
		uiCancel.text = StringTableManager.GetString(UIText.RatePopupDecline);

		return base.OpenWindow();
	}
	
	protected override void OnDestroy()	{}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	private void SaveUserReviewChoice(int result)
	{
		// The choice and its time go under two separate keys of the option data type.
		string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "reviewResult");
		string filePathTime = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "reviewDate");
		// Local time in ticks, in 100-nanosecond units.
		long nowTime = System.DateTime.Now.Ticks;

		ES2.Save<int>(result, filePath);
		ES2.Save<long>(nowTime, filePathTime);
	}

	/// <summary>
	/// Remind later stores 3.
	/// </summary>
	private void OnRemindButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		SaveUserReviewChoice(3);
	}

	/// <summary>
	/// Decline stores 4.
	/// </summary>
	private void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		SaveUserReviewChoice(4);
	}

	/// <summary>
	/// Accept stores 2 and then opens the rating page.
	/// </summary>
	private void OnReviewButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		SaveUserReviewChoice(2);

		AndroidNativeUtility.OpenAppRatingPage(GameDefs.GooglePlayUrl);
	}
}
