// Stand-in for the Unity engine: the PrimitiveType enumeration.
namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere, Capsule, Cylinder, Cube, Plane, Quad
	}
}
