using UnityEngine;
using Protocols;
using ProtocolEnums;

namespace Protocols {
	/// <summary>
	/// Request for the caller's own infinity ranking; CMD is the command string the server
	/// dispatches on, so it must stay exactly as written.
	/// </summary>
	public class Packet_INFINITY_GET_MY_RANK : PacketAuth {
		public Packet_INFINITY_GET_MY_RANK(){
			CMD = "INFINITY_GET_MY_RANK";
		}

		public short req_type;       //요청 타입
	}//class Packet_INFINITY_GET_MY_RANK : PacketAuth {
}//namespace Protocols {
