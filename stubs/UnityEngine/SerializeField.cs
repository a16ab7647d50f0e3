// Stand-in for the Unity engine: marks a private field as saved with its object (copied on Instantiate, filled on a placeholder).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class SerializeField : Attribute
	{
	}
}
