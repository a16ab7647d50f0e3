using System;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	[Fact]
	public void PacketSentWithoutAServerComesBackAsANetworkError()
	{
		EngineLoop.Reset();
		// With no server address, the send ends as a network error instead of reaching a server.
		Environment.SetEnvironmentVariable(NetworkDefine.ServerAddressSetting, null);
		EngineLoop.CreateSceneObject("PacketLockManager");
		string sent = null;
		Result_LOGOUT reply = null;
		NetworkManager network = NetworkManager.instance;
		network.AddPacketResend("LOGOUT", new Packet_LOGOUT(), (post, response) =>
		{
			sent = post;
			// Parsed against the posted packet, so CMD comes from what was sent.
			reply = NetworkManager.ParseRecievePacket<Result_LOGOUT>(UtilFunc.JsonDeserialize<Packet_LOGOUT>(post), response);
		});

		Assert.True(network.TryResendPacket("LOGOUT"));
		// The callback runs only on the next tick, not inside TryResendPacket.
		Assert.Null(reply);
		EngineLoop.Tick(0.03f);

		Assert.Contains("\"LOGOUT\"", sent);
		Assert.Equal("LOGOUT", reply.CMD);
		Assert.Equal(ErrorCodes.ERROR_NOT_CONNECTED_NETWORK, reply.ERROR);
		network.RemovePacketResend("LOGOUT");
		EngineLoop.Reset();
	}

	[Theory]
	[InlineData("{\"CMD\":\"LOGOUT\",\"ERROR\":0,\"seed\":\"s1\"}", ErrorCodes.SUCCESS, "s1")]
	[InlineData("{\"ERROR\":20002}", ErrorCodes.ERROR_NOT_CONNECTED_NETWORK, null)]
	[InlineData("{\"ERROR\":20003}", ErrorCodes.ERROR_NOT_CONNECTED_NETWORK, null)]
	[InlineData("{\"seed\":\"s2\"}", ErrorCodes.ERROR_MISSING_ERROR_CODE, "s2")]
	[InlineData("<html>502</html>", ErrorCodes.ERROR_JSON_PARSING_ERROR, null)]
	public void ReplyTextIsReadIntoItsResultClass(string response, ErrorCodes error, string seed)
	{
		Result_LOGOUT result = NetworkManager.ParseRecievePacket<Result_LOGOUT>(new Packet_LOGOUT(), response);

		Assert.Equal(error, result.ERROR);
		Assert.Equal("LOGOUT", result.CMD);
		Assert.Equal(seed, result.seed);
	}
}
