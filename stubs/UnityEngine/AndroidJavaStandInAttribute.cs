// Stand-in for the Unity engine: marks a C# class as the stand-in for a Java class on the device, so that
// the Java bridge (AndroidJavaObject, AndroidJavaClass) can reach it by the Java class name. Its public
// members are the Java class's fields and methods, by the same names.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class AndroidJavaStandInAttribute : Attribute
	{
		public string JavaClassName { get; private set; }

		public AndroidJavaStandInAttribute(string javaClassName)
		{
			JavaClassName = javaClassName;
		}
	}
}
