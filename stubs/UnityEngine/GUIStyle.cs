// Stand-in for the Unity engine: text style settings for immediate-mode GUI.
using System;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyle
	{
		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			if (other != null)
			{
				fontSize = other.fontSize;
				alignment = other.alignment;
				normal = other.normal;
			}
		}

		public int fontSize { get; set; }

		public TextAnchor alignment { get; set; }

		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}
}
