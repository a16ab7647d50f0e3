// Stand-in for BestHTTP's ConnectionBase: the connection type that HTTPConnectionRecycledDelegate names.
namespace BestHTTP
{
	internal abstract class ConnectionBase
	{
	}
}
