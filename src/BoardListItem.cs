/*
 * Awake wires each button once. SetItemData then binds the row to a post and its tab page, and it
 * must run before any button is pressed, because every handler reads _tabPage and _content. The
 * three report buttons share one handler and are told apart by the BoardLike stored as their
 * listener parameter.
 */
using UnityEngine;

/// <summary>
/// One post of the board list (widget prefab): the writer, the text (hidden when the post is
/// blinded) and its likes, with the like and report buttons, and a delete button on the player's
/// own posts. The buttons ask the board window of the row's tab page.
/// </summary>
public class BoardListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel			uiNickName = null;
	[SerializeField]
	private UILabel			uiContent = null;
	[SerializeField]
	private UILabel			uiLikeCount = null;
	[SerializeField]
	private GameObject		uiBestMark = null;
	[SerializeField]
	private UIButton		uiLikeButton = null;
	[SerializeField]
	private UILabel			uiReportTitle = null;
	[SerializeField]
	private UIButton		uiReportWrongButton = null;
	[SerializeField]
	private UIButton		uiReportAdsButton = null;
	[SerializeField]
	private UIButton		uiReportSlangButton = null;
	[SerializeField]
	private UIButton		uiDeleteButton = null;

	private BoardTabPage		_tabPage;
	private BoardBaseContent	_content;

	void Awake()
	{
		if (uiReportTitle != null)
			uiReportTitle.text = StringTableManager.GetString(UIText.BoardReportTitle);

		SetButton(uiLikeButton, OnLikeButtonPressed, null);
		SetButton(uiReportWrongButton, OnReportButtonPressed, BoardLike.Wrong);
		SetButton(uiReportAdsButton, OnReportButtonPressed, BoardLike.Ads);
		SetButton(uiReportSlangButton, OnReportButtonPressed, BoardLike.Slang);
		SetButton(uiDeleteButton, OnDeleteButtonPressed, null);
	}

	/// <summary>
	/// For a report button, reportType picks its title from texts by its offset from
	/// BoardLike.Wrong, so Wrong, Ads and Slang must be consecutive in BoardLike in that order. For
	/// example, Ads is one past Wrong and gets BoardReportAdsContent.
	/// </summary>
	void SetButton(UIButton button, UIEventListener.VoidDelegate onClick, object reportType)
	{
		if (button == null)
			return;

		if (reportType != null)
		{
			UIText[] texts = { UIText.BoardReportWrongContent, UIText.BoardReportAdsContent, UIText.BoardReportSlangContent };
			button.titleText = StringTableManager.GetString(texts[(int)(BoardLike)reportType - (int)BoardLike.Wrong]);
		}

		UIEventListener listener = UIEventListener.Get(button.gameObject);
		// The like and delete buttons store null here; only the report buttons store a BoardLike,
		// which OnReportButtonPressed unboxes.
		listener.parameter = reportType;
		listener.onClick += onClick;
	}

	public void SetItemData(BoardTabPage tabPage, BoardBaseContent content)
	{
		_tabPage = tabPage;
		_content = content;

		// Either blind state replaces the post text with the blind notice, while the writer, the
		// likes and the buttons still show.
		bool isBlind = (content.state == BoardState.BlindAdmin || content.state == BoardState.BlindAuto);

		if (uiNickName != null)
			uiNickName.text = content.nickName;
		if (uiContent != null)
			uiContent.text = isBlind ? StringTableManager.GetString(UIText.BoardBlindContent) : content.content;
		if (uiLikeCount != null)
			uiLikeCount.text = content.like.ToString();
		if (uiBestMark != null)
			uiBestMark.SetActive(content.isBestContent);
		// The delete button shows only on posts whose lordIdx equals the player's lordID.
		if (uiDeleteButton != null)
			uiDeleteButton.gameObject.SetActive(content.lordIdx == LordUserManager.instance.lordData.lordID);
	}

	void OnLikeButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		_tabPage.owner.SendLikeBoardContent(_tabPage.boardCode, _content.idx);
	}

	void OnReportButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The report kind is read back from the pressed button's listener parameter, which
		// SetButton set.
		_tabPage.owner.SendReportBoardContent(_tabPage.boardCode, _content.idx, (BoardLike)go.GetComponent<UIEventListener>().parameter);
	}

	void OnDeleteButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		_tabPage.owner.SendDeleteBoardContent(_tabPage.boardCode, _content.idx);
	}
}
