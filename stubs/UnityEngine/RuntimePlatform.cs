// Stand-in for the Unity engine: the platform the game runs on.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor,
		OSXEditor,
		WindowsPlayer,
		OSXPlayer,
		LinuxPlayer,
		IPhonePlayer,
		Android
	}
}
