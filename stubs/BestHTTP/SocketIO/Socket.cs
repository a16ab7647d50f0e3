// Stand-in for BestHTTP's SocketIO Socket: the default namespace of a SocketManager, where events are
// sent (Emit) and handled (On/Off). Handlers run on the frame thread, from SocketManager's dispatch.
using System.Collections.Generic;
using BestHTTP.SocketIO.Events;

namespace BestHTTP.SocketIO
{
	public sealed class Socket
	{
		readonly SocketManager manager;
		readonly Dictionary<string, List<SocketIOCallback>> callbacks = new Dictionary<string, List<SocketIOCallback>>();

		/// <summary>
		/// True between the server's connect ("40") and a disconnect, error or Disconnect().
		/// </summary>
		public bool IsOpen { get; internal set; }

		internal Socket(SocketManager manager)
		{
			this.manager = manager;
		}

		public void On(string eventName, SocketIOCallback callback)
		{
			List<SocketIOCallback> list;
			if (callbacks.TryGetValue(eventName, out list) == false)
			{
				list = new List<SocketIOCallback>();
				callbacks[eventName] = list;
			}
			list.Add(callback);
		}

		public void Off(string eventName)
		{
			callbacks.Remove(eventName);
		}

		/// <summary>
		/// Sends an event with its arguments as a socket.io event packet ("42[name, args…]").
		/// </summary>
		public Socket Emit(string eventName, params object[] args)
		{
			List<object> payload = new List<object>();
			payload.Add(eventName);
			if (args != null)
				payload.AddRange(args);

			manager.Send(SocketManager.EventMessage + manager.Encoder.Encode(payload));
			return this;
		}

		/// <summary>
		/// Leaves the server ("41") and closes the connection; no handler runs after this.
		/// </summary>
		public void Disconnect()
		{
			IsOpen = false;
			manager.Close();
		}

		internal void Raise(Packet packet)
		{
			List<SocketIOCallback> list;
			if (callbacks.TryGetValue(packet.EventName, out list) == false)
				return;

			foreach (SocketIOCallback callback in list.ToArray())
				callback(this, packet, packet.Args);
		}
	}
}
