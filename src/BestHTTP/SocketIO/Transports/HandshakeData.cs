using BestHTTP.Extensions;
using BestHTTP.Extensions.LitJson;
using BestHTTP;

namespace BestHTTP.SocketIO.Transports
{
}
