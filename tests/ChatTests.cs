/*
 * Drives the game's chat against EchoChatServer, a loopback Socket.IO server that runs on a
 * background task. Each test points the chat address setting at the server, then ticks engine
 * frames until a condition holds. The server records each text frame the client sends in Received,
 * echoes back every "42" event and answers pings. Each test resets EngineLoop at both ends, and
 * clears the setting and calls ChattingConnect again in its finally, so the next test finds chat
 * unconnected.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's chat against a small Socket.IO server on the loopback: the engine.io open and the
/// socket.io connect, then every event sent back as it came (a login or a room join comes back
/// without an error, a chat line comes back to the room).
/// </summary>
public class ChatTests
{
	static readonly TimeSpan Limit = TimeSpan.FromSeconds(5);

	[Fact]
	public void ChatTextSentThroughTheChatServerArrivesInTheChatLog()
	{
		EngineLoop.Reset();
		// This has to run before any chat line can arrive, because EngineLoop.Reset above
		// destroyed the EventGenerator the log was joined to.
		JoinChatLogToEventGenerator();
		ChattingManager.instance.Init();

		using (EchoChatServer server = new EchoChatServer())
		{
			Environment.SetEnvironmentVariable(NetworkDefine.ChatServerAddressSetting, server.Address);
			try
			{
				NetworkManager.instance.ChattingConnect();
				Assert.True(RunFramesUntil(() => NetworkManager.instance.isReadyChatting()), "chat did not log in");

				NetworkManager.instance.ChattingSendText("hello chat", ChatTabType.Common);
				ChatTabType tab = GameRule.GetChattingCommonTabType();
				Assert.True(RunFramesUntil(() => ChattingManager.instance.GetText(tab).Contains("hello chat")), "the chat line did not arrive");

				// Socket.IO event frames start with "42": 4 is the engine.io message and 2 the
				// socket.io event. A JSON array follows whose first item is the event name, so
				// these match the login, join_room and chat emits.
				Assert.Contains(server.Received, text => text.StartsWith("42[\"login\""));
				Assert.Contains(server.Received, text => text.StartsWith("42[\"join_room\""));
				Assert.Contains(server.Received, text => text.StartsWith("42[\"chat\""));
			}
			finally
			{
				// with no chat server set, connecting again leaves chat unconnected
				Environment.SetEnvironmentVariable(NetworkDefine.ChatServerAddressSetting, null);
				NetworkManager.instance.ChattingConnect();
				Assert.False(NetworkManager.instance.isReadyChatting());
				EngineLoop.Reset();
			}
		}
	}

	[Fact]
	public void ChatStaysUnconnectedWithoutAChatServer()
	{
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable(NetworkDefine.ChatServerAddressSetting, null);

		NetworkManager.instance.ChattingConnect();
		EngineLoop.Run(5, 0.02f);

		Assert.False(NetworkManager.instance.isReadyChatting());
		Assert.Null(NetworkDefine.urlChatServer);
		EngineLoop.Reset();
	}

	[Fact]
	public void ChatWithoutItsServerStaysUnconnected()
	{
		EngineLoop.Reset();

		// Binding port 0 lets the OS pick a free port. Stopping the listener at once leaves
		// nothing listening there, so the chat client finds no server.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		Environment.SetEnvironmentVariable(NetworkDefine.ChatServerAddressSetting, "http://127.0.0.1:" + port);
		try
		{
			NetworkManager.instance.ChattingConnect();
			RunFramesUntil(() => false, TimeSpan.FromSeconds(1));
			Assert.False(NetworkManager.instance.isReadyChatting());
		}
		finally
		{
			Environment.SetEnvironmentVariable(NetworkDefine.ChatServerAddressSetting, null);
			NetworkManager.instance.ChattingConnect();
			EngineLoop.Reset();
		}
	}

	/// <summary>
	/// ChattingManager (a plain singleton) takes its lines from the EventGenerator it met when it was
	/// made; EngineLoop.Reset destroys that one between tests, so the log is joined to the current
	/// one unless it already is (the game itself has one EventGenerator for its whole run).
	/// </summary>
	static void JoinChatLogToEventGenerator()
	{
		EventGenerator generator = EventGenerator.instance;
		// The invocation list of the non-public OnChattingAdd delegate is searched so the handler
		// is never added twice, which would call it twice for each line. current is null when
		// nothing is subscribed.
		FieldInfo field = typeof(EventGenerator).GetField("OnChattingAdd", BindingFlags.Instance | BindingFlags.NonPublic);
		Delegate current = (Delegate)field.GetValue(generator);
		if (current != null && Array.Exists(current.GetInvocationList(), d => d.Target == ChattingManager.instance))
			return;

		MethodInfo handler = typeof(ChattingManager).GetMethod("OnChattingEvent", BindingFlags.Instance | BindingFlags.NonPublic);
		// CreateDelegate binds the private OnChattingEvent to the ChattingManager singleton, and
		// throws if its signature does not fit DelegateChattingAdd.
		generator.OnChattingAdd += (EventGenerator.DelegateChattingAdd)Delegate.CreateDelegate(typeof(EventGenerator.DelegateChattingAdd), ChattingManager.instance, handler);
	}

	static bool RunFramesUntil(Func<bool> done)
	{
		return RunFramesUntil(done, Limit);
	}

	/// <summary>
	/// Each pass ticks one 0.02 s frame, tests the condition, then sleeps 10 ms so the server task
	/// can run. The condition is first checked after a tick, and false is returned once the limit
	/// has passed.
	/// </summary>
	static bool RunFramesUntil(Func<bool> done, TimeSpan limit)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.Elapsed < limit)
		{
			EngineLoop.Tick(0.02f);
			if (done())
				return true;
			Thread.Sleep(10);
		}
		return false;
	}

	/// <summary>
	/// One websocket client at a time on a free loopback port; stops when disposed.
	/// </summary>
	sealed class EchoChatServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly CancellationTokenSource stop = new CancellationTokenSource();
		readonly Task serving;

		public string Address { get; private set; }
		public ConcurrentQueue<string> Received { get; private set; }

		public EchoChatServer()
		{
			Received = new ConcurrentQueue<string>();

			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			Address = "http://127.0.0.1:" + port;
			// HttpListener prefixes must end with a slash. The listener starts before Serve, so
			// the address is live when the constructor returns.
			listener.Prefixes.Add(Address + "/");
			listener.Start();
			serving = Task.Run(Serve);
		}

		async Task Serve()
		{
			while (stop.IsCancellationRequested == false)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}

				// AbsolutePath leaves out the query string, so the client's engine.io query
				// parameters do not affect the match. Any other request gets a 400.
				if (context.Request.IsWebSocketRequest == false || context.Request.Url.AbsolutePath != "/socket.io/")
				{
					context.Response.StatusCode = 400;
					context.Response.Close();
					continue;
				}

				try
				{
					HttpListenerWebSocketContext webSocketContext = await context.AcceptWebSocketAsync(null);
					// Talk is awaited here, so a second client waits until the first session ends.
					// Any error in the session is swallowed, and the loop takes the next request.
					await Talk(webSocketContext.WebSocket);
				}
				catch (Exception)
				{
				}
			}
		}

		async Task Talk(WebSocket webSocket)
		{
			// This is the engine.io open packet ("0"), with an empty upgrades list since the
			// transport is already a websocket. It is followed by "40", the socket.io connect to
			// the default namespace.
			await Send(webSocket, "0{\"sid\":\"test\",\"upgrades\":[],\"pingInterval\":25000,\"pingTimeout\":5000}");
			await Send(webSocket, "40");

			byte[] buffer = new byte[65536];
			while (webSocket.State == WebSocketState.Open)
			{
				WebSocketReceiveResult result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), stop.Token);
				if (result.MessageType == WebSocketMessageType.Close)
				{
					await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, stop.Token);
					return;
				}

				string text = Encoding.UTF8.GetString(buffer, 0, result.Count);
				Received.Enqueue(text);

				if (text.StartsWith("42"))
					await Send(webSocket, text);
				else if (text == "2")
					await Send(webSocket, "3");
			}
		}

		Task Send(WebSocket webSocket, string text)
		{
			return webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, stop.Token);
		}

		public void Dispose()
		{
			// Cancelling first ends a pending receive or send, and stopping the listener makes
			// Serve's accept throw so it returns. The wait gives up after two seconds without
			// throwing on timeout.
			stop.Cancel();
			listener.Stop();
			listener.Close();
			serving.Wait(TimeSpan.FromSeconds(2));
		}
	}
}
