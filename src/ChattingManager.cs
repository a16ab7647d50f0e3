/*
 * Singleton that stores chat text per tab for display and keeps received chat packets per tab so
 * that clicked links can find their source. It also turns game events into outgoing chat notices.
 * Its constructor subscribes to EventGenerator and loads the block list, so all of this starts as
 * soon as the singleton is first used. Incoming text flows from UpdateChattingText to
 * EventGenerator.UpdateChattingAdd to OnChattingEvent, which is where the display queues grow;
 * views then read them through GetText or GetTextAtLast. Guild notice events are kept in fields so
 * that a later channel-join callback can send the matching message.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System;

public class ChattingManager
{
	private static readonly ChattingManager _instance = new ChattingManager();
	public static ChattingManager instance
	{
		get { return ChattingManager._instance; }
	}

	/// <summary>
	/// After this many connection failures, one reconnect notice is shown and the count starts
	/// again.
	/// </summary>
	private const int connectFailCountMax = 5;

	/// <summary>
	/// One display line with an optional server time; when a time is present, GetAllText adds an
	/// elapsed-time suffix.
	/// </summary>
	public class ChatData
	{
		public string text;
		public DateTime? dateTime;

		public ChatData(string text, DateTime? dateTime)
		{
			this.text = text;
			this.dateTime = dateTime;
		}
	}

	/// <summary>
	/// Display text per tab, indexed by (int)ChatTabType; the constructor creates three queues.
	/// </summary>
	private List<Queue<ChatData>> chatTexts = new List<Queue<ChatData>>();

	/// <summary>
	/// Latest entry per tab, replaced on each add and read by GetTextAtLast.
	/// </summary>
	private ChatData[] lastChat = {
		new ChatData(string.Empty, null),
		new ChatData(string.Empty, null),
		new ChatData(string.Empty, null)
	};

	/// <summary>
	/// Raw packets per tab, kept so OpenPopupAsLink can look them up; three queues, like chatTexts.
	/// </summary>
	private List<Queue<ChatPacket_ChatInfo>> receiveMessageList = new List<Queue<ChatPacket_ChatInfo>>();

	private int connectFailCount = 0;
	
	/// for GuildNotice
	private GuildEvent currentEventType = GuildEvent.None;
	/// <summary>
	/// Set by OnGuildNoticeEvent and read later by OnChattingJoinWhenGuildJoin, after the channel
	/// join.
	/// </summary>
	private GuildReserveEventData	currentGuildEventData;
	/// <summary>
	/// Fallback guild index used when GuildSystemManager has no valid guildID; UpdateChattingText
	/// also treats it as the player's own guild.
	/// </summary>
	public long guild_idx_temp = 0;
	public string guild_name_temp;

	/// <summary>
	/// Runs once, when the static instance is built; none of these handlers is detached here.
	/// </summary>
	private ChattingManager()
	{
		EventGenerator.instance.OnChattingAdd += OnChattingEvent;
		EventGenerator.instance.OnChattingChanelChange += OnChattingChanelChnage;
		EventGenerator.instance.OnEquipGoodsGet += OnEquipGoodsGet;
		EventGenerator.instance.OnRebirthMaxAlram += OnRebirthMaxAlram;
		EventGenerator.instance.OnFriend += UpdateFriend;
		EventGenerator.instance.OnDungeonClearAlram += OnDungeonClearAlram;
		EventGenerator.instance.OnCreatureLevelUP += OnCreatureLevelUP;
		EventGenerator.instance.OnGuildNoticeEvent += OnGuildNoticeEvent;
		EventGenerator.instance.OnChattingGuildNewAlram += OnChattingGuildNewAlram;
		EventGenerator.instance.OnLordLevelupAlarm += OnLordLevelupAlarm;

		for(int i = 0; i < 3; ++i)
		{
			chatTexts.Add(new Queue<ChatData>());
		}

		for(int i = 0; i < 3; ++i)
		{
			receiveMessageList.Add(new Queue<ChatPacket_ChatInfo>());
		}
		currentEventType = GuildEvent.None;
		LoadChattingBlock();

	}

	public void Init()
	{
		foreach(Queue<ChatData> messages in chatTexts)
		{
			messages.Clear();
		}

		// Only the display queues are cleared; received packets and the block list are kept.
		last_chat_read_idx = 0;
	}

	private string GetAllText(ChatTabType tabType, bool isRemoveLastSpacing = true)
	{
		// Returns empty unless all three tab queues exist.
		if(chatTexts == null || chatTexts.Count < 3) return string.Empty;

		StringBuilder builder = new StringBuilder();
		int i = 0;
		foreach(ChatData text in chatTexts[(int)tabType])
		{
			++i;

			string chatText = string.Empty;
			// A line with a time gets the elapsed time appended in small grey NGUI markup, after
			// shifting the time by the local UTC offset in minutes.
			if(text.dateTime != null && Global.IsValidValue(text.text))
			{
				DateTime date = text.dateTime.Value;
				date = date.AddMinutes(UtilFunc.GetUtcOffset());
				chatText = string.Format("{0}  [7D7873][sub]({1})[/sub][-]", text.text, GameRule.instance.GetElapsedTimeString(date));
			}
			else
			{
				chatText = text.text;
			}

			// The last line is appended without a line break; with entries A and B the result is
			// A, a newline, then B.
			if(chatTexts[(int)tabType].Count == i)
			{
				builder.Append(chatText);
			}
			else
			{
				builder.AppendLine(chatText);
			}
		}
		
		return builder.ToString();
	}

	public long last_chat_read_idx = 0;

	public string GetText(ChatTabType tabType)
	{
		if(chatTexts != null &&  chatTexts[(int)tabType].Count > 0)
		{
			return GetAllText(tabType, true);
		}
		else
		{
			return string.Empty;
		}
	}

	public string GetTextAtLast(ChatTabType tabType)
	{
		// Returns text only once the tab holds more than three entries; with three or fewer it
		// returns empty.
		if(chatTexts != null && chatTexts[(int)tabType].Count > 3)
		{
			if(lastChat[(int)tabType] != null && Global.IsValidValue(lastChat[(int)tabType].text))
			{
				// The latest entry's text is split and its final piece is returned.
				string[] splits = lastChat[(int)tabType].text.Split(new char[10], StringSplitOptions.RemoveEmptyEntries);
				return splits[splits.Length-1];
			}
		}
		return string.Empty;
	}

	public void UpdateChattingText(string chatLog, ChatPacket_ChatInfo packet, ChatTabType type = ChatTabType.None, DateTime? chatTime = null)
	{
		if(receiveMessageList == null) return;
		if(receiveMessageList.Count != 3) return;

		// A message with no packet uses the given tab, while a packet carries its own tab.
		ChatTabType chatType = packet == null? type : packet.tab_type;

		bool isGuildMember = false;
		// A packet counts as the player's own guild when its guild index matches the current guild
		// or the temporary one, and only while a guild ID is set.
		if(packet != null && GuildSystemManager.instance.guildID != -1)
		{
			if(packet.guild_idx == GuildSystemManager.instance.guildID || packet.guild_idx ==instance.guild_idx_temp)
			{
				isGuildMember = true;
			}
		}
	
		// With chattingWithGuild on, own-guild packets on the common tab are dropped unless they
		// are Normal or GuildEvent. Guild-tab packets other than history are also copied into
		// display queue 0 along with their time.
		if(isGuildMember && GameConfig.instance.chattingWithGuild && packet != null)
		{
			if(chatType == ChatTabType.Common)
			{
				if(packet.type != ChatType.Normal && packet.type != ChatType.GuildEvent)
				{
					return;
				}
			}
			else if(chatType == ChatTabType.Guild)
			{
				if(packet.type != ChatType.GuildHistory)
				{
					Queue<ChatData> messages = chatTexts[0];
					if(messages.Count >= 100)
						messages.Dequeue();
					messages.Enqueue(new ChatData(chatLog, chatTime));
					lastChat[0] = new ChatData(chatLog, chatTime);
				}
			}
		}
		else if(packet != null && !isGuildMember && chatType == ChatTabType.Guild)
		{
			// A guild-tab packet from outside the player's guild stops here, before it is stored
			// or raised as an event.
			return;
		}

		if(chatType == ChatTabType.Common || chatType == ChatTabType.Guild)
		{
			int msgTabType = (int)chatType;

			if((int)chatType == (int)ChatTabType.Common)
			{
				// Common packets are stored under whichever tab GameRule currently maps common
				// chat to.
				msgTabType = (int)GameRule.GetChattingCommonTabType();
			}
			
			// The queue is trimmed before the add using a greater-than test, so it can reach 101
			// packets.
			if(receiveMessageList[msgTabType].Count > 100)
			{
				receiveMessageList[msgTabType].Dequeue();
			}
			
			if(packet != null)
			{
				receiveMessageList[msgTabType].Enqueue(packet);
			}
		}

		// History packets keep their time and raise no guild alarm. Other packets are sent without
		// a time, and only messages with no packet skip the alarm.
		if(packet != null && packet.type == ChatType.GuildHistory)
		{
			EventGenerator.instance.UpdateChattingAdd(chatLog, chatType, true, chatTime);
		}
		else
		{
			EventGenerator.instance.UpdateChattingAdd(chatLog, chatType, packet == null ? true : false);
		}
	}

	public void ResponseError(ChattingErrorType type)
	{
		string str = string.Empty;

		switch(type)
		{
		case ChattingErrorType.ServerConnectFail:
			str = StringTableManager.GetString(ClientMessage.ChattingTryReconnect);

			// Failures one to four show nothing; the fifth shows the reconnect text and resets the
			// count to zero, so the tenth shows it again.
			connectFailCount++;
			if(connectFailCount == connectFailCountMax)
			{
				UpdateChattingText(str, null);
				connectFailCount = 0;
			}
			break;

		case ChattingErrorType.ChannelJoinFail:
			break;

		case ChattingErrorType.ChattingFail:
			str = StringTableManager.GetString(ClientMessage.ChattingSendFailMessage);
			UpdateChattingText(str, null);
			break;
		}
	}

	public void EnqueueMessage(ChatPacket_Chat chat)
	{
	}

	public void DequeueMessage(ChatPacket_Chat chat)
	{
		if(!chat.from_who.Equals(LordUserManager.instance.lordUser.nickName))
		{
			return;
		}
	}

	private void OnChattingEvent(string str, ChatTabType tabType, bool ignoreAlram, DateTime? dateTime)
	{ // 실제 텍스트가 쌓이는 부분 
		// Empty text is dropped before any queue changes.
		if(string.IsNullOrEmpty(str)) return;

		if(tabType == ChatTabType.Common)
		{
			// Common text is stored under whichever tab GameRule currently maps common chat to.
			tabType = GameRule.GetChattingCommonTabType();
		}

		Queue<ChatData> messages = chatTexts[(int)tabType];
		// The oldest line is dropped first, so each tab keeps at most 100 lines.
		if(messages.Count >= 100)
			messages.Dequeue();

		messages.Enqueue(new ChatData(str, dateTime));
		lastChat[(int)tabType] = new ChatData(str, dateTime);
		
		// Guild lines raise the new-guild-chat flag unless the alarm is suppressed or the chat
		// window reports that guild chat is already being read.
		if(!ignoreAlram && tabType == ChatTabType.Guild)
		{
			ChattingPopupGUI window = GUIManager.instance.GetWindow(WindowType.Chatting) as ChattingPopupGUI;
			if(window != null && window.IsReadGuildChat())
			{
				return;
			}
			EventGenerator.instance.UpdateChattingGuildNewAlram(true);
		}
	}

	private void OnEquipGoodsGet(EquipGoodsGetType eventType, long instanceID, int shopDataID = -1)
	{
		// Equipment is announced only if it is still found in the inventory.
		if(Global.IsInvalidValue(instanceID)) return;
		InventoryEquipmentData data = InventoryEquipmentManager.instance.GetItem(instanceID);
		if(data == null) return;
		
		NetworkManager.instance.ChattingSendEquipment(data, eventType, shopDataID);
	}

	private void OnRebirthMaxAlram(int heroDataID)
	{
		if(Global.IsInvalidValue(heroDataID)) return;
		NetworkManager.instance.ChattingSendRebirth(heroDataID);
	}

	private void OnDungeonClearAlram(DungeonType type)
	{
		if(DungeonInfinityManager.instance.isExistDawnHell() == true)
		{ // 신지평 때는 3개 뿌림 
			if(type != DungeonType.InfinityNormalBoss && type != DungeonType.InfinityHardBoss && type != DungeonType.InfinityHellBoss) 
			{
				return;
			}
		}
		else
		{ // 신지평 전이면 2개 뿌림 
			if(type != DungeonType.InfinityNormalBoss && type != DungeonType.InfinityHardBoss) 
			{
				return;
			}
		}
		
		NetworkManager.instance.ChattingSendDungeonClear(type);
	}

	private void OnCreatureLevelUP(int creatureID, int beforeLevel, int afterLevel)
	{
		// A notice is sent only when the level rises and the new level equals
		// GameRule.GetMaxLevelAsRebirth(4).
		if(beforeLevel >= afterLevel)
		{
			return;
		}

		if(GameRule.GetMaxLevelAsRebirth(4) != afterLevel) return;

		NetworkManager.instance.ChattingSendCreatureLevelUP(creatureID);
	}

	private void OnChattingJoinWhenGuildJoin()
	{
		// The handler unsubscribes first, so each subscription sends at most one notice.
		EventGenerator.instance.OnChattingJoinWhenGuildJoin -= OnChattingJoinWhenGuildJoin;
		// Joining sends the target name from the saved event data, while joined sends
		// guild_name_temp.
		if(currentEventType == GuildEvent.GuildJoinning)
		{
			NetworkManager.instance.ChattingSendGuildEvent(currentEventType , currentGuildEventData.targetname );
		}
		else if(currentEventType == GuildEvent.GuildJoined)
		{		
			NetworkManager.instance.ChattingSendGuildEvent(currentEventType , guild_name_temp );
		}
	}

	private void OnGuildNoticeEvent(GuildEvent eventType, GuildReserveEventData eventData)
	{
		// These are kept so OnChattingJoinWhenGuildJoin can read them when the join callback
		// fires.
		currentEventType = eventType;
		currentGuildEventData = eventData;
		if(currentEventType == GuildEvent.Create || currentEventType == GuildEvent.GuildJoinning || currentEventType == GuildEvent.GuildJoined)
		{ // 가입하거나 길드를 만들면 길드 채팅에 접속 
			if(NetworkManager.instance.isReadyChatting() == false)
			{
				return;
			}
			
			// 길드 가입시 그 길드가 NEW표현.
			if(currentEventType == GuildEvent.GuildJoined)
			{
				EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuild, true); 
			}
			
			// The join notices wait for the channel-join callback, whereas Create sends its notice
			// right after the join request below.
			if(currentEventType == GuildEvent.GuildJoinning || currentEventType == GuildEvent.GuildJoined)
			{
				EventGenerator.instance.OnChattingJoinWhenGuildJoin += OnChattingJoinWhenGuildJoin;
			}

			// Falls back to guild_idx_temp when guildID is not valid; the index is narrowed to int
			// to serve as the channel number.
			long guild_idx = (Global.IsValidValue(GuildSystemManager.instance.guildID) ? GuildSystemManager.instance.guildID : guild_idx_temp);
			NetworkManager.instance.ChattingChannelJoin((int)guild_idx, ChatTabType.Guild);

			if(currentEventType == GuildEvent.Create)
			{
				NetworkManager.instance.ChattingSendGuildEvent(eventType , eventData.guildname );
			}
		}else if(currentEventType == GuildEvent.Disband ) { // 해산하면 접속 종료 
			if(NetworkManager.instance.isReadyChatting() == false)
			{
				return;
			}

			NetworkManager.instance.ChattingChannelLevae(ChatTabType.Guild);
		}else if(currentEventType == GuildEvent.GuildOut ) {
			if(NetworkManager.instance.isReadyChatting() == false)
			{
				return;
			}
			NetworkManager.instance.ChattingChannelLevae(ChatTabType.Guild);
		} else if(currentEventType == GuildEvent.GuildEliminated) {
			// The eliminated notice is shown locally before the readiness check, so it appears
			// even when chat is not ready.
			instance.UpdateChattingText(StringTableManager.GetString(ClientMessage.ChatGuildEliminatted), null);

			if(NetworkManager.instance.isReadyChatting() == false)
			{
				return;
			}
			NetworkManager.instance.ChattingChannelLevae(ChatTabType.Guild);
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuild, true);
		}else if(currentEventType == GuildEvent.GuildMasterTakeover) {
			if(NetworkManager.instance.isReadyChatting() == false)
			{
				return;
			}
			NetworkManager.instance.ChattingSendGuildEvent(eventType , eventData.targetname );
		} else {
			if(NetworkManager.instance.isReadyChatting() == false)
			{
				return;
			}
			// Any other guild event is sent with its target name once chat is ready.
			NetworkManager.instance.ChattingSendGuildEvent(eventType, eventData.targetname);
		}
	}

	private void OnLordLevelupAlarm(int afterLevel)
	{
		// Every lord level-up is sent; there is no filtering here.
		NetworkManager.instance.ChattingSendLordLevelup(afterLevel);
	}

	private void OnChattingChanelChnage(ChatTabType type)
	{
	}
	

	public void OpenPopupAsLink(ChatType type, long instanceID, string random, ChatTabType tabType)
	{
		// The packet queues are scanned from this tab's index up to max.
		int index = (int)tabType;

		int max = GameConfig.instance.chattingWithGuild? 1 : (int)tabType+1;

		// max is raised to at least the number of packet queues.
		max = Math.Max(max, receiveMessageList.Count);
		
		switch(type)
		{
		case ChatType.Message:	
		{
			// Clicking a link to oneself opens nothing.
			if(instanceID == LordUserManager.instance.lordData.lordID) return;
			List<ChatPacket_ChatInfo> listData = new List<ChatPacket_ChatInfo>();
			for(int i = index; i < max; ++i)
			{
				foreach(ChatPacket_ChatInfo data in receiveMessageList[i])
				{
					if(data.type != ChatType.Normal) continue;
					if(instanceID != data.instanceId) continue;
					listData.Add(data);
				}
			}
			if(listData.Count == 0)
			{
				listData.Clear();
				return;
			}
			// Matches are collected oldest first within each queue, so after the reverse, element
			// 0 is the last match found: the newest in the last queue scanned that had one.
			listData.Reverse();
			ChatPacket_Lord chatLord = UtilFunc.JsonDeserialize<ChatPacket_Lord>(listData[0].json_data);
			InventoryCreatureData lordCreature = null;
			if(chatLord.creatureData != null)
			{
				lordCreature = new InventoryCreatureData(chatLord.creatureData, LordType.Creature);
			}

			bool isGM = listData[0].isGM;

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.FriendRequestPopup);
			
			FriendRequestPopupGUI window  = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;
			SoundManager.PlayTouchSound(UITouchSoundType.Popup);
			window.UpdateDisplay(lordCreature, listData[0].instanceId, chatLord.lord_nick, chatLord.lord_level,isGM);
			listData.Clear();
			break;
		}
		case ChatType.Equipment:
			for(int i = index; i < max; ++i)
			{
				foreach(ChatPacket_ChatInfo data in receiveMessageList[i])
				{
					if(data.type != type) continue;
					// Equipment links match on the random token first, then on the instance ID
					// inside the packet's JSON.
					if(!random.Equals(data.random)) continue;
					
					ChatPacket_Equipment equipment = UtilFunc.JsonDeserialize<ChatPacket_Equipment>(data.json_data);
					InventoryEquipmentData itemInventoryEquipment = equipment.equipData;
					if(itemInventoryEquipment == null) continue;
					if(instanceID != equipment.instanceID) continue;

					EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);

					EquipmentInfoPopupGUI window  = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
					SoundManager.PlayTouchSound(UITouchSoundType.Popup);
					window.UpdateDisplay(itemInventoryEquipment);

					break;
				}
			}
			break;
			
		case ChatType.Rebirth:					//환생 시 소화가능한 최대 레벨에 도달하였을 때
		case ChatType.DungeonClear:				//던전클리어 보상 xx단계 클리어
		case ChatType.CreatureLevelUP:			//크리쳐 업그레이드 레벨 연동
		case ChatType.LordLevelUP:				//로드 레벨업
		{
			// These notice types open the same lord popup as plain messages and are matched by
			// packet type and sender.
			if(instanceID == LordUserManager.instance.lordData.lordID) return;
			List<ChatPacket_ChatInfo> listData = new List<ChatPacket_ChatInfo>();
			for(int i = index; i < max; ++i)
			{
				foreach(ChatPacket_ChatInfo data in receiveMessageList[i])
				{
					if(data.type != type) continue;
					if(instanceID != data.instanceId) continue;
					listData.Add(data);
				}
			}
			if(listData.Count == 0)
			{
				listData.Clear();
				return;
			}
			listData.Reverse();
			ChatPacket_Lord chatLord = UtilFunc.JsonDeserialize<ChatPacket_Lord>(listData[0].json_data);
			InventoryCreatureData lordCreature = null;
			if(chatLord.creatureData != null)
			{
				lordCreature = new InventoryCreatureData(chatLord.creatureData, LordType.Creature);
			}
			bool isGM = listData[0].isGM;

			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.FriendRequestPopup);
			
			FriendRequestPopupGUI window  = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;
			SoundManager.PlayTouchSound(UITouchSoundType.Popup);
			window.UpdateDisplay(lordCreature, listData[0].instanceId, chatLord.lord_nick, chatLord.lord_level, isGM);
			listData.Clear();
			break;
		}
		}
	}

	private void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
	}

	private Dictionary<long, string> blockList = new Dictionary<long, string>();

	private void LoadChattingBlock()
	{
		blockList.Clear();
		// The block list is saved as JSON, mapping lord ID to name, under this option file.
		string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingBlock");
		string savedata = ES2.Exists(path)? ES2.Load<string>(path) : string.Empty;
		if(string.IsNullOrEmpty(savedata)) return;
		// The loaded dictionary replaces the current one outright.
		blockList = UtilFunc.JsonDeserialize<Dictionary<long, string>>(savedata);
	}
	
	public void ChattingBlock(bool isBlock, long lordID, string lordName)
	{
		// Unblocking while the list is empty does nothing and shows no message.
		if(!isBlock && blockList.Count == 0) return;
		if(isBlock)
		{
			// Dictionary.Add throws if the lord is already in the list.
			blockList.Add(lordID, lordName);
			string str = string.Format(StringTableManager.GetString(ClientMessage.ChattingBlockUser), lordName);
			UpdateChattingText(str, null);
		}
		else
		{
			// Removing an unknown lord ID changes nothing, but the unblock text is still posted
			// and the list is still saved.
			blockList.Remove(lordID);
			string str = string.Format(StringTableManager.GetString(ClientMessage.ChattingUnBlockUser), lordName);
			UpdateChattingText(str, null);
		}
		// The whole list is rewritten after every change.
		string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingBlock");
		string file = UtilFunc.JsonSerialize(blockList);
		ES2.Save<string>(file, path);
	}
	
	public bool IsContainBlockUser(long lordID)
	{
		return blockList.ContainsKey(lordID);
	}
	
	private void OnChattingGuildNewAlram(bool isNew)
	{
		// Stores the new-guild-chat flag in GameConfig.
		GameConfig.instance.chattingGuildAlarm = isNew;
	}
}
