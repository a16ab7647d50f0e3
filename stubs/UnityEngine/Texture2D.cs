// Stand-in for the Unity engine: a 2D image held as encoded bytes (nothing decodes or draws it).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		byte[] encoded = new byte[0];

		public Texture2D() : this(2, 2)
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		// Reads the size from a PNG header where there is one.
		public bool LoadImage(byte[] data)
		{
			encoded = data ?? new byte[0];
			if (encoded.Length >= 24 && encoded[1] == 'P' && encoded[2] == 'N' && encoded[3] == 'G')
			{
				width = (encoded[16] << 24) | (encoded[17] << 16) | (encoded[18] << 8) | encoded[19];
				height = (encoded[20] << 24) | (encoded[21] << 16) | (encoded[22] << 8) | encoded[23];
				return true;
			}
			return encoded.Length > 0;
		}

		public byte[] EncodeToPNG()
		{
			return (byte[])encoded.Clone();
		}

		public void Apply()
		{
		}
	}
}
