// Stand-in for the Unity engine: the renderer of a skinned (animated) mesh.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
