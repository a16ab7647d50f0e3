// Stand-in for BestHTTP's SocketIO Packet: the type that the SocketIO callbacks name.
namespace BestHTTP.SocketIO
{
	public sealed class Packet
	{
	}
}
