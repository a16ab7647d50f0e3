// Stand-in for BestHTTP's SignalR Connection: the type that the SignalR delegates and IHub name.
namespace BestHTTP.SignalR
{
	public sealed class Connection
	{
	}
}
