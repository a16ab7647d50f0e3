using BestHTTP.SignalR.Messages;
using BestHTTP.SignalR.JsonEncoders;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// User code may subscribe to this event to receive every method call that has no registered handler for it.
    /// </summary>
    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);
}
