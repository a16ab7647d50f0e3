// Stand-in for the Unity engine: how a texture repeats.
namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}
}
