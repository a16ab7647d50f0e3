/*
 * Lets the player pick one guild member's mercenary for a guild raid and starts the raid with that
 * choice. OnEnable filters the guild roster into guildMemberList and autoSelectFriends, sorts the
 * display list, auto-picks the highest-grade member when nothing is selected and highlights it;
 * OnDisable clears both selection IDs so the next opening picks again. selectedInstanceID holds a
 * guild_lord_idx and is shared by SelectItem, UpdateItemAtIndex and the start-dungeon click. Guild
 * raid events close this window and return to the guild lobby.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryCreatureSmall_GuildRaidMercenary : InventoryCreatureSmallComponent
{
	private InventoryCreatureSmallGUI		smallGUI;
	private long							selectedInstanceID				= -1;
	private long							selectedAutoInstanceID				= -1;

	private List<GuildCustomMember>		guildMemberList				= new List<GuildCustomMember>();
	/// <summary>
	/// Holds the same members as guildMemberList but is sorted separately by grade in AutoSelect,
	/// so the display sort order never decides the auto pick.
	/// </summary>
	private List<GuildCustomMember>		autoSelectFriends				= new List<GuildCustomMember>();

	void Awake()
	{
		smallGUI = GetComponent<InventoryCreatureSmallGUI>();
		smallGUI.title.text = StringTableManager.GetString(UIText.SmallSelectDungeonMercenary);
	}

	void OnEnable()
	{
		// Subscribed on enable and removed in OnDisable, so raid events reach this window only
		// while it is shown.
		EventGenerator.instance.OnUpdateGuildRaidEvent	+= OnUpdateGuildRaidEvent;
		smallGUI.scrollDungeon.gameObject.SetActive(true);
		smallGUI.sortPopupInDungeon.gameObject.SetActive(true);
		smallGUI.checkAutoSelectMercenaryButton.gameObject.SetActive(true);
		smallGUI.StartDungeonButton.gameObject.SetActive(true);

		guildMemberList.Clear();
		autoSelectFriends.Clear();
		List<GuildCustomMember>		guildMemberInfoList		= GuildSystemManager.instance.guilduserinfo.guildMemberList;

		for (int i = 0; i < guildMemberInfoList.Count; ++i)
		{
			GuildCustomMember	guildMember		= guildMemberInfoList[i];
			// Skips the player's own entry, members without a mercenary creature or hired soldier,
			// and members with a nonzero raid mercenary limit count.
			// This null check comes before any of the member's fields are read.
			if (guildMember == null)
				continue;

			if (guildMember.guild_lord_idx == LordUserManager.instance.lordData.lordID)
				continue;

			if (guildMember.guildMercenaryCreatureData == null)
				continue;
			if (guildMember.hired_guild_soldier == null)
				continue;

			if (LimitCountManager.instance.GetLimitCount(LimitCountType.GuildRaidMercenary, guildMember.guild_lord_idx) > 0)
				continue;

			guildMemberList.Add(guildMember);
			autoSelectFriends.Add(guildMember);
		}

		smallGUI.sortPopupInDungeon.SetSelectIndex(GameConfig.instance.mercenaryInventorySortIndex);

		Sort();
		UpdateAutoSelectMercenary();

		// Runs after Sort and before SelectItem so the chosen member is set before the visible
		// rows are marked.
		AutoSelect();

		SelectItem(selectedInstanceID, true);

		UIEventListener.Get(smallGUI.exitButton.gameObject).onClick	+= OnClickExit;
		UIEventListener.Get(smallGUI.StartDungeonButton.gameObject).onClick		+= OnClickStartDungeon;
	}

	void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdateGuildRaidEvent	-= OnUpdateGuildRaidEvent;
		}
		selectedInstanceID				= -1;
		selectedAutoInstanceID				= -1;

		if (smallGUI.exitButton != null)
			UIEventListener.Get(smallGUI.exitButton.gameObject).onClick		-= OnClickExit;
		if (smallGUI.StartDungeonButton != null)
			UIEventListener.Get(smallGUI.StartDungeonButton.gameObject).onClick		-= OnClickStartDungeon;
	}

	void Start() {
	}

	void OnDestroy() {
	}

	public override void Sort()
	{
		switch (smallGUI.sortMecenaryType)
		{
		case FriendSortType.DecreaseGrade:
			guildMemberList.Sort(new GuildMercenarySort.DecreaseGradeTypes());
			break;
		case FriendSortType.IncreaseGrade:
			guildMemberList.Sort(new GuildMercenarySort.IncreaseGradeTypes());
			break;
		case FriendSortType.Rock:
			guildMemberList.Sort(new GuildMercenarySort.RockJobTypes());
			break;
		case FriendSortType.Paper:
			guildMemberList.Sort(new GuildMercenarySort.PaperJobTypes());
			break;
		case FriendSortType.Scissor:
			guildMemberList.Sort(new GuildMercenarySort.ScissorJobTypes());
			break;
		case FriendSortType.Power:
			guildMemberList.Sort(new GuildMercenarySort.PowerTypes());
			break;
		// Level sort is used for any other sort type.
		default:
			guildMemberList.Sort(new GuildMercenarySort.LevelTypes());
			break;
		}


		scrollItems.Clear();
		smallGUI.scrollDungeon.UpdateTotalCount(guildMemberList.Count);
		if (false == smallGUI.scrollDungeon.ResetPosition())
		{
			smallGUI.scrollDungeon.UpdateItemCallback();
		}
	}

	private void UpdateAutoSelectMercenary()
	{
		smallGUI.checkAutoSelectMercenaryButton.state = ButtonState.On;
	}

	/// <summary>
	/// Takes the first member after the DecreaseGrade sort as the auto candidate and uses it only
	/// when no valid selection exists; with an empty list selectedAutoInstanceID keeps its old
	/// value, which is -1 after OnDisable.
	/// </summary>
	private void AutoSelect()
	{
		if (autoSelectFriends.Count > 0)
		{
			autoSelectFriends.Sort(new GuildMercenarySort.DecreaseGradeTypes());

			selectedAutoInstanceID = autoSelectFriends[0].guild_lord_idx;
		}

		if (Global.IsInvalidValue((float)selectedInstanceID))
		{
			selectedInstanceID				= selectedAutoInstanceID;
		}
	}

	/// <summary>
	/// The dungeon ID becomes uppercase hex text, for example 255 gives "FF", or "-1" when no
	/// dungeon is current. crsIdx is the hired soldier's crs_idx of the member whose guild_lord_idx
	/// matches, or -1 if none; the loop does not stop at a match, so the last matching member wins.
	/// </summary>
	private void RequestStartGame2nd(long friendID)
	{
		long		userID			= friendID;

		DungeonData		dungeonData		= DungeonManager.instance.curDungeon;
		string			dgCode			= dungeonData.dgId.ToString("X");

		if(DungeonManager.instance.curDungeonId == -1)
		{
			dgCode						= ((-1).ToString());
		}

		long				crsIdx				= -1;
		for(int i =0;i<guildMemberList.Count;i++)
		{
			if(guildMemberList[i].guild_lord_idx == userID)
			{
				if(guildMemberList[i].hired_guild_soldier == null)
					continue;

				crsIdx = guildMemberList[i].hired_guild_soldier.crs_idx;
			}
		}

		NetworkManager.instance.SendStartGuildRaid(dgCode, userID, crsIdx, AttackTeamManager.instance.GetTeamCombatPower());
	}

	/// <summary>
	/// Keeps a single highlighted row: the matching row becomes Selected or Normal, deselecting
	/// also resets selectedInstanceID to -1, and any other row still Selected goes back to Normal.
	/// Only rows already in scrollItems change; rows built later take their state from
	/// UpdateItemAtIndex.
	/// </summary>
	private void SelectItem(long instanceID, bool isSelect)
	{
		selectedInstanceID				= instanceID;
		for (int i = 0; i < scrollItems.Count; ++i)
		{
			InventoryCreatureSmallItem.CreatureButtonState	buttonState					= scrollItems[i].GetButtonState();
			if (scrollItems[i].instanceID == instanceID)
			{
				if (isSelect)
				{
					selectedInstanceID									= instanceID;
					scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Selected);
				}
				else
				{
					selectedInstanceID									= -1;
					scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
				}
			}
			else
			{
				if (buttonState == InventoryCreatureSmallItem.CreatureButtonState.Selected)
				{
					scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
				}
			}
		}
	}

	public override void UpdateItemAtIndex(InventoryCreatureSmallItem listItem, int index)
	{
		if (listItem == null)
			return;

		listItem.portraitIndex = index;

		if (index >= guildMemberList.Count)
		{
			listItem.gameObject.SetActive(false);
			return;
		}

		listItem.invenType = SmallInventoryType.GuildRaidMercenary;

		GuildCustomMember	GuildCustomMember		= guildMemberList[index];
		// Passing true keeps the highlight on the selected member when the scroll view recycles
		// rows.
		if (Global.IsValidValue(selectedInstanceID) && selectedInstanceID == GuildCustomMember.guild_lord_idx)
		{
			listItem.SetGuildMember(GuildCustomMember, true);
		}
		else
		{
			listItem.SetGuildMember(GuildCustomMember, false);
		}

		listItem.gameObject.SetActive(true);
	}

	private void OnClickExit(GameObject go)
	{
		// Clears the lord's dungeonKey to 0 before returning to the dungeon info window.
		LordUserManager.instance.lordUser.dungeonKey	= 0;
		GUIManager.instance.OpenWindow(WindowType.DungeonInfo);
	}

	private void OnClickStartDungeon(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		RequestStartGame2nd(selectedInstanceID);
	}

	/// <summary>
	/// Shows a message only for the wrong-day and check-time events, but every event type closes
	/// this window and opens the guild lobby.
	/// </summary>
	private void OnUpdateGuildRaidEvent(GuildRaidEventType eventType)
	{
		if (eventType == GuildRaidEventType.WrongDay)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidWrongDay, null, false);
		}
		else if (eventType == GuildRaidEventType.WhildCheckTime)
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_GUILD_CHECK_TIME, null, false);
		}

		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
		GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
	}

	protected override void OnSelectItem(long instanceID, bool isSelect)
	{
		SelectItem(instanceID, isSelect);
	}
}
