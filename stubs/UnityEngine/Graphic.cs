// Stand-in for the Unity engine: the base of the engine's own UI elements (the game draws with NGUI).
namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
