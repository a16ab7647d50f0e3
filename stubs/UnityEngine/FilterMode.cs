// Stand-in for the Unity engine: how a texture is sampled.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}
}
