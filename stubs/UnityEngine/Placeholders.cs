// Stand-in for the Unity engine: blank stand-ins for assets that are not in the repository.
// A prefab becomes a GameObject named after the last part of its path, carrying the script of that name
// (when one exists), or else the script the code first asks of it, and a blank child for each empty saved
// reference to a GameObject or component (a slot of an array that the code sized counts as one, and so do
// the references of the plain [Serializable] objects a script holds), one level further for the components
// so made, each type once along a chain. [HideInInspector] fields are not saved there: they stay as the code sets them.
// An empty saved reference to a game script that an ancestor of the blank carries is that ancestor.
// Each blank child sits in a blank group of its own, so hiding its parent hides only it. A component of the
// engine or a plug-in asked of a blank object is added to it; a game script, as Carry says.
// What the art holds that the code indexes or asks of it comes from the game's prefab content description
// (PrefabContent.txt, a resource of the game's scripts), one line a field or a script:
//   Script.field N              an array of N blank objects
//   Script.field A B ...        an array of one object per script (A, B...); a single reference's object carries them
//   Script A B ...              the object carrying Script carries A, B... too
//   Script.field.inner ...      as Script.field... for the field inner of the blank standing for Script's field
//   Script.field inactive       the field's object is saved hidden
//   Script.field = V ...        the field's saved value; for the field inner of an array's objects
//                               (Script.field.inner = V ...), one value per object in order
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const int Depth = 5;
		static Dictionary<string, string[]> content;

		// The prefab content description, read once from the resource of the assembly that holds it.
		static string[] Content(string key)
		{
			if (content == null)
			{
				content = new Dictionary<string, string[]>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.IsDynamic)
						continue;
					using (Stream stream = a.GetManifestResourceStream("PrefabContent.txt"))
					{
						if (stream == null)
							continue;
						foreach (string line in new StreamReader(stream).ReadToEnd().Split('\n'))
						{
							string[] words = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
							if (words.Length > 1 && !words[0].StartsWith("#"))
								content[words[0]] = words;
						}
					}
				}
			}
			string[] found;
			return content.TryGetValue(key, out found) ? found : null;
		}

		// The content line of a script's field, the script's own or an ancestor's.
		static string[] Content(Type script, string field)
		{
			for (Type t = script; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				string[] line = Content(t.Name + "." + field);
				if (line != null)
					return line;
			}
			return null;
		}

		// The scripts an object carries beside one it was given, as its content line says.
		static void AddCarried(Component c, HashSet<Type> chain, int level)
		{
			string[] line = Content(c.GetType().Name);
			if (line == null)
				return;
			for (int i = 1; i < line.Length; i++)
			{
				Type t = EngineLoop.FindType(line[i]);
				if (t != null && c.gameObject.FindComponent(t) == null)
				{
					Component added = c.gameObject.AddComponent(t);
					if (added != null && level < Depth && !chain.Contains(t))
					{
						chain.Add(t);
						Fill(added, chain, level + 1);
						chain.Remove(t);
					}
				}
			}
		}

		static bool IsScript(Type type)
		{
			return type.Assembly.GetName().Name == "Assembly-CSharp";
		}

		// A component of the engine or a plug-in that the code asks of a blank object, which the art would carry.
		internal static Component Blanket(GameObject go, Type type)
		{
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || IsScript(type))
				return null;
			return go.AddComponent(type);
		}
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
					AddCarried(c, chain, 1);
				}
			}
			if (wanted != null && typeof(Component).IsAssignableFrom(wanted) && go.FindComponent(wanted) == null && !wanted.IsAbstract)
			{
				Component c = go.AddComponent(wanted);
				if (c != null)
				{
					chain.Add(wanted);
					Fill(c, chain, 1);
					AddCarried(c, chain, 1);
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
				if (c is MonoBehaviour && !c.destroyed && IsScript(c.GetType()))
				{
					if (carried != null)
						return null;
					carried = (MonoBehaviour)c;
				}
			}
			if (carried != null && (carried.awoken || !carried.GetType().IsAssignableFrom(type)))
				return null;
			// The blanks made for a prefab are part of the prefab: they wake with its copies, filled.
			if (go.isAsset)
				EngineLoop.assetDepth++;
			try
			{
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
				AddCarried(made, chain, 1);
				return made;
			}
			finally
			{
				if (go.isAsset)
					EngineLoop.assetDepth--;
			}
		}

		static void Fill(Component owner, HashSet<Type> chain, int level, string within = null, int element = 0)
		{
			if (owner is MonoBehaviour)
				Fill(owner, owner, chain, level, within, element);
		}

		// The saved references of a script, and of the plain [Serializable] objects it holds, which
		// the engine saves inside it; within names the field of the script whose blank this script is,
		// element its place in that field's array.
		static void Fill(object target, Component owner, HashSet<Type> chain, int level, string within, int element)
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
						Fill(current, owner, chain, level, within, element);
						continue;
					}
					string[] line = (within == null ? null : Content(within + "." + f.Name)) ?? Content(target.GetType(), f.Name);
					if (line != null && line.Length > 2 && line[1] == "=")
					{
						if (element + 2 < line.Length)
							f.SetValue(target, Convert.ChangeType(line[element + 2], f.FieldType, CultureInfo.InvariantCulture));
						continue;
					}
					int count;
					bool counted = line != null && line.Length == 2 && int.TryParse(line[1], out count);
					Array slots = current as Array;
					if (line != null && f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1)
					{
						// The art's array: as many objects as its content line says.
						int size = counted ? int.Parse(line[1]) : line.Length - 1;
						if (slots == null || slots.Length != size)
						{
							Array sized = Array.CreateInstance(f.FieldType.GetElementType(), size);
							if (slots != null)
								Array.Copy(slots, sized, Math.Min(slots.Length, size));
							f.SetValue(target, sized);
							slots = sized;
						}
					}
					if (slots != null && f.FieldType.GetArrayRank() == 1)
					{
						// An array the code sized: each empty slot is an empty saved reference.
						for (int i = 0; i < slots.Length; i++)
						{
							if (!(slots.GetValue(i) is Object && (Object)slots.GetValue(i)))
								slots.SetValue(Blank(owner, f.Name + i, f.FieldType.GetElementType(), chain, level,
									line != null && !counted ? new string[] { line[i + 1] } : null, target.GetType().Name + "." + f.Name, i), i);
						}
						continue;
					}
					if (current is Object && (Object)current)
						continue;
					object made = Ancestor(owner, f.FieldType) ?? Blank(owner, f.Name, f.FieldType, chain, level, line != null && !counted ? line : null, target.GetType().Name + "." + f.Name);
					if (made != null)
						f.SetValue(target, made);
				}
			}
		}

		// The nearest ancestor of a script's object that carries the game script a saved reference asks for.
		static Component Ancestor(Component owner, Type ft)
		{
			if (!typeof(MonoBehaviour).IsAssignableFrom(ft) || !IsScript(ft))
				return null;
			for (Transform t = owner.transform.parent; t != null; t = t.parent)
			{
				Component c = t.gameObject.FindComponent(ft);
				if (c != null)
					return c;
			}
			return null;
		}

		// A blank child, in a blank group of its own, standing for an empty reference to a GameObject or
		// component and carrying the scripts its content line names, or null for other types (and for a
		// type already made along this chain).
		static object Blank(Component owner, string name, Type ft, HashSet<Type> chain, int level, string[] scripts, string within = null, int element = 0)
		{
			bool isGameObject = ft == typeof(GameObject);
			bool isComponent = typeof(Component).IsAssignableFrom(ft);
			if (!isGameObject && !isComponent)
				return null;
			List<Type> carried = new List<Type>();
			if (scripts != null)
			{
				for (int i = scripts.Length == 1 ? 0 : 1; i < scripts.Length; i++)
				{
					Type t = EngineLoop.FindType(scripts[i]);
					if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
						carried.Add(t);
				}
			}
			if (chain.Contains(ft) && carried.Count == 0)
				return null;
			if (isComponent && ft.IsAbstract && ft != typeof(Transform) && !carried.Exists(ft.IsAssignableFrom))
				return null;
			GameObject group = new GameObject(name + "Group");
			group.placeholder = true;
			group.transform.SetParent(owner.transform, false);
			GameObject child = new GameObject(name);
			child.placeholder = true;
			child.transform.SetParent(group.transform, false);
			if (scripts != null && Array.IndexOf(scripts, "inactive") > 0)
				child.SetActive(false);
			foreach (Type t in carried)
			{
				Component c = child.AddComponent(t);
				if (c != null && level < Depth && !chain.Contains(t))
				{
					chain.Add(t);
					Fill(c, chain, level + 1);
					AddCarried(c, chain, level + 1);
					chain.Remove(t);
				}
			}
			if (isGameObject)
				return child;
			Component made = child.FindComponent(ft);
			if (made != null)
				return made;
			made = ft == typeof(Transform) ? child.transform : child.AddComponent(ft);
			if (made != null && level < Depth)
			{
				chain.Add(ft);
				Fill(made, chain, level + 1, within, element);
				AddCarried(made, chain, level + 1);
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
