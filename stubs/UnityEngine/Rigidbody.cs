// Stand-in for the Unity engine: a physics body; nothing simulates it here.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }

		public bool useGravity { get; set; } = true;

		public Vector3 velocity { get; set; }
	}
}
