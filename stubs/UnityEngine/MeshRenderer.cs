// Stand-in for the Unity engine: the renderer of a plain mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
