// Stand-in for BestHTTP's SocketIO SocketManager: one Socket.IO connection (engine.io protocol 3 over
// a websocket, System.Net.WebSockets). The network runs in the background; what it receives is
// queued and handed to the Socket's handlers on the frame thread, from a MonoBehaviour's Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using BestHTTP.SocketIO.JsonEncoders;
using BestHTTP.SocketIO.Transports;
using UnityEngine;

namespace BestHTTP.SocketIO
{
	public sealed class SocketManager
	{
		#region Protocol
		// engine.io packet types (first character of a frame)
		internal const char OpenPacket = '0';
		internal const char ClosePacket = '1';
		internal const char PingPacket = '2';
		internal const char PongPacket = '3';
		internal const char MessagePrefix = '4';
		// socket.io packet types (the character after an engine.io message)
		internal const char ConnectPacket = '0';
		internal const char DisconnectPacket = '1';
		internal const char EventPacket = '2';
		internal const char ErrorPacket = '4';
		// an event sent: engine.io message, socket.io event, then the JSON array
		internal const string EventMessage = "42";

		// events raised by the connection itself
		public const string EventConnect = "connect";
		public const string EventDisconnect = "disconnect";
		public const string EventError = "error";

		static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(10);
		static readonly TimeSpan CloseTimeout = TimeSpan.FromSeconds(2);
		#endregion

		readonly Uri address;
		readonly ConcurrentQueue<Packet> received = new ConcurrentQueue<Packet>();
		readonly Channel<string> outgoing = Channel.CreateUnbounded<string>();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly ClientWebSocket webSocket = new ClientWebSocket();
		volatile TransportStates state = TransportStates.Connecting;
		volatile bool connected;
		int pingInterval = 25000;

		public Socket Socket { get; private set; }

		internal IJsonEncoder Encoder { get; private set; }

		/// <summary>
		/// uri is the server's socket.io path (http(s)://host/socket.io/); the websocket goes to the
		/// same path with ws(s) and the engine.io query.
		/// </summary>
		public SocketManager(Uri uri)
		{
			UriBuilder builder = new UriBuilder(uri);
			builder.Scheme = (uri.Scheme == "https" || uri.Scheme == "wss") ? "wss" : "ws";
			string query = "EIO=3&transport=websocket";
			builder.Query = string.IsNullOrEmpty(builder.Query) ? query : builder.Query.TrimStart('?') + "&" + query;
			address = builder.Uri;

			Encoder = new DefaultJsonEncoder();
			Socket = new Socket(this);
		}

		public void Open()
		{
			if (state != TransportStates.Connecting)
				return;

			state = TransportStates.Opening;
			SocketManagerUpdater.Add(this);
			Task.Run(Run);
		}

		internal void Send(string text)
		{
			if (state == TransportStates.Closed)
				return;
			outgoing.Writer.TryWrite(text);
		}

		internal void Close()
		{
			if (state == TransportStates.Closed)
				return;

			if (connected)
				outgoing.Writer.TryWrite(MessagePrefix.ToString() + DisconnectPacket);
			state = TransportStates.Closed;
			outgoing.Writer.TryComplete();
			cancel.CancelAfter(CloseTimeout);
			SocketManagerUpdater.Remove(this);

			Packet dropped;
			while (received.TryDequeue(out dropped)) { }
		}

		/// <summary>
		/// Hands the queued events to the Socket's handlers; runs on the frame thread.
		/// </summary>
		internal void Dispatch()
		{
			Packet packet;
			while (state != TransportStates.Closed && received.TryDequeue(out packet))
			{
				if (packet.EventName == EventConnect)
					Socket.IsOpen = true;
				else if (packet.EventName == EventDisconnect || packet.EventName == EventError)
					Socket.IsOpen = false;

				Socket.Raise(packet);
			}
		}

		#region Network (background)
		async Task Run()
		{
			try
			{
				using (CancellationTokenSource timeout = CancellationTokenSource.CreateLinkedTokenSource(cancel.Token))
				{
					timeout.CancelAfter(ConnectTimeout);
					await webSocket.ConnectAsync(address, timeout.Token).ConfigureAwait(false);
				}

				Task sending = SendLoop();
				await ReceiveLoop().ConfigureAwait(false);
			}
			catch (Exception e)
			{
				if (state != TransportStates.Closed)
					received.Enqueue(new Packet(EventError, new object[] { e.Message }));
			}
			finally
			{
				if (connected && state != TransportStates.Closed)
					received.Enqueue(new Packet(EventDisconnect, null));
				connected = false;
				cancel.Cancel();
				webSocket.Dispose();
			}
		}

		async Task SendLoop()
		{
			try
			{
				while (await outgoing.Reader.WaitToReadAsync(cancel.Token).ConfigureAwait(false))
				{
					string text;
					while (outgoing.Reader.TryRead(out text))
						await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, cancel.Token).ConfigureAwait(false);
				}
				// completed by Close(): leave with a close handshake
				await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, cancel.Token).ConfigureAwait(false);
			}
			catch (Exception)
			{
				cancel.Cancel();
			}
		}

		async Task ReceiveLoop()
		{
			byte[] buffer = new byte[8192];
			List<byte> message = new List<byte>();

			while (webSocket.State == WebSocketState.Open || webSocket.State == WebSocketState.CloseSent)
			{
				WebSocketReceiveResult result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), cancel.Token).ConfigureAwait(false);
				if (result.MessageType == WebSocketMessageType.Close)
					return;

				for (int i = 0; i < result.Count; i++)
					message.Add(buffer[i]);
				if (result.EndOfMessage == false)
					continue;

				string text = Encoding.UTF8.GetString(message.ToArray());
				message.Clear();
				if (result.MessageType == WebSocketMessageType.Text && OnFrame(text) == false)
					return;
			}
		}

		/// <summary>
		/// One engine.io frame; false when the server ends the connection.
		/// </summary>
		bool OnFrame(string text)
		{
			if (text.Length == 0)
				return true;

			switch (text[0])
			{
			case OpenPacket:
				List<object> open = Encoder.Decode("[" + text.Substring(1) + "]");
				Dictionary<string, object> handshake = open.Count > 0 ? open[0] as Dictionary<string, object> : null;
				object interval;
				if (handshake != null && handshake.TryGetValue("pingInterval", out interval) && interval is long)
					pingInterval = (int)(long)interval;
				Task ping = PingLoop();
				return true;

			case PingPacket:
				Send(PongPacket + text.Substring(1));
				return true;

			case MessagePrefix:
				return OnMessage(text.Substring(1));

			case ClosePacket:
				return false;

			default:
				return true;
			}
		}

		/// <summary>
		/// One socket.io packet of the default namespace: connect, disconnect, event or error.
		/// </summary>
		bool OnMessage(string text)
		{
			if (text.Length == 0)
				return true;

			string data = text.Substring(1);
			if (data.StartsWith("/"))
			{
				// another namespace ("/nsp,…") is not joined
				return true;
			}

			switch (text[0])
			{
			case ConnectPacket:
				connected = true;
				state = TransportStates.Open;
				received.Enqueue(new Packet(EventConnect, null));
				return true;

			case DisconnectPacket:
				return false;

			case EventPacket:
				// an acknowledgement id may stand before the array
				int start = 0;
				while (start < data.Length && char.IsDigit(data[start]))
					start++;
				List<object> payload = Encoder.Decode(data.Substring(start));
				if (payload.Count == 0 || (payload[0] is string) == false)
					return true;
				received.Enqueue(new Packet((string)payload[0], payload.GetRange(1, payload.Count - 1).ToArray()));
				return true;

			case ErrorPacket:
				received.Enqueue(new Packet(EventError, new object[] { data }));
				return true;

			default:
				return true;
			}
		}

		async Task PingLoop()
		{
			try
			{
				while (cancel.IsCancellationRequested == false)
				{
					await Task.Delay(pingInterval, cancel.Token).ConfigureAwait(false);
					Send(PingPacket.ToString());
				}
			}
			catch (OperationCanceledException)
			{
			}
		}
		#endregion
	}

	/// <summary>
	/// Drains the open SocketManagers' received events once a frame.
	/// </summary>
	internal sealed class SocketManagerUpdater : MonoBehaviour
	{
		static SocketManagerUpdater updater;
		static readonly List<SocketManager> managers = new List<SocketManager>();

		internal static void Add(SocketManager manager)
		{
			managers.Add(manager);
			if (updater == null)
			{
				GameObject go = new GameObject("SocketIO");
				DontDestroyOnLoad(go);
				updater = go.AddComponent<SocketManagerUpdater>();
			}
		}

		internal static void Remove(SocketManager manager)
		{
			managers.Remove(manager);
		}

		void Update()
		{
			foreach (SocketManager manager in managers.ToArray())
				manager.Dispatch();
		}
	}
}
