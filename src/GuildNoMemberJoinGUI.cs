/*
 * Shows the list of guilds that a player without a guild can browse and ask to join, with a name
 * search, a refresh button and a sort popup. When the window is enabled it asks the server for the
 * list, unless GuildSystemManager has set its lock flag. When the OnJoinMenuRecommendGuild event
 * fires, the shared guildrecommnedlist is sorted in place and handed to the scroll view, which
 * calls back once per row to fill a GuildNoMemberListItem. IsCanJoin is shared by every row, and a
 * guild-time error turns it off for all rows until the window is enabled again. The tutorial
 * region exposes the search button and the first row's join button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildNoMemberJoinGUI : WindowGUI
{
	[SerializeField]
	UIScrollView2	uiGuildScroll = null;
	[SerializeField]
	UIInput			uiSearchNameInput = null;
	[SerializeField]
	SpriteOnOff		uiSearchButton = null;
	[SerializeField]
	SpriteOnOff		uiUpdateButton = null;

	[SerializeField] 
	ComboBox 		sortPopup = null;

	/// <summary>
	/// Row count last given to the scroll view; zero makes every row hide itself.
	/// </summary>
	int 									ItemCount = 0;
	/// <summary>
	/// Holds the same list object as GuildSystemManager.instance.guildrecommnedlist, not a copy, so
	/// sorting it also reorders the manager's list.
	/// </summary>
	List<GuildCustomInfo>					guildList = null;

	/// <summary>
	/// The popup's button names come from this array, and GetSortIndex searches it to find the
	/// popup index of a saved sort type.
	/// </summary>
	GuildSortType[] 						guildSortType;
	GuildSortType 							sortType;

	/// <summary>
	/// Passed to every row; false turns every row's join button Off.
	/// </summary>
	bool IsCanJoin = true;
	protected override void Awake()
	{
		uiSearchButton.SetLabel(StringTableManager.GetGuildText(GuildText.GuildNoMemberListSearch));
		uiUpdateButton.SetLabel(StringTableManager.GetGuildText(GuildText.GuildNoMemberListUpdate));
		
		WidgetGUIPrefabs widgetGUI	= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// Registers UpdateItemsAsDraggable as the per-row fill callback, starting with zero rows
		// and the shared list item prefab as the template.
		uiGuildScroll.Init(0, UpdateItemsAsDraggable, widgetGUI.guildNoMemberListItem.gameObject);
		

		guildSortType = new GuildSortType[1];
		for (int i = 0 ; i < guildSortType.Length ; ++i)
			sortPopup.SetPopupButtonName(i, StringTableManager.GetString(guildSortType[i]));
		
		// Restores the last sort choice from GameConfig, which Sort writes back on every change.
		sortType = GameConfig.instance.guildSortType;
		sortPopup.SetSelectIndex( GetSortIndex(sortType) );
		sortPopup.OnSelectPopupButtonEvent			+= OnSelectSortPopup;
		
		// With its collider disabled, the popup gets no touch input under NGUI.
		var boxCollider = sortPopup.GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			boxCollider.enabled								= false;
		}
	}

	protected override void OnDestroy()
	{
		if (sortPopup != null)
		{
			sortPopup.OnSelectPopupButtonEvent			-= OnSelectSortPopup;
		}
	}

	protected override void OnEnable()
	{
		UIEventListener.Get(uiSearchButton.gameObject).onClick		+= OnClickSearch;

		UIEventListener.Get(uiUpdateButton.gameObject).onClick		+= OnClickUpdate;

		
		
		EventGenerator.instance.OnGuildRequstErrorProcess	+= OnRequstErrorProcess;
		EventGenerator.instance.OnJoinMenuRecommendGuild	+= OnUpdateInitData;

		List<GuildCustomInfo> recommnedguildlist = GuildSystemManager.instance.guildrecommnedlist;
		IsCanJoin		= true;

		// When the lock flag is set, it is cleared and no request goes out this time; otherwise
		// the list is requested with an empty name, the same request the update button sends.
		if (GuildSystemManager.instance.IsReceommendGuildLock)
		{
			GuildSystemManager.instance.IsReceommendGuildLock = false;
		}
		else
		{
			NetworkManager.instance.SendNoMemberGetRecommnedGuildList(string.Empty);
		}
	
		// Both buttons are forced back On because the IeButtonStateDelay coroutine stops when the
		// object is deactivated and may have left them Off.
		uiSearchButton.state							= ButtonState.On;	
		uiUpdateButton.state							= ButtonState.On;	
	}

	protected override void OnDisable()
	{
		UIEventListener.Get(uiSearchButton.gameObject).onClick		-= OnClickSearch;
		UIEventListener.Get(uiUpdateButton.gameObject).onClick		-= OnClickUpdate;
		
		EventGenerator.instance.OnGuildRequstErrorProcess			-= OnRequstErrorProcess;
		EventGenerator.instance.OnJoinMenuRecommendGuild			-= OnUpdateInitData;
	} 
	
	public override bool OpenWindow()
	{
		TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.GuildOpenMenu, -1);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	/// <summary>
	/// Handler for OnJoinMenuRecommendGuild: clears the search box, sorts the manager's list by the
	/// current sort type and redraws the rows.
	/// </summary>
	void OnUpdateInitData()
	{
		uiSearchNameInput.value			= string.Empty;
		guildList						= GuildSystemManager.instance.guildrecommnedlist;
		Sort(sortType);
		UpdateGuildInfo();
	}

	void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		GuildNoMemberListItem uiGuildNoMemberListItem	= item.Target.GetComponent<GuildNoMemberListItem>();

		// Rows are hidden when the list is empty.
		if (ItemCount == 0)
		{
			uiGuildNoMemberListItem.gameObject.SetActive(false);
			return;
		}

		// Guards indices past the end of the list; for example, with 3 guilds any index of 3 or
		// more hides its row.
		if (index >= guildList.Count)
		{
			uiGuildNoMemberListItem.gameObject.SetActive(false);
			return;
		}
		
		uiGuildNoMemberListItem.UpdateDisplay(GuildNoMemberTabType.Join, guildList[index], IsCanJoin);
		uiGuildNoMemberListItem.gameObject.SetActive(true);
	}

	void UpdateGuildInfo()
	{
		guildList										= GuildSystemManager.instance.guildrecommnedlist;
		ItemCount										= guildList.Count;
		uiGuildScroll.UpdateTotalCount(ItemCount);
		// When ResetPosition returns false, the rows are refreshed through UpdateItemCallback so
		// the new data still reaches them.
		if (uiGuildScroll.ResetPosition() == false)
		{
			uiGuildScroll.UpdateItemCallback();
		}
	}

	/// <summary>
	/// Linear search; a type not in the array falls back to index 0.
	/// </summary>
	int GetSortIndex(GuildSortType type)
	{
		for (int i = 0 ; i < guildSortType.Length ; ++i)
		{
			if (guildSortType[i] == type)
				return i;
		}

		return 0;
	}

	public void OnSearch()
	{
		OnClickSearch(null);
	}

	public void OnClickSearch(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		string tmepstr = uiSearchNameInput.value;


		// The name check runs before the empty check; when IsCheckName fails, the method returns
		// without a message of its own.
		if (GuildSystemManager.instance.IsCheckName(tmepstr) == false)
		{
			return;
		}

		if (string.IsNullOrEmpty(tmepstr))
		{
			// 입력 메세지.
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.GuildInputMessage));
			return;
		}

		// Both buttons are shown Off for two seconds while the search request is sent.
		StartCoroutine(IeButtonStateDelay());
		NetworkManager.instance.SendNoMemberGetRecommnedGuildList(tmepstr);
	}

	void OnClickUpdate(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		StartCoroutine(IeButtonStateDelay());
		NetworkManager.instance.SendNoMemberGetRecommnedGuildList(string.Empty);
	}

	public void OnRequstErrorProcess(ErrorCodes errcode)
	{
		// Only ERROR_GUILD_NEED_TIME is handled: the error data is saved, joining is turned off
		// and the rows are redrawn so every join button goes Off. Other codes are ignored.
		if (errcode == ErrorCodes.ERROR_GUILD_NEED_TIME)
		{
			GuildSystemManager.instance.SaveRequstToJoinErrorData();
			IsCanJoin = false;
			UpdateGuildInfo();
		}
	}


	/// <summary>
	/// Turns both buttons Off, waits two seconds of scaled game time, then turns them back On.
	/// </summary>
	IEnumerator IeButtonStateDelay()
	{
		uiSearchButton.state								= ButtonState.Off;	
		uiUpdateButton.state								= ButtonState.Off;	

		yield return new WaitForSeconds(2.0f);

		uiSearchButton.state								= ButtonState.On;	
		uiUpdateButton.state								= ButtonState.On;	
	}


	void OnSelectSortPopup(int index)
	{
		// The popup index is cast straight to GuildSortType, so the popup order has to match the
		// enum's values.
		guildList										= GuildSystemManager.instance.guildrecommnedlist;
		Sort((GuildSortType)index);
		UpdateGuildInfo();
	}

	/// <summary>
	/// Saves the choice to GameConfig and sorts guildList in place. Only PreviewGuildInfo_MaxMember
	/// sorts; any other type keeps the list's current order. guildList must be non-null when this
	/// runs.
	/// </summary>
	void Sort(GuildSortType type)
	{
		sortType				= type;
		GameConfig.instance.guildSortType = type;
		switch (sortType)
		{
		case GuildSortType.PreviewGuildInfo_MaxMember:
			guildList.Sort(new GuildSort.GuildMaxMember());
			break;
				
		}
	}

	#region TutorialSystem Function

	/// <summary>
	/// Join button of the scroll view's first row item; null when the scroll view, its row list or
	/// that row's GuildNoMemberListItem is missing.
	/// </summary>
	public GameObject uiGetAddButtonItemGo
	{
		get 
		{
			if (uiGuildScroll != null && uiGuildScroll.listItems != null)
			{
				UIListItem listitem								= uiGuildScroll.listItems[0];
				GuildNoMemberListItem guildlistitem 			= listitem.Target.GetComponent<GuildNoMemberListItem>();
				
				if (guildlistitem != null)
				{
					return guildlistitem.addButtonGo;
				}
			}
			
			return null;
		}
	}

	/// <summary>
	/// Points the tutorial button at the search button or the first row's join button, depending on
	/// the phase. Other phases, and targets that are null or inactive, leave the tutorial button
	/// unchanged.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		GameObject rewardObject =null;
		switch(uiType)
		{
		case TutorialUIBtnPhase.GuildSearchMenu:
			rewardObject = uiSearchButton.gameObject;
			break;
		case TutorialUIBtnPhase.GuildFirstItemAddButton:
			rewardObject = uiGetAddButtonItemGo;
			break;
		}

		
		if(rewardObject != null && rewardObject.activeSelf == true)
		{
			evnetbtn.SetEventGameObject(rewardObject, rewardObject.transform.parent);	
		}
	}
	#endregion
}
