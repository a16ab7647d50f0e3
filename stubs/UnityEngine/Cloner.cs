// Stand-in for the Unity engine: Object.Instantiate copies an object, a GameObject with its children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent)
		{
			// A null original logs an error and gives null in this stub, unlike Unity, whose
			// Instantiate throws an ArgumentException.
			if (ReferenceEquals(original, null) || original.destroyed)
			{
				Debug.LogError("Instantiate: the object to copy is null.");
				return null;
			}
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (comp != null)
				go = comp.gameObject;
			if (go != null)
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				GameObject copy;
				int savedAsset = EngineLoop.assetDepth;
				EngineLoop.assetDepth = 0;
				EngineLoop.buildDepth++;
				try
				{
					copy = CopyTree(go, map);
					copy.name = go.name + "(Clone)";
					foreach (KeyValuePair<Object, Object> pair in map)
					{
						if (pair.Key is Component && !(pair.Key is Transform))
							CopyFields(pair.Key, pair.Value, map);
					}
					if (parent != null)
						copy.transform.SetParent(parent, false);
				}
				finally
				{
					EngineLoop.buildDepth--;
					EngineLoop.assetDepth = savedAsset;
				}
				EngineLoop.Awaken(copy);
				if (comp != null)
				{
					Object mapped;
					return map.TryGetValue(comp, out mapped) ? mapped : copy.GetComponent(comp.GetType());
				}
				return copy;
			}
			ScriptableObject so = original as ScriptableObject;
			if (so != null)
			{
				ScriptableObject copy = ScriptableObject.CreateInstance(so.GetType());
				CopyFields(so, copy, null);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			Object plain = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, plain, null);
			plain.name = original.name + "(Clone)";
			return plain;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.placeholder = source.placeholder;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.ComponentList())
			{
				if (c is Transform || c.destroyed)
					continue;
				Component added = copy.AddComponent(c.GetType());
				if (added != null)
				{
					map[c] = added;
					Behaviour b = c as Behaviour;
					if (b != null)
						((Behaviour)added).enabledFlag = b.enabledFlag;
				}
			}
			foreach (Transform child in source.transform.ChildList())
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		// Scripts, and the plain [Serializable] objects saved inside them, copy their saved fields (public or
		// [SerializeField], never a delegate: the engine saves no handlers); engine parts copy all their state.
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour || from is ScriptableObject || !(from is Object);
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(ScriptableObject))
					continue;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsLiteral || f.IsInitOnly)
						continue;
					if (script && !IsSaved(f))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		internal static bool IsSaved(FieldInfo f)
		{
			if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly || f.IsLiteral)
				return false;
			if (f.Name.Contains("k__BackingField") || typeof(Delegate).IsAssignableFrom(f.FieldType))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			// A null stays null in this stub, while Unity's serializer gives a saved field of a
			// plain [Serializable] class a new object.
			if (value == null)
				return null;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				if (map != null && map.TryGetValue(o, out mapped))
					return mapped;
				return o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in source)
					copy.Add(Remap(item, map));
				return copy;
			}
			// A plain [Serializable] object is saved inside its script: the copy holds its own, whose
			// references to the original's parts are the copy's parts.
			if (type.IsClass && !(value is string) && !(value is Delegate) && !type.IsGenericType
				&& type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(type);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other class value, such as a Dictionary in a public field, is shared by
			// reference with the original in this stub, while Unity does not save a Dictionary, so
			// its copy keeps its own initial value.
			return value;
		}
	}
}
