// Stand-in for the sign-in and account SDK's game service part (NPA.GameService): no game platform is linked.
namespace NPA.GameService
{
	public static class NPGameService
	{
		public static bool IsConnected { get { return false; } }
	}
}
