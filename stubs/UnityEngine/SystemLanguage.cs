// Stand-in for the Unity engine: the device language; the game server reads the number.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Japanese = 22,
		Korean = 23,
		Unknown = 42
	}
}
