// Stand-in for the Unity engine: the input event system of the engine's own UI (the game draws with NGUI).
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; set; }
	}
}
