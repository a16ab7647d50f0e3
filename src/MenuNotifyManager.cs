/*
 * Keeps the "new" badges on the main lobby's menu buttons in step with game state. Notifications
 * arrive through EventGenerator events. While the scene is a dungeon they are only queued, and
 * they are replayed in order once the dungeon reward event reports OpenAll. Outside a dungeon a
 * switch on MenuNotifyType routes each one to an Update method. Most of those methods first clear
 * a button's badge, return if the menu is still locked, and then set the badge again when the
 * relevant manager reports something new. Create must run before the hero, monster and equipment
 * checks, because it builds the ES2 keys they read and delete.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuNotifyManager : MonoBehaviour
{
	private class NotifyInfo
	{
		public MenuNotifyType menuNotifyType;
		public bool isNew;
	}

	/// <summary>
	/// Found lazily on the first notification outside a dungeon. While it is null, nearly every
	/// Update method returns without touching any button.
	/// </summary>
	private MainLobbyGUI mainLobby;

	/// <summary>
	/// The existence of these ES2 entries drives the hero, monster and equipment badges. The isNew
	/// == false branch deletes them.
	/// </summary>
	private string TagHeroNewGet;
	private string TagMonsterNewGet;
	private string TagEquipmentNewGet;

	/// <summary>
	/// Holds notifications received inside a dungeon, in arrival order and with their isNew flag,
	/// until OnCompleteReward replays them.
	/// </summary>
	List<NotifyInfo> menuNotifyContainer = new List<NotifyInfo>();

	private void Awake()
	{
		// These are removed in OnDestroy. The null check there covers the case where
		// EventGenerator has already been destroyed.
		EventGenerator.instance.OnMenuNotify += OnUpdateMenuNotify;
		EventGenerator.instance.OnDungeonResultReward += OnCompleteReward;
	}

	void Start()
	{
	}

	private void OnDestroy()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnMenuNotify -= OnUpdateMenuNotify;
			EventGenerator.instance.OnDungeonResultReward -= OnCompleteReward;
		}
	}

	public void Create()
	{
		TagHeroNewGet = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetHero");
		TagMonsterNewGet = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetMonster");
		TagEquipmentNewGet = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetEquipment");
	}

	void OnUpdateMenuNotify(MenuNotifyType type, bool isNew = true)
	{
		// Inside a dungeon the notification is only queued and nothing else runs. A type sent
		// twice is queued twice and is applied twice on replay.
		if (GameApp.instance != null && GameApp.instance.gameSceneType == GameSceneType.Dungeon)
		{
			NotifyInfo notifyInfo = new NotifyInfo();
			notifyInfo.menuNotifyType = type;
			notifyInfo.isNew = isNew;
			menuNotifyContainer.Add(notifyInfo);
			return;
		}

		if (mainLobby == null)
		{
			// If the lobby window does not exist yet, this stays null and the lookup is retried on
			// the next notification.
			mainLobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		}

		switch (type)
		{
			case MenuNotifyType.ShowNewInMainLobby:
				ShowNewInMainLobby();
				break;
			case MenuNotifyType.ShowNewInLordInfo:
				ShowNewInLordInfo();
				break;
			case MenuNotifyType.ShowNewHero:
				// When isNew is true, the hero badge and the story badge are both recomputed. When
				// it is false, only the saved hero key is deleted, and the button is not refreshed
				// until the next recompute.
				if (isNew)
				{
					UpdateCreatureInventory();
					UpdateSubSceneario();
				}
				else
					ShowNewGetHero();
				break;

			case MenuNotifyType.ShowNewEquipment:
				// Works like the hero case. When isNew is true the badge is refreshed from the ES2
				// key. When it is false the key is only deleted.
				if (isNew)
					UpdateEquipmentInventory();
				else
					UpdateEquipmentGet();
				break;
			case MenuNotifyType.ShowNewMonster:
				if (isNew)
					UpdateMonsterInventory();
				else
					UpdateMonsterGet();
				break;

			case MenuNotifyType.EventNew:
				UpdateEvent();
				break;

			case MenuNotifyType.MailNewFriendPointGet:
				UpdateFriendPointMailGet(isNew);
				break;
			case MenuNotifyType.MailNewNormalGet:
				UpdateNormalMailGet(isNew);
				break;
			case MenuNotifyType.MailNewEventGet:
				UpdateEventMailGet(isNew);
				break;
			case MenuNotifyType.MailNewRewardGet:
				UpdateRewardMailGet(isNew);
				break;

			case MenuNotifyType.FriendNewGet:
				UpdateFriendNewGet(isNew);
				break;

			case MenuNotifyType.FriendMadeNewGet:
				UpdateFriendMadeGet(isNew);
				break;

			case MenuNotifyType.ShowNewAchieve:
				UpdateAchieve();
				break;

			case MenuNotifyType.ShowNewGuild:
				UpdateNewGuild(isNew);
				break;

			case MenuNotifyType.ShowNewGuideQuest:
				UpdateNewGuideQuestButton(isNew);
				break;

			default:
				break;
		}
	}

	void OnCompleteReward(DungeonResultRewardType type)
	{
		// Other reward types leave the queue untouched. With OpenAll, each queued entry goes back
		// through OnUpdateMenuNotify in order, and then the queue is emptied.
		if (type == DungeonResultRewardType.OpenAll)
		{
			foreach (NotifyInfo notifyInfo in menuNotifyContainer)
			{
				OnUpdateMenuNotify(notifyInfo.menuNotifyType, notifyInfo.isNew);
			}
			menuNotifyContainer.Clear();
		}
	}

	void ShowNewGetHero()
	{
		ES2.Delete(TagHeroNewGet);
	}

	void UpdateEquipmentGet()
	{
		ES2.Delete(TagEquipmentNewGet);
	}

	void UpdateMonsterGet()
	{
		ES2.Delete(TagMonsterNewGet);
	}

	void UpdateSubSceneario()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonStory;
		// The badge is cleared first so it always reflects the current state. The lock check
		// returns with the badge left off.
		menuButton.SetNew(false);

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.SubScenario) == false)
		{
			return;
		}

		int count = 0;
		// The loop stops at the first sub scenario that has been entered but not cleared, so count
		// ends up as only 0 or 1.
		for (int i = 0; i < SubSceneDataManager.instance.data.Length; i++)
		{
			if (SubScenarioClearManager.instance.IsEnterSubScnenario(SubSceneDataManager.instance.data[i]) &&
				SubScenarioClearManager.instance.IsSubScenarioClear(SubSceneDataManager.instance.data[i].subsceneId) == false)
			{
				++count;
				break;
			}
		}

		if (count > 0)
		{
			menuButton.SetNew(true);
			MenuButton contentGroup = mainLobby.uiButtonContentsGroup;
			// Also lights the contents group button, which ShowNewInMainLobby clears before
			// running this method.
			contentGroup.SetNew(true);
		}
	}

	void UpdateFriend()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonFriend;
		menuButton.SetNew(false);

		// The friend window may not be open. Its two marks are reset and relit only when it
		// exists.
		FriendGUI window = GUIManager.instance.GetWindow(WindowType.FriendInfo) as FriendGUI;
		if (window != null)
		{
			window.SetFriendGameNewMark(false);
			window.SetFriendMakeNewMark(false);
		}

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Friend) == false)
		{
			return;
		}

		// These flags are written by UpdateFriendNewGet and UpdateFriendMadeGet before they call
		// this method.
		bool hasNewFriend = FriendManager.instance.isShowNewMarkGameFriend;
		bool hasNewFriendRequest = FriendManager.instance.isShowNewMarkAskFriend;
		if (hasNewFriend || hasNewFriendRequest)
		{
			if (window != null)
			{
				if (hasNewFriend)
				{
					window.SetFriendGameNewMark(true);
				}

				if (hasNewFriendRequest)
				{
					window.SetFriendMakeNewMark(true);
				}
			}

			menuButton.SetNew(true);
			MenuButton contentGroup = mainLobby.uiButtonContentsGroup;
			contentGroup.SetNew(true);
		}
	}

	void UpdateExpedition()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton expeditionButton = mainLobby.uiExpeditionButton;
		expeditionButton.SetNew(false);

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Expedition) == false)
		{
			return;
		}

		// One finished expedition is enough to light the badge.
		foreach (ExpeditionInfo info in ExpeditionManager.instance.expeditionContainer)
		{
			if (info.status == ExpeditionStatus.Finish)
			{
				expeditionButton.SetNew(true);
				break;
			}
		}
	}

	void UpdateAchieve()
	{
		if (mainLobby == null)
			return;

		MenuButton menuButton = mainLobby.uiButtonCollection;
		menuButton.SetNew(AchievementManager.instance.IsExistRewardableAchievement());
	}

	void UpdatePromotion()
	{

	}

	void UpdateEvent()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonEvent;
		menuButton.SetNew(false);
	}

	public void UpdateCreatureInventory()
	{
		if (mainLobby == null)
		{
			return;
		}

		bool exist = ES2.Exists(TagHeroNewGet);
		MenuButton uiButton = mainLobby.uiButtonCreatureInfo;
		uiButton.SetNew(false);

		// The hero badge stays off while visitMode is anything other than None, even if the key
		// exists.
		if ((GUIManager.instance.visitMode == VisitMode.None) && exist)
		{
			uiButton.SetNew(true);
		}
	}

	public void UpdateMonsterInventory()
	{
		if (mainLobby == null)
			return;

		bool exist = ES2.Exists(TagMonsterNewGet);
		MenuButton uiButton = mainLobby.uiButtonMonsterMenu;
		uiButton.SetNew(false);

		// Unlike equipment, this badge has no menu lock check.
		if (exist)
		{
			uiButton.SetNew(true);
		}
	}

	public void UpdateEquipmentInventory()
	{
		if (mainLobby == null)
			return;

		bool exist = ES2.Exists(TagEquipmentNewGet);
		MenuButton uiButton = mainLobby.uiButtonEquipMenu;
		uiButton.SetNew(false);

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet) == false)
		{
			return;
		}

		if (exist)
		{
			uiButton.SetNew(true);
		}
	}

	void UpdatePVPMenu()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonPVP;
		menuButton.SetNew(false);
	}

	void UpdateNewGuild(bool isNew)
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonGuild;
		// The flag is stored on the manager so that the parameterless overload, called from
		// ShowNewInMainLobby, can restore the badge later.
		GuildSystemManager.instance.hasGuildNewInfo = isNew;
		menuButton.SetNew(isNew);
	}

	void UpdateNewGuild()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonGuild;
		menuButton.SetNew(GuildSystemManager.instance.hasGuildNewInfo);
	}

	void UpdateGuideQuest()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonGuideQuest;
		menuButton.SetNew(GuideQuestManager.instance.hasGuideQuestNewInfo);
	}

	void ShowNewInMainLobby()
	{
		if (mainLobby == null)
			return;

		MenuButton uiMenu = mainLobby.uiButtonContentsGroup;
		// Must be cleared before the updates below, because the sub scenario and friend updates
		// may set it again.
		uiMenu.SetNew(false);

		UpdateSubSceneario();
		UpdateFriend();
		UpdateAchieve();
		UpdateLaboratory();
		UpdateEvent();

		UpdateCreatureInventory();
		UpdateMonsterInventory();
		UpdateEquipmentInventory();
		UpdateMailButton();
		UpdateLordMastery();
		UpdateExpedition();
		UpdatePVPMenu();
		UpdateNewGuild();
		UpdateGuideQuest();

		if (mainLobby == null)
			return;

		// These five buttons are always cleared, with no state check.
		MenuButton uiButton = mainLobby.uiButtonShop;
		uiButton.SetNew(false);

		MenuButton uiButton2 = mainLobby.uiButtonGoggleLeaderBoard;
		uiButton2.SetNew(false);

		MenuButton button3 = mainLobby.uiButtonWorldMap;
		button3.SetNew(false);

		MenuButton uiButton4 = mainLobby.uiButtonEquipmentDictionary;
		uiButton4.SetNew(false);

		MenuButton uiButton5 = mainLobby.uiButtonStronger;
		uiButton5.SetNew(false);
	}

	void UpdateLordMastery()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton lastButton = mainLobby.uiButtonLordMenu;
		lastButton.SetNew(false);

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu) == false)
		{
			return;
		}

		// Example: battlePoint 0 and supportPoint 3 sum to 3, so the badge turns on.
		int points = LordUserManager.instance.lordData.battlePoint;
		points += LordUserManager.instance.lordData.supportPoint;

		if (points > 0)
		{
			lastButton.SetNew(true);
		}
	}

	void UpdateMailButton()
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton mailButton = mainLobby.uiLordInfo.uiMailButton;
		mailButton.SetNew(false);

		// The badge lights if any of the four mailboxes flags new mail.
		if (MailManager.instance.GetMailBox(MailKind.Friendpoint).isShowNewMailMark ||
			MailManager.instance.GetMailBox(MailKind.Mail).isShowNewMailMark ||
			MailManager.instance.GetMailBox(MailKind.Event).isShowNewMailMark ||
			MailManager.instance.GetMailBox(MailKind.Rward).isShowNewMailMark)
		{
			mailButton.SetNew(true);
		}

		// Separately, state is On when any mailbox has expired mail and Off otherwise, whatever
		// the new-mail result was.
		if (MailManager.instance.GetMailBox(MailKind.Friendpoint).isShowExpiredMail ||
			MailManager.instance.GetMailBox(MailKind.Mail).isShowExpiredMail ||
			MailManager.instance.GetMailBox(MailKind.Event).isShowExpiredMail ||
			MailManager.instance.GetMailBox(MailKind.Rward).isShowExpiredMail)
		{
			mailButton.state = ButtonState.On;
		}
		else
		{
			mailButton.state = ButtonState.Off;
		}
	}

	void ShowNewInLordInfo()
	{

	}

	void UpdateLaboratory(bool isForceShowNewMark = false)
	{
		if (mainLobby == null)
		{
			return;
		}

		MenuButton laboratoryButton = mainLobby.uiButtonLaboratory;
		laboratoryButton.SetNew(false);

		if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Laboratory) == false)
		{
			return;
		}

		// The force flag skips the manager checks but not the lock check. Both callers in this
		// class use the default false.
		if (isForceShowNewMark)
		{
			laboratoryButton.SetNew(true);
			return;
		}

		if (GoodsDrawCutsManager.instance.hasNewChance ||
			GoodsCollectionManager.instance.hasNewChance ||
			GoodsReceiptManager.instance.hasNewChance ||
			GeneCultureManager.instance.hasNewChance)
		{
			laboratoryButton.SetNew(true);
		}
	}

	void UpdateFriendPointMailGet(bool isNew)
	{
		// The flag is stored on the mailbox first, so UpdateMailButton, which reads all four
		// boxes, sees the new value.
		MailManager.instance.GetMailBox(MailKind.Friendpoint).isShowNewMailMark = isNew;

		MailGUI window = GUIManager.instance.GetWindow(WindowType.Mail) as MailGUI;
		if (window != null)
		{
			window.ShowNewMark(MailKind.Friendpoint, isNew);
		}

		UpdateMailButton();
	}

	void UpdateNormalMailGet(bool isNew)
	{
		MailManager.instance.GetMailBox(MailKind.Mail).isShowNewMailMark = isNew;

		MailGUI window = GUIManager.instance.GetWindow(WindowType.Mail) as MailGUI;
		if (window != null)
		{
			window.ShowNewMark(MailKind.Mail, isNew);
		}

		UpdateMailButton();
	}

	void UpdateEventMailGet(bool isNew)
	{
		MailManager.instance.GetMailBox(MailKind.Event).isShowNewMailMark = isNew;

		MailGUI window = GUIManager.instance.GetWindow(WindowType.Mail) as MailGUI;
		if (window != null)
		{
			window.ShowNewMark(MailKind.Event, isNew);
		}

		UpdateMailButton();
	}

	void UpdateRewardMailGet(bool isNew)
	{
		MailManager.instance.GetMailBox(MailKind.Rward).isShowNewMailMark = isNew;

		MailGUI window = GUIManager.instance.GetWindow(WindowType.Mail) as MailGUI;
		if (window != null)
		{
			window.ShowNewMark(MailKind.Rward, isNew);
		}

		UpdateMailButton();
	}

	void UpdateFriendNewGet(bool isNew)
	{
		FriendManager.instance.isShowNewMarkGameFriend = isNew;
		UpdateFriend();
	}

	void UpdateFriendMadeGet(bool isNew)
	{
		FriendManager.instance.isShowNewMarkAskFriend = isNew;
		UpdateFriend();
	}

	void UpdateNewGuideQuestButton(bool isNew)
	{
		// A quest that is waiting for its reward keeps its new mark whatever isNew says, and the
		// lobby button is left unchanged.
		if (GuideQuestManager.instance.CurruntQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD)
		{
			GuideQuestManager.instance.CurruntQuestSub.SetShowThisQuestNew(true);
			return;
		}

		GuideQuestManager.instance.CurruntQuestSub.SetShowThisQuestNew(isNew);

		if (mainLobby == null)
		{
			return;
		}

		MenuButton menuButton = mainLobby.uiButtonGuideQuest;
		menuButton.SetNew(isNew);
	}
}
