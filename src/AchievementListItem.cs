/*
 * Renders one achievement row and handles its single button. SetItemData fetches the achievement
 * from AchievementManager by type and index, then fills the title, the description with progress,
 * and the reward. UpdateRewardInfo draws the reward and caches its type in currentRewardType.
 * SetItemData then sets the button to On when the condition is met, and to Off or None otherwise.
 * OnGetRewardButtonPressed branches on that state: None asks for confirmation and, on OK,
 * OnConfirmMoveToMenu jumps to the menu named by the data's place value; Off only plays a cancel
 * sound; On checks the friendship-point and stamina caps before sending the reward request.
 * Several routes wait for an EventGenerator event, subscribing with a remove-then-add pair, and
 * each handler unsubscribes itself when the event fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementListItem : MonoBehaviour
{	
	[SerializeField]
	private UILabel uiTitle;		//칭호
	
	[SerializeField]
	private UILabel uiSubject;		//목표(업적 설명)
	
	[SerializeField]
	private UILabel uiRewardAchievementPoint;		//업적 포인트
	
	[SerializeField]
	private RewardIcon uiRewardIcon;		//달성시 보상 아이콘
	
	[SerializeField]
	private UILabel uiRewardValue;		//달성시 보상 갯수
	
	[SerializeField]
	private SpriteOnOff uiSubjectItemRewardedItemOnOff;		//달성정보
	
	[SerializeField]
	private SpriteOnOff uiGetRewardButton;		//보상받기 버튼.
	
	[SerializeField]
	private UILabel uiRewarded;		//달성했습니다.

	/// <summary>
	/// Set by SetItemData and cleared by UnsetItemData; the button handler treats null as nothing
	/// to act on.
	/// </summary>
	private Achievement achievement;		//달성정보.

	/// <summary>
	/// Cached by UpdateRewardInfo so the button handler can test the friendship and stamina caps
	/// without asking AchieveDataManager again.
	/// </summary>
	private RewardType currentRewardType = RewardType.None;		//보상 타입.
	
	public AchievementListItem()
		: base()
	{
	}

	private void Awake()
	{		
		LocalizeDisplayText();
	}

	private void OnEnable()
	{
		// Added on every enable and removed in OnDisable, so the handler stays attached once while
		// the row is active.
		UIEventListener.Get(this.uiGetRewardButton.gameObject).onClick += this.OnGetRewardButtonPressed;
	}

	private void OnDisable()
	{
		// The null check skips unsubscribing when the button reference is gone.
		if(null != this.uiGetRewardButton)
		{
			UIEventListener.Get(this.uiGetRewardButton.gameObject).onClick -= this.OnGetRewardButtonPressed;
		}
	}

	private void OnDestroy()
	{
	}
	
	private void LocalizeDisplayText()
	{		
		// The On and Off states share the claim-reward text, while the None state, which offers
		// navigation instead of a claim, gets the go-to-menu text.
		string getRewardText = StringTableManager.GetString(UIText.AchievementGetReward);
		this.uiGetRewardButton.SetOnLabel(getRewardText);
		this.uiGetRewardButton.SetOffLabel(getRewardText);
		this.uiGetRewardButton.SetNoneLabel(StringTableManager.GetString(UIText.AchievementGoMenu));		

		string rewardedTextString = StringTableManager.GetString(UIText.AchievementRewarded);
		this.uiRewarded.text = rewardedTextString;
	}	

	/// <summary>
	/// If the manager returns no achievement or one without desc, the row is hidden and returns
	/// before any label is written, so earlier contents remain underneath.
	/// </summary>
	public void SetItemData(AchievementType type, int index)
	{		
		this.achievement = AchievementManager.instance.GetAchievementAt(type, index);
		if( achievement == null || achievement.desc == null )
		{
			gameObject.SetActive(false);
			return;
		}

		this.UpdateRewardInfo();

		// 칭호.
		this.uiTitle.text = achievement.desc.achieveName;
		// 업적 설명.
		this.uiSubject.text = this.achievement.desc.achieveDisc;
		// A counter is appended only for goals above 1, with progress clamped to the goal; e.g. 7
		// done of a goal of 5 shows " (5/5)", and a goal of 1 shows no counter.
		if(1 < achievement.desc.achieveCondition)
		{
			int currentCount =  Mathf.Min(this.achievement.subjectedConditionCount, this.achievement.desc.achieveCondition);
			
			// Entries with achieveType 5 and achieveTap 2 never get the counter, even with a goal
			// above 1.
			if( !(achievement.desc.achieveType == 5 && achievement.desc.achieveTap == 2) )	//레벨
			{
				this.uiSubject.text += string.Format(" ({0}/{1})", currentCount, this.achievement.desc.achieveCondition);
			}				
		}
		// 달성했습니다.
		this.uiSubjectItemRewardedItemOnOff.state = this.achievement.isRewarded ? ButtonState.Off : ButtonState.On;
		
		// 보상받기 / 달성시 행동지침.
		this.uiGetRewardButton.state = this.achievement.isSubjected ? ButtonState.On : ButtonState.Off;

		// The final button state decides what a click does: On claims, Off only plays a cancel
		// sound, None offers to move elsewhere. An unmet achievement whose place equals the single
		// value tested here stays Off rather than offering navigation.
		if (this.achievement.isSubjected)
			this.uiGetRewardButton.state = ButtonState.On;
		else
		{
			if(this.achievement.desc.place == 134217765)
			{
				this.uiGetRewardButton.state = ButtonState.Off;
			}else
			{
				this.uiGetRewardButton.state = ButtonState.None;
			}
		}

		return;
	}

	//업적 보상 아이콘과 갯수를 갱신한다.
	private void UpdateRewardInfo()
	{
		// 업적 포인트.
		this.uiRewardAchievementPoint.text = string.Format("+{0}", this.achievement.desc.achievePoint);
		
		// 보상 아이콘 & 보상 갯수.
		RewardType rewardType = RewardType.None;
		int rewardIndex = 0; 
		int rewardValue = 0;		
		// GetReward fills type, index and value from the data. For equipment, monster, gene and
		// item rewards the index is looked up as a data id; for every other type the default
		// branch shows the index itself as the amount.
		AchieveDataManager.GetReward(this.achievement.desc, out rewardType, out rewardIndex, out rewardValue);		
		currentRewardType = rewardType;

		// A None reward hides both the icon and the count label.
		if(currentRewardType == RewardType.None)
		{
			this.uiRewardIcon.gameObject.SetActive(false);
			this.uiRewardValue.text = string.Empty;
			this.uiRewardValue.gameObject.SetActive(false);
			return;
		}
		
		this.uiRewardIcon.gameObject.SetActive(true);
		// The count label is reset and hidden first, so only the default branch leaves it visible;
		// e.g. a cost-type reward with rewardIndex 300 draws the cost icon and shows the text
		// "300".
		this.uiRewardValue.text = string.Empty;
		this.uiRewardValue.gameObject.SetActive(false);
		switch(currentRewardType)
		{
		case RewardType.Equipment:		this.uiRewardIcon.ShowIconAsEquipment(rewardIndex, true);break;		
		case RewardType.Monster:		this.uiRewardIcon.ShowIconAsMonster(rewardIndex, true, -1, rewardValue);break;
		case RewardType.Gene: 			this.uiRewardIcon.ShowIconAsGene(GeneDataManager.instance.GetGeneData(rewardIndex), rewardValue); break;
		case RewardType.Item:			this.uiRewardIcon.ShowIconAsItem(ItemManager.GetItem(rewardIndex), rewardValue);break;			
		default:						this.uiRewardIcon.ShowIconAsCost(currentRewardType, rewardIndex); this.uiRewardValue.text = string.Format("{0}", rewardIndex); this.uiRewardValue.gameObject.SetActive(true); break;
		}		
	}	

	/// <summary>
	/// Clears the icon art when the icon exists and drops the achievement; a later button press
	/// then only plays the cancel sound.
	/// </summary>
	public void UnsetItemData()
	{
		if(null != this.uiRewardIcon)
		{
			this.uiRewardIcon.ClearIllust();	
		}
		
		this.achievement = null;
	}

	/// <summary>
	/// Reads the button state that SetItemData left, so it only makes sense after SetItemData has
	/// run for the current achievement.
	/// </summary>
	private void OnGetRewardButtonPressed(GameObject go)
	{	
		if(null == this.achievement)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		
		//행동지침.
		if(this.uiGetRewardButton.state == ButtonState.None)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);			
			this.OnGotoDungeon();
			return;
		}
		
		//진행중.
		if(this.uiGetRewardButton.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);			
			return;
		}

		//달성
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// 우정P 맥스.
		if (currentRewardType == RewardType.FriendshipPoint && 10000 <= LordUserManager.instance.lordUser.friendShipPoint)
		{
			// With 10000 or more friendship points the request is not sent; a notice is shown
			// instead.
			AlarmManager.instance.AlarmClientMessage(ClientMessage.LordNoticeMaxFriendPointInGet);return;
		}
		
		// 스태미나 맥스.
		if (currentRewardType == RewardType.Stamina && 999 <= LordUserManager.instance.lordUser.stamina)
		{
			// Likewise the claim is blocked when stamina is already 999 or more.
			AlarmManager.instance.AlarmClientMessage(ClientMessage.LordNoticeMaxStaminaInGet);return;
		}
		
		// Only the managed id is sent; this method changes nothing on the row itself.
		NetworkManager.instance.SendReqAchievementReward(this.achievement.managedId);
	}
	
	/// <summary>
	/// Opens an OK/Cancel box; the move itself happens in OnConfirmMoveToMenu once the box reports
	/// a result.
	/// </summary>
	private void OnGotoDungeon()
	{
		MessageBoxData boxData = new MessageBoxData();
		boxData.messageText	= StringTableManager.GetString( ClientMessage.AchiveConfirmMoveMenu);		
		boxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		
		boxData.OnResultHandler += this.OnConfirmMoveToMenu;		
		MessageBoxManager.instance.RequestOpen(ref boxData);		
	}
	
	private void OnConfirmMoveToMenu(MessageBoxResult result)
	{
		//취소.
		if(result.resultType == MessageBoxResultType.Cancel)
		{
			// Cancel leaves everything as is; any other result proceeds with the move.
			return;
		}			
		
		AchieveData achieve = this.achievement.desc;
		if(achieve == null)
		{
			return;
		}		

		// The place value is cast straight to the menu enum; a value that matches no case leaves
		// the switch with nothing done and no notice.
		AchievementToMenuType menu = (AchievementToMenuType)achieve.place;
		switch(menu)
		{
		case AchievementToMenuType.NormalDungeon:
		case AchievementToMenuType.NormalDungeonMission1:
		case AchievementToMenuType.NormalDungeonMission2:
		case AchievementToMenuType.NormalDungeonMission3:
		case AchievementToMenuType.BossDungeon:		
			// Normal and boss dungeons both map to the Main mission and differ only by the
			// bossGame flag; the three mission entries map one to one to Sub00, Sub01 and Sub02.
			DungeonMissionType taskType = DungeonMissionType.None;
			if(menu == AchievementToMenuType.NormalDungeon)
			{
				taskType = DungeonMissionType.Main;
			}else if(menu == AchievementToMenuType.NormalDungeonMission1)	
			{
				taskType = DungeonMissionType.Sub00;
				
			}else if(menu == AchievementToMenuType.NormalDungeonMission2)	
			{
				taskType = DungeonMissionType.Sub01;
				
			}else if(menu == AchievementToMenuType.NormalDungeonMission3)	
			{				
				taskType = DungeonMissionType.Sub02;
				
			}else if(menu == AchievementToMenuType.BossDungeon)
			{
				taskType = DungeonMissionType.Main;			
			}		
			
			bool bossGame = (menu == AchievementToMenuType.BossDungeon) ? true : false;		
			// The chosen dungeon still goes through GoDungeon, which runs its own entry check
			// before moving.
			int dungeonID = GameRule.GetDungeonPossibleEnter(taskType, bossGame);
			this.GoDungeon(dungeonID);
			break;	
			
		case AchievementToMenuType.FriendMenu:
			// Most routes first check the menu lock that depends on dungeon progress and, when it
			// fails, show the same cannot-move notice and stay in the achievement window.
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Friend) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			FriendGUI window = (GUIManager.instance.OpenAndReturnWindow(WindowType.FriendInfo) as FriendGUI);
			window.SetBackMenu(FriendMenuTransferType.FriendMenuToLobby);
			break;	
		case AchievementToMenuType.HeroInventory:
			this.GoHeroInventory();
			break;	
			
		case AchievementToMenuType.LaboratoryMenu:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Laboratory) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			// Removing before adding keeps a single subscription if this route is chosen again
			// before the event fires; OnLaboratoryOpen closes the achievement window once the
			// laboratory reports it has opened.
			EventGenerator.instance.OnLaboratoryOpenComplete -= this.OnLaboratoryOpen;
			EventGenerator.instance.OnLaboratoryOpenComplete += this.OnLaboratoryOpen;
			
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			// The window is created through EventGenerator before OpenWindow, the same order used
			// for the other generated windows below.
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
			GUIManager.instance.OpenWindow(WindowType.LaboratoryGUI);
			break;
		case AchievementToMenuType.DailyDungeon:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			int dailyDungeonID = GameRule.instance.GetDailyDungeonIDAsPossibleAndFirst();
			// An id that Global reports as invalid stops the move with the notice, after the lock
			// check has already passed.
			if( Global.IsInvalidValue(dailyDungeonID) )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(dailyDungeonID);
			break;
			
		case AchievementToMenuType.LostIslandDungeon:	
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			// This region id is fixed in code, not looked up.
			int lostIslandID = 2048;
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(lostIslandID);
			break;
		case AchievementToMenuType.ExpeditionMenu:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Expedition) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Expedetion);
			GUIManager.instance.OpenWindow(WindowType.Expedetion);
			break;
		case AchievementToMenuType.LordMenu:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
			GUIManager.instance.OpenWindow(WindowType.LordMenu);
			break;
		case AchievementToMenuType.RegionDungeonList:
			// For this menu type achieveUnique is used as a region id; the HeroRecruit case uses
			// the same field as a recruit-data key.
			int regionID = achieve.achieveUnique;
			if( GameRule.CanRegionEnter(regionID) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regionID);
			break;
		case AchievementToMenuType.HeroRecruit:
			CreatureRecruit recruitData = CreatureRecruitManager.GetData(achieve.achieveUnique);
			// Missing recruit data or an invalid dungeon id on it stops with the notice.
			if( recruitData == null || Global.IsInvalidValue(recruitData.dungeon) )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			int recruitDungeonID = recruitData.dungeon;
			//피어
			if( recruitDungeonID == 161061270 )
			{
				this.GoDimeionsion();
				return;
			}else if( recruitDungeonID == 161061271 )
			{	//아릴트
				this.GoPVP();
				return;
			}else if( recruitDungeonID == 161061273 )
			{	//메론
				this.GoShop(ShopUITabMenu.Coin);
				return;
			}else if( recruitDungeonID == 161061272 )
			{	//엘레지온
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmGetAchive);
				return;
			}else if( recruitDungeonID == 4194560 )
			{	//요정신앙, 규정초월						
				AlarmManager.instance.AlarmClientMessage(recruitData.recruit);
				return;
			}else if( recruitDungeonID == 161061267 )
			{	//캐일모
				string message = string.Empty;
				// Without a valid event code the alarm is sent with an empty message. Otherwise
				// the event's start and end are shifted by the time-zone offset in minutes, e.g.
				// an offset of 540 turns a 00:00 start into 09:00, and formatted with the title.
				if( Global.IsValidValue(recruitData.eventCode) )
				{
					EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfoAtCode(recruitData.eventCode);
					
					int timeZoneGap = UtilFunc.GetGameTimeZoneOffset();
					System.DateTime startDay = eventInfo.startDay.AddMinutes(timeZoneGap);
					System.DateTime endDay = eventInfo.endDay.AddMinutes(timeZoneGap);
		
					// The language enum's integer value indexes eventTitle, so the title array
					// must follow that enum's order.
					int lang =  (int)GameConfig.instance.language;
					message = string.Format(StringTableManager.GetString(UIText.RecruitEvent), eventInfo.eventTitle[lang], startDay, endDay);
				}
				
				AlarmManager.instance.AlarmClientMessage(message);
				return;
			}else if( recruitDungeonID == 161061266 )
			{	//마이아
				AlarmManager.instance.AlarmClientMessage(recruitData.recruit);
				return;
			}
			
			// Every other recruit dungeon goes through the normal entry check in GoDungeon.
			this.GoDungeon(recruitDungeonID);
			break;
		case AchievementToMenuType.ShopTabEquipment:
		case AchievementToMenuType.ShopTabCoin:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			// Both shop entries share one lock; only the tab differs.
			ShopUITabMenu targetMenu = ShopUITabMenu.None;
			if( menu == AchievementToMenuType.ShopTabEquipment)
			{
				targetMenu = ShopUITabMenu.Equip;
			}else if( menu == AchievementToMenuType.ShopTabCoin)
			{
				targetMenu = ShopUITabMenu.Coin;
			}			
			
			GoShop(targetMenu);
			break;
		case AchievementToMenuType.OptionETC:
			// This route has no lock check: it closes the achievement window, shows the main lobby
			// and opens the option window on its Misc tab.
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.OptionJP);
			OptionJPGUI optionGUI = (GUIManager.instance.GetWindow(WindowType.OptionJP) as OptionJPGUI);
			optionGUI.OpenWindow(OptionTabPageType.Misc);
			break;
		case AchievementToMenuType.EquipmentInventory:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
			EquipmentMenuGUI equipMenuGUI = (GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI);
			equipMenuGUI.UpdateDisplay(EquipmentMenuTransferType.FromLobbyToEquipMenu);
			break;
		case AchievementToMenuType.MonsterInventory:
			// Monster inventory also opens without a lock check, starting the inventory as the
			// monster kind with its back target set to the lobby.
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryMonster);
			InventoryMonsterGUI invenMonster = (GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI);
			invenMonster.Init(InventoryKind.Monster, 1);
			invenMonster.SetBackMenu(MonsterInventoryTransferMenuType.MonsterInventoryToLobby);
			invenMonster.OpenInventory();
			break;			
		case AchievementToMenuType.PotentialMenu:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.PotentailGradeUP) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			// The potential menu has its own lock but lands in the same hero inventory as the
			// HeroInventory route.
			this.GoHeroInventory();
			break;
			
		case AchievementToMenuType.DimensionMenu:
			GoDimeionsion();
			break;
		case AchievementToMenuType.PVPMenu:
			GoPVP();
			break;
		case AchievementToMenuType.InfinityDungeon:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.InfinityDungeon) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			// The move waits for the schedule update; OnInfinityDungeonEvent finishes it, and the
			// achievement window stays open until that event arrives.
			EventGenerator.instance.OnInfinityDungeonEvent -= this.OnInfinityDungeonEvent;
			EventGenerator.instance.OnInfinityDungeonEvent += this.OnInfinityDungeonEvent;
			
			DungeonInfinityManager.instance.UpdateInfinityDungeonSchedule();
			break;
		case AchievementToMenuType.GuildLobby:
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Guild) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
			break;
		case AchievementToMenuType.GuildRaid:
			
			// Guild raid needs the guild lock cleared and the user's guild state equal to
			// Guild_Succeed.
			if( (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Guild) == false) || (GuildSystemManager.instance.guilduserinfo.guildState != GuildState.Guild_Succeed) )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1024);
			break;
		case AchievementToMenuType.DefenseDungeon:
			// The defense dungeon is gated by the guild lock as well.
			if( GameRule.CanOpenMenuByDungeonClear(MenuLockType.Guild) == false )
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
				return;
			}
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			GUIManager.instance.OpenWindow(WindowType.DefenseList);
			break;
		}
	}
	
	/// <summary>
	/// Shared by the HeroInventory and PotentialMenu routes; it checks no lock itself, so a caller
	/// that needs one tests it first.
	/// </summary>
	private void GoHeroInventory()
	{
		GUIManager.instance.CloseWindow(WindowType.Achievement);
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreature);
		InventoryCreatureGUI invenGUI = (GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI);
		invenGUI.Init(InventoryKind.Player, 1);
		invenGUI.OpenInventory();
	}
	
	private void GoDungeon(int dungeonID)
	{
		// Opens the dungeon list for the dungeon's region rather than the dungeon itself; on
		// failure the achievement window stays open.
		bool possibleEnter = GameRule.PossibleEnterDungeon(dungeonID);			
		if( possibleEnter == false )
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);	
			
			return;
		}				
						
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);		
		GUIManager.instance.CloseWindow(WindowType.Achievement);		
		DungeonData data2 = DungeonDataManager.GetData(dungeonID);			
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(data2.regionId);		
	}
	
	/// <summary>
	/// Unlike most routes, the achievement window stays open until OnEventStartDimensionBreak
	/// receives the start result.
	/// </summary>
	private void GoDimeionsion()
	{
		bool enterAble = GameRule.CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak);
		if( enterAble == false)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
			return;
		}
		
		EventGenerator.instance.OnDimensionBreakNetworkEvent -= this.OnEventStartDimensionBreak;
		EventGenerator.instance.OnDimensionBreakNetworkEvent += this.OnEventStartDimensionBreak;	
		DimensionBreakManager.instance.OnEnterDungeonList(1280);		
	}
	
	private void GoPVP()
	{
		bool enterAble = GameRule.CanOpenMenuByDungeonClear(MenuLockType.PVP);
		if( enterAble == false )
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
			return;
		}
		
		GUIManager.instance.CloseWindow(WindowType.Achievement);
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
		GUIManager.instance.OpenWindow(WindowType.PVP);
	}

	/// <summary>
	/// Sets the tab and requests shop data; the achievement window closes in OnShopOpenComplete. No
	/// lock is checked here, so the HeroRecruit coin-shop path reaches the shop without the shop
	/// lock test.
	/// </summary>
	private void GoShop(ShopUITabMenu tab)
	{
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
		
		ShopManager.instance.SetOpenUITab(tab);
		NetworkManager.instance.SendShopDataList();
		EventGenerator.instance.OnShopOpenComplete -= this.OnShopOpenComplete;
		EventGenerator.instance.OnShopOpenComplete += this.OnShopOpenComplete;
	}

	/// <summary>
	/// The handler removes itself on any event, so an event other than the two start results ends
	/// the wait with nothing done.
	/// </summary>
	private void OnEventStartDimensionBreak(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
	{
		if(null != EventGenerator.instance)
		{
			EventGenerator.instance.OnDimensionBreakNetworkEvent -= this.OnEventStartDimensionBreak;	
		}
		
		if(eventType != DimensionBreakNetworkEventType.StartDimensionBreak && 	eventType != DimensionBreakNetworkEventType.StartDimensionBreakFailed)
		{
			return;
		}
		
		if(eventType == DimensionBreakNetworkEventType.StartDimensionBreak)
		{
			GUIManager.instance.CloseWindow(WindowType.Achievement);
			SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1280);
		}else
		{
			// A failed start shows the server message for the matching request with the returned
			// error code.
			AlarmManager.instance.AlarmServerMessage("REQ_STAGE_MATCHING", errorCode);
		}				
	}
	
	/// <summary>
	/// Records MainLobby as the shop's previous window after closing the achievement window.
	/// </summary>
	private void OnShopOpenComplete()
	{
		if(null != EventGenerator.instance)
		{
			EventGenerator.instance.OnShopOpenComplete -= this.OnShopOpenComplete;
		}

		GUIManager.instance.CloseWindow(WindowType.Achievement);
		ShopTopInfoGUI shopInfoGUI = (GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI);
		shopInfoGUI.previousOpenWindowType = WindowType.MainLobby;
	}
	
	/// <summary>
	/// Mirrors OnShopOpenComplete for the laboratory: close the achievement window and record
	/// MainLobby as the previous window.
	/// </summary>
	private void OnLaboratoryOpen()
	{
		if(null != EventGenerator.instance)
		{
			EventGenerator.instance.OnLaboratoryOpenComplete -= this.OnLaboratoryOpen;
		}
		
		GUIManager.instance.CloseWindow(WindowType.Achievement);
		LaboratoryTopInfoGUI gui = (GUIManager.instance.GetWindow(WindowType.LaborartoryTopMenu) as LaboratoryTopInfoGUI);
		gui.previousOpenWindowType = WindowType.MainLobby;
	}
	
	/// <summary>
	/// The achievement window closes for every event. Only EnterInfinityDungeonRegion with canEnter
	/// set opens a region, and EnterPreventByNotUpdate shows its notice only when isShowAlram is
	/// true.
	/// </summary>
	private void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
	{
		if(null != EventGenerator.instance)
		{
			EventGenerator.instance.OnInfinityDungeonEvent -= this.OnInfinityDungeonEvent;
		}
		
		GUIManager.instance.CloseWindow(WindowType.Achievement);
		if(dungeonEvent == InfinityDungeonEvent.EnterInfinityDungeonRegion)
		{
			if(DungeonInfinityManager.instance.canEnter == false)
			{
				return;
			}
			
			List<RegionData> regions = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.InfinityDungeon, true);
			
			// The first region of the infinity-dungeon group is the one entered.
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regions[0].regionId);
		}else if(dungeonEvent == InfinityDungeonEvent.EnterPreventByNotUpdate && isShowAlram == true)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityCannotUpdate);
		}		
	}
}
