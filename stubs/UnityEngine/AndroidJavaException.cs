// Stand-in for the Unity engine: the error the Java bridge gives; here there is no Android.
using System;

namespace UnityEngine
{
	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}
}
