// Stand-in for the Unity engine: the result of a ray cast (where it hit).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}
}
