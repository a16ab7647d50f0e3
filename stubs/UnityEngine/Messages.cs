// Stand-in for the Unity engine: calls a script's message methods (Awake, Update, ...) by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// The methods of that name, from the most derived class up.
		static MethodInfo[] Lookup(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				cache[type] = byName;
			}
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						list.Add(m);
				}
			}
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		internal static bool Has(Object target, string name)
		{
			return Lookup(target.GetType(), name).Length > 0;
		}

		// With a value: the method that takes it, else one without parameters. Without: the reverse.
		static MethodInfo Pick(Object target, string name, object value, bool hasValue)
		{
			MethodInfo[] methods = Lookup(target.GetType(), name);
			MethodInfo none = null;
			MethodInfo one = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (none == null)
						none = m;
				}
				else if (one == null && (value == null ? !hasValue || !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					one = m;
				}
			}
			if (hasValue)
				return one ?? none;
			return none ?? one;
		}

		// Calls the method and returns what it returned (an IEnumerator for a coroutine method).
		internal static object Call(Object target, string name, object value)
		{
			MethodInfo m = Pick(target, name, value, value != null);
			if (m == null)
				return null;
			return Invoke(target, m, value);
		}

		static object Invoke(Object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args;
			if (ps.Length == 0)
				args = null;
			else if (value == null && ps[0].ParameterType.IsValueType)
				args = new object[] { Activator.CreateInstance(ps[0].ParameterType) };
			else
				args = new object[] { value };
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, target);
			}
			catch (Exception e)
			{
				Debug.LogException(e, target);
			}
			return null;
		}

		// Sends a message: a method that returns IEnumerator runs as a coroutine. True when the target had it.
		internal static bool Send(Object target, string name, object value)
		{
			MethodInfo m = Pick(target, name, value, value != null);
			if (m == null)
				return false;
			object result = Invoke(target, m, value);
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour mb = target as MonoBehaviour;
			if (routine != null && mb != null && !mb.destroyed && mb.gameObject.activeInHierarchy)
				EngineLoop.StartRoutine(mb, routine, name);
			return true;
		}
	}
}
