/// <summary>
/// Holds a packet's command name, payload object and completion callback for a later resend.
/// </summary>
public class RetrySendPacketInfo
{
	public string cmd;
	public object packetObject;
	public WWWOnPacket onCompleteFunc;
}
