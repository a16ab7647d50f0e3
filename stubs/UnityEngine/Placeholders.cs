// Stand-in for the Unity engine: blank stand-ins for assets that are not in the repository.
// A prefab becomes a GameObject named after the last part of its path, carrying the script of that name
// (when one exists), or else the script the code first asks of it, and a blank child for each empty saved
// reference to a GameObject or component (a slot of an array that the code sized counts as one, and so do
// the references of the plain [Serializable] objects a script holds), one level further for the components
// so made, each type once along a chain. [HideInInspector] fields are not saved there: they stay as the code sets them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const int Depth = 3;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static string LastPart(string path)
		{
			if (string.IsNullOrEmpty(path))
				return "New Game Object";
			string p = path.Replace('\\', '/').TrimEnd('/');
			int slash = p.LastIndexOf('/');
			if (slash >= 0)
				p = p.Substring(slash + 1);
			int dot = p.LastIndexOf('.');
			if (dot > 0 && p.Length - dot <= 7)
				p = p.Substring(0, dot);
			return p;
		}

		// A prefab asset: not in the scene and sent no messages until it is instantiated.
		internal static GameObject BuildPrefab(string path, Type wanted)
		{
			EngineLoop.assetDepth++;
			try
			{
				return Build(LastPart(path), wanted);
			}
			finally
			{
				EngineLoop.assetDepth--;
			}
		}

		// An object in the scene, built whole before its scripts get Awake and OnEnable.
		internal static GameObject BuildInScene(string name, Type wanted)
		{
			GameObject go;
			EngineLoop.buildDepth++;
			try
			{
				go = Build(LastPart(name), wanted);
			}
			finally
			{
				EngineLoop.buildDepth--;
			}
			EngineLoop.Awaken(go);
			return go;
		}

		static GameObject Build(string name, Type wanted)
		{
			GameObject go = new GameObject(name);
			go.placeholder = true;
			Type script = EngineLoop.FindType(name);
			HashSet<Type> chain = new HashSet<Type>();
			if (script != null && typeof(Component).IsAssignableFrom(script) && !script.IsAbstract)
			{
				Component c = go.AddComponent(script);
				if (c != null)
				{
					chain.Add(script);
					Fill(c, chain, 1);
				}
			}
			if (wanted != null && typeof(Component).IsAssignableFrom(wanted) && go.FindComponent(wanted) == null && !wanted.IsAbstract)
			{
				Component c = go.AddComponent(wanted);
				if (c != null)
				{
					chain.Add(wanted);
					Fill(c, chain, 1);
				}
			}
			return go;
		}

		// The script asked of a placeholder that carries none yet, or one derived from the script it
		// carries, which it takes the place of while that one has not woken (the code may first ask a
		// prefab for a window's base class, then its copy for the window).
		internal static Component Carry(GameObject go, Type type)
		{
			if (type.IsAbstract || type == typeof(MonoBehaviour) || !typeof(MonoBehaviour).IsAssignableFrom(type))
				return null;
			MonoBehaviour carried = null;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					if (carried != null)
						return null;
					carried = (MonoBehaviour)c;
				}
			}
			if (carried != null && (carried.awoken || !carried.GetType().IsAssignableFrom(type)))
				return null;
			Component made = go.AddComponent(type);
			if (made == null)
				return null;
			if (carried != null)
			{
				Cloner.CopyFields(carried, made, null);
				go.RemoveComponent(carried);
				carried.destroyed = true;
			}
			HashSet<Type> chain = new HashSet<Type>();
			chain.Add(type);
			Fill(made, chain, 1);
			return made;
		}

		static void Fill(Component owner, HashSet<Type> chain, int level)
		{
			if (owner is MonoBehaviour)
				Fill(owner, owner, chain, level);
		}

		// The saved references of a script, and of the plain [Serializable] objects it holds, which
		// the engine saves inside it.
		static void Fill(object target, Component owner, HashSet<Type> chain, int level)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!Cloner.IsSaved(f) || f.IsDefined(typeof(HideInInspector), true))
						continue;
					object current = f.GetValue(target);
					if (target is Component && current != null && !(current is Object) && f.FieldType.IsClass
						&& f.FieldType.IsDefined(typeof(SerializableAttribute), false))
					{
						Fill(current, owner, chain, level);
						continue;
					}
					Array slots = current as Array;
					if (slots != null && f.FieldType.GetArrayRank() == 1)
					{
						// An array the code sized: each empty slot is an empty saved reference.
						for (int i = 0; i < slots.Length; i++)
						{
							if (!(slots.GetValue(i) is Object && (Object)slots.GetValue(i)))
								slots.SetValue(Blank(owner, f.Name + i, f.FieldType.GetElementType(), chain, level), i);
						}
						continue;
					}
					if (current is Object && (Object)current)
						continue;
					object made = Blank(owner, f.Name, f.FieldType, chain, level);
					if (made != null)
						f.SetValue(target, made);
				}
			}
		}

		// A blank child standing for an empty reference to a GameObject or component, or null for
		// other types (and for a type already made along this chain).
		static object Blank(Component owner, string name, Type ft, HashSet<Type> chain, int level)
		{
			bool isGameObject = ft == typeof(GameObject);
			bool isComponent = typeof(Component).IsAssignableFrom(ft);
			if (!isGameObject && !isComponent)
				return null;
			if (chain.Contains(ft))
				return null;
			if (isComponent && ft.IsAbstract && ft != typeof(Transform))
				return null;
			GameObject child = new GameObject(name);
			child.transform.SetParent(owner.transform, false);
			if (isGameObject)
				return child;
			Component made = ft == typeof(Transform) ? child.transform : child.AddComponent(ft);
			if (made != null && level < Depth)
			{
				chain.Add(ft);
				Fill(made, chain, level + 1);
				chain.Remove(ft);
			}
			return made;
		}

		// Saved fields that the engine never leaves null: arrays and lists come empty, strings blank,
		// plain [Serializable] classes made new.
		internal static void BlankSaved(Object owner)
		{
			for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!Cloner.IsSaved(f) || f.GetValue(owner) != null)
						continue;
					object blank = Blank(f.FieldType);
					if (blank != null)
						f.SetValue(owner, blank);
				}
			}
		}

		static object Blank(Type ft)
		{
			try
			{
				if (ft == typeof(string))
					return string.Empty;
				if (ft.IsArray && ft.GetArrayRank() == 1)
					return Array.CreateInstance(ft.GetElementType(), 0);
				if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					return Activator.CreateInstance(ft);
				if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
					&& ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsGenericType && ft.GetConstructor(Type.EmptyTypes) != null)
					return Activator.CreateInstance(ft);
			}
			catch (Exception)
			{
			}
			return null;
		}

		// A blank asset of a non-GameObject kind (texture, material, sound...), or null where none can be made.
		internal static Object BuildAsset(string path, Type wanted)
		{
			if (wanted == null || wanted.IsAbstract || wanted == typeof(Object))
				return null;
			// A sound that is not there is no sound: callers probe numbered clips until one is missing.
			if (wanted == typeof(AudioClip))
				return null;
			Object o;
			if (typeof(ScriptableObject).IsAssignableFrom(wanted))
			{
				o = ScriptableObject.CreateInstance(wanted);
			}
			else
			{
				ConstructorInfo ctor = wanted.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor == null)
					return null;
				o = (Object)ctor.Invoke(null);
				EngineLoop.RegisterAsset(o);
			}
			if (o != null)
				o.name = LastPart(path);
			return o;
		}
	}
}
