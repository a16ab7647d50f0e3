/*
 * Plain data classes for the chat channel: request payloads for login and for joining or leaving a
 * room, message payloads that carry chat text or attached equipment, soul gear and lord data, and
 * result classes that share ERROR and ERROR_MSG through ChatResult_Base. They hold fields only and
 * have no behavior.
 */
using UnityEngine;
class ChatPacket_Login
{
	public string access_code = string.Empty;
	public long lord_idx;
}

class ChatPacket_JoinRoom
{
	public int room_no;
	public long lrd;
}

class ChatPacket_LeaveRoom {}

public class ChatPacket_Chat
{
	public string from_who = string.Empty;
	public string socket_id = string.Empty;
	public string chat_msg = string.Empty;
	public string chat_time = string.Empty;
	public string chat_idx = string.Empty;
	/// <summary>
	/// Defaults to -1, not 0, so an instance whose permission is never assigned reads -1.
	/// </summary>
	public short user_permission = -1;
}

public class ChatPacket_ChatInfo
{
	public ChatType type;
	public bool isGM;
	public ChatTabType tab_type;
	public long guild_idx;
	public string json_data = string.Empty;
	public string chat_msg = string.Empty;
	public long instanceId = -1;
	public string random = string.Empty;
	public GuildEvent guild_event = GuildEvent.None;
	/// <summary>
	/// Starts at -3 rather than the zero default, and code reading it sees -3 until it is assigned.
	/// </summary>
	public int is_master = -3;
}

public class ChatPacket_Equipment
{
	public InventoryEquipmentData equipData;
	public EquipGoodsGetType getType = EquipGoodsGetType.None;
	public int getDungeonID = -1;
	public int getRegionID = -1;
	public int shopDataID = -1;
	public long instanceID = -1;
}

public class ChatPacket_SoulGear
{
	public InventorySoulGearData soulGearData;
	public SoulGearGoodsGetType getType = SoulGearGoodsGetType.None;
	public long instanceID = -1;
	public int dataID = -1;
}

public class ChatPacket_Lord
{
	public string lord_nick = string.Empty;
	public int lord_level = -1;
	public CreatureInfo creatureData;
}

class ChatPacket_JoinMessage
{
	public string nick_name;
}

class ChatPacket_LeaveMessage
{
	public string nick_name;
}

/// <summary>
/// Base for the chat results; ChatResult_JoinRoom, ChatResult_LeaveRoom and ChatResult_Error add
/// nothing to it, so they differ only by type.
/// </summary>
class ChatResult_Base
{
	public int ERROR;
	public string ERROR_MSG;
}

class ChatResult_Login : ChatResult_Base
{
	public string nick_name;
}

class ChatResult_JoinRoom : ChatResult_Base
{
}

class ChatResult_LeaveRoom : ChatResult_Base
{
}

class ChatResult_Error : ChatResult_Base {}

public class ChatPacket_Alert
{
	public long lord_idx;
	public int cmd;
	public string data;
	public string message;
}
