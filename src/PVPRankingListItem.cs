/*
 * One row of a PVP ranking scroll list, showing a user's portrait, level, nickname, rank, honour
 * points and grade icon, or serving as a read-more row. SetItemData loads the entry at the given
 * index from PVPUserRankManager and hides the row when there is none. SetItemDataAsReadMore
 * switches the row to the read-more look and stores the callback that the read-more button
 * invokes. Button handlers are hooked in OnEnable and unhooked in OnDisable, and the portrait made
 * in Awake is destroyed in OnDestroy.
 */
using UnityEngine;
using System;

public class PVPRankingListItem : cUIScrollListBase
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	// Inspector Fields
	///////////////////////////////////////////////////////////////////////////////////////////////

	[SerializeField]
	protected SpriteOnOff		uiRankingItemStuffItemOnOff;
	[SerializeField]
	protected SpriteOnOff		uiOtherItemMineItemOnOff;
	[SerializeField]
	protected GameObject		portraitParent;
	[SerializeField]
	protected UILabel			uiLevel;
	[SerializeField]
	protected UILabel			uiNickName;
	[SerializeField]
	protected UILabel			uiLevelMine;
	[SerializeField]
	protected UILabel			uiNickNameMine;
	[SerializeField]
	protected UILabel			uiRank;
	[SerializeField]
	protected UILabel			uiHonourPoint;
	[SerializeField]
	protected UIButton			uiVisitButton;
	[SerializeField]
	protected UIButton			uiFriendBattleButton;
	[SerializeField]
	protected UIButton			uiReadMoreButton;
    [SerializeField]
    protected UISprite          uiGradeIcon;

	/// <summary>
	/// Instantiated once per row in Awake and reused by every SetItemData call.
	/// </summary>
	protected PortraitIconAsPlayer	creatureIcon;
	private PVPUserRankInfo			userRankInfo;
	/// <summary>
	/// Set by SetItemDataAsReadMore and invoked by the read-more button.
	/// </summary>
	protected Action                readMoreAction;


	///////////////////////////////////////////////////////////////////////////////////////////////
	// Mono Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

	private void Awake()
	{
		LocalizeDisplayText();

		WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		creatureIcon = Instantiate(widgetPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
		UtilFunc.SetTransform(creatureIcon.gameObject, portraitParent.transform, widgetPrefabs.playerIconPrefab.transform);
		creatureIcon.transform.localPosition = Vector3.zero;

		if (creatureIcon.collider != null)
		{
			// With its collider off, the portrait itself no longer catches touches.
			creatureIcon.collider.enabled = false;
		}
	}

	private void OnEnable()
	{
		// Subscribed on each enable and removed on each disable, so a row re-enabled by the list
		// does not hold duplicate handlers.
		UIEventListener.Get(uiVisitButton.gameObject).onClick += OnVisitButtonPressed;
		UIEventListener.Get(uiFriendBattleButton.gameObject).onClick += OnFriendlyMatchButtonPressed;
		UIEventListener.Get(uiReadMoreButton.gameObject).onClick += OnReadMoreButtonPressed;
	}

	private void OnDisable()
	{
		if (uiVisitButton != null)			UIEventListener.Get(uiVisitButton.gameObject).onClick -= OnVisitButtonPressed;
		if (uiFriendBattleButton != null)	UIEventListener.Get(uiFriendBattleButton.gameObject).onClick -= OnFriendlyMatchButtonPressed;
		if (uiReadMoreButton != null)		UIEventListener.Get(uiReadMoreButton.gameObject).onClick -= OnReadMoreButtonPressed;
	}

	protected void OnDestroy()
	{
		if (creatureIcon != null)
		{
			UtilFunc.Destroy(creatureIcon.gameObject);
		}
	}


	///////////////////////////////////////////////////////////////////////////////////////////////
	// Private Methods
	///////////////////////////////////////////////////////////////////////////////////////////////
	
	private void LocalizeDisplayText()
	{
		uiVisitButton.titleText			= StringTableManager.GetString(UIText.FriendVisitButton);
		uiFriendBattleButton.titleText	= StringTableManager.GetString(UIText.FriendlyMatchButton);
		uiReadMoreButton.titleText		= StringTableManager.GetString(UIText.PVPMoreRanking);
	}


	///////////////////////////////////////////////////////////////////////////////////////////////
	// Public Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

	public void SetItemData(PVPRankType type, int index)
	{
		userRankInfo	= PVPUserRankManager.instance.GetUserRankInfoAt(type, index);

		if (userRankInfo == null)
		{
			// A missing entry hides the whole row, and nothing in this method makes it active
			// again.
			gameObject.SetActive(false);
			return;
		}

		uiRankingItemStuffItemOnOff.state	= ButtonState.On;
		// On when the row belongs to another user and Off for the logged-in lord. Both label pairs
		// below get the same text, so either look shows correct values.
		uiOtherItemMineItemOnOff.state		= (userRankInfo.userId != LordUserManager.instance.lordData.lordID) ? ButtonState.On : ButtonState.Off;
		
		creatureIcon.UpdateDisplay(userRankInfo);

		string level = string.Format(StringTableManager.GetString(UIText.LvPlusValue), userRankInfo.lordLevel);
		uiLevel.text		= level;
		uiLevelMine.text	= level;

		string nickName = userRankInfo.nickName;
		uiNickName.text		= nickName;
		uiNickNameMine.text	= nickName;

		// A rank of 0 gets a "-" prefix in front of whatever GetRankingString returns for 0.
		uiRank.text			= string.Format("{0}{1}", (userRankInfo.rank == 0) ? "-" : string.Empty, GameRule.instance.GetRankingString(userRankInfo.rank));
		uiHonourPoint.text	= string.Format(StringTableManager.GetString(UIText.ScoreInteger), userRankInfo.honourPoint);

        // PVP등급 Icon
        PvPGradeGuide pvpGradeGuide = PvPGradeGuideManager.GetData(userRankInfo.grade);
        if (pvpGradeGuide != null)
        {
            uiGradeIcon.gameObject.SetActive(true);
            uiGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(pvpGradeGuide.gradeIcon);
            uiGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(pvpGradeGuide.gradeIcon);
        }
        else
        {
            uiGradeIcon.gameObject.SetActive(false);
        }
	}

	public virtual void SetItemDataAsReadMore(Action readMoreMethod)
	{
		// Clears the user entry and turns the main state Off for the read-more look.
		userRankInfo					= null;
		uiRankingItemStuffItemOnOff.state	= ButtonState.Off;
		readMoreAction					= readMoreMethod;
	}

	public virtual void UnsetItemData()
	{
		// The illustration is cleared only when GUIManager is not in its direct-off mode. The user
		// entry is cleared either way.
		if (GUIManager.instance.isActiveOffDirect == false)
		{
			creatureIcon.ClearIllust();
		}

		userRankInfo = null;
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
	// Event Methods
	///////////////////////////////////////////////////////////////////////////////////////////////

	private void OnFriendlyMatchButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Uses the entry the row last loaded, with its userId converted to a long.
		PVPManager.instance.StartFriendlyGame(Convert.ToInt64(userRankInfo.userId));
    }

    private void OnVisitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Opens the visit in PVP mode, with PVPLobby given as the window type.
		VisitManager.instance.VisitUnknownUser(WindowType.PVPLobby, VisitMode.PVP, userRankInfo.userId);
    }

    private void OnReadMoreButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        readMoreAction.Invoke();
    }
}
