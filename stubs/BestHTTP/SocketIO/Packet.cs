// Stand-in for BestHTTP's SocketIO Packet: one received event, its name and its decoded arguments.
namespace BestHTTP.SocketIO
{
	public sealed class Packet
	{
		public string EventName { get; private set; }
		public object[] Args { get; private set; }

		internal Packet(string eventName, object[] args)
		{
			EventName = eventName;
			Args = args ?? new object[0];
		}
	}
}
