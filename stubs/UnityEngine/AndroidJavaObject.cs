// Stand-in for the Unity engine: a Java object on Android, reached through the Java bridge. There is no
// Android here: the bridge knows only the Java classes that have a C# stand-in (AndroidJavaStandInAttribute);
// making any other object fails, as a class that is not on the device does.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// The stand-in class, and the object itself (null when this stands for a class).
		internal readonly Type javaClass;
		internal readonly object instance;

		public AndroidJavaObject(string className, params object[] args)
		{
			javaClass = AndroidJavaBridge.FindClass(className);
			instance = AndroidJavaBridge.Construct(javaClass, className, args);
		}

		internal AndroidJavaObject(Type javaClass, object instance)
		{
			this.javaClass = javaClass;
			this.instance = instance;
		}

		public void Call(string methodName, params object[] args)
		{
			AndroidJavaBridge.Invoke(this, false, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return AndroidJavaBridge.Convert<T>(AndroidJavaBridge.Invoke(this, false, methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			AndroidJavaBridge.Invoke(this, true, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return AndroidJavaBridge.Convert<T>(AndroidJavaBridge.Invoke(this, true, methodName, args));
		}

		public T Get<T>(string fieldName)
		{
			return AndroidJavaBridge.Convert<T>(AndroidJavaBridge.GetField(this, false, fieldName));
		}

		public T GetStatic<T>(string fieldName)
		{
			return AndroidJavaBridge.Convert<T>(AndroidJavaBridge.GetField(this, true, fieldName));
		}

		public void Dispose()
		{
		}
	}
}
