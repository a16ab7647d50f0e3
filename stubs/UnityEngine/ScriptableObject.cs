// Stand-in for the Unity engine: a data object that lives outside the scene.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject()
		{
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			if (type == null || type.IsAbstract)
				return null;
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = string.Empty;
			Placeholders.BlankSaved(so);
			EngineLoop.RegisterAsset(so);
			Messages.Send(so, "Awake", null);
			Messages.Send(so, "OnEnable", null);
			return so;
		}

		public static ScriptableObject CreateInstance(string className)
		{
			return CreateInstance(EngineLoop.FindType(className));
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			Messages.Send(this, "OnDisable", null);
			Messages.Send(this, "OnDestroy", null);
			destroyed = true;
			EngineLoop.UnregisterAsset(this);
		}
	}
}
