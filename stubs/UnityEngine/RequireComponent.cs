// Stand-in for the Unity engine: components that AddComponent adds along with the script.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type first;
		internal readonly Type second;
		internal readonly Type third;

		public RequireComponent(Type requiredComponent)
		{
			first = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			first = requiredComponent;
			second = requiredComponent2;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			first = requiredComponent;
			second = requiredComponent2;
			third = requiredComponent3;
		}
	}
}
