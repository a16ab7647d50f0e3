// Stand-in for BestHTTP's SignalR Hub: the type that the hub delegates name.
namespace BestHTTP.SignalR.Hubs
{
	public class Hub
	{
	}
}
