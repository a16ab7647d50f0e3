namespace BestHTTP.SocketIO
{
}
