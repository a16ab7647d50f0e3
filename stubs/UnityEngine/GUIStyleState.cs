// Stand-in for the Unity engine: the colours of a GUIStyle in one state.
using System;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;

		public Texture2D background { get; set; }
	}
}
