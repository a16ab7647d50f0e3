/*
 * Request packets for event coin tables and info, equipment locking and connection info. Each
 * constructor sets the inherited CMD to the command name, and the public fields carry that
 * request's parameters.
 */
namespace Protocols
{
	public class Packet_GET_EVENT_COIN_EVENT_TABLE : PacketAuth
	{
		public Packet_GET_EVENT_COIN_EVENT_TABLE()
		{
			CMD = "GET_EVENT_COIN_EVENT_TABLE";
		}

		public int event_coin_time_idx;
	}//class Packet_GET_EVENT_COIN_EVENT_TABLE : PacketAuth {

	public class Packet_GET_EVENT_COIN_INFO : PacketAuth
	{
		public Packet_GET_EVENT_COIN_INFO()
		{
			CMD = "GET_EVENT_COIN_INFO";
		}
	}//class Packet_GET_EVENT_COIN_INFO : PacketAuth {

	public class Packet_EQUIPMENT_LOCK : PacketAuth
	{
		public Packet_EQUIPMENT_LOCK()
		{
			CMD = "EQUIPMENT_LOCK";
		}
		
		public long equip_idx;
		public bool is_lock;
	}//class Packet_EQUIPMENT_LOCK : PacketAuth {

	/// <summary>
	/// Derives from PacketCmd rather than PacketAuth, unlike the event coin and equipment packets
	/// above.
	/// </summary>
	public class Packet_CONNECTION_INFO_READ : PacketCmd
	{
		public Packet_CONNECTION_INFO_READ()
		{
			CMD = "CONNECTION_INFO_READ";
		}
		public string uuid;
	}//class Packet_CONNECTION_INFO_READ : PacketCmd {

	/// <summary>
	/// Carries the same uuid field as CONNECTION_INFO_READ, plus last_zone and auth_type.
	/// </summary>
	public class Packet_CONNECTION_INFO_WRITE : PacketCmd
	{
		public Packet_CONNECTION_INFO_WRITE()
		{
			CMD = "CONNECTION_INFO_WRITE";
		}

		public string uuid;
		public short last_zone;
		public short auth_type;
	}//class Packet_CONNECTION_INFO_WRITE : PacketCmd {
}//namespace Protocols {
