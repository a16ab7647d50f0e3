// Stand-in for BestHTTP's SocketIO Socket: the type that the SocketIO callbacks name.
namespace BestHTTP.SocketIO
{
	public sealed class Socket
	{
	}
}
