// Stand-in for the Unity engine: marks a member used through reflection or the editor.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class UsedImplicitly : Attribute
	{
	}
}
