// Stand-in for the Unity engine: an image; nothing is drawn, so it only holds its size.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }

		public FilterMode filterMode { get; set; }

		public TextureWrapMode wrapMode { get; set; }
	}
}
