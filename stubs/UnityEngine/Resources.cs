// Stand-in for the Unity engine: loads assets by path. Text assets come from the data folder; anything
// else that is not there loads as a blank placeholder (see Placeholders).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			if (systemTypeInstance == null)
				systemTypeInstance = typeof(Object);
			string key = systemTypeInstance.FullName + "|" + path;
			Object found;
			if (loaded.TryGetValue(key, out found) && found)
				return found;
			found = LoadFresh(path, systemTypeInstance);
			if (found != null)
				loaded[key] = found;
			return found;
		}

		internal static Object LoadFresh(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				string file = DataFolder.Find(path);
				if (file == null)
					return null;
				TextAsset asset = new TextAsset(File.ReadAllBytes(file));
				asset.name = Placeholders.LastPart(path);
				return asset;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = Placeholders.BuildPrefab(path, type == typeof(Object) || type == typeof(GameObject) ? null : type);
				if (typeof(Component).IsAssignableFrom(type))
					return prefab.GetComponent(type);
				return prefab;
			}
			return Placeholders.BuildAsset(path, type);
		}

		/// <summary>
		/// These overloads always give an empty array, whatever is under the path; Unity returns
		/// every asset found there.
		/// </summary>
		public static Object[] LoadAll(string path)
		{
			return new Object[0];
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return new T[0];
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return new ResourceRequest(Load(path));
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return new ResourceRequest(Load<T>(path));
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			return new ResourceRequest(Load(path, type));
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			if (ReferenceEquals(assetToUnload, null))
				return;
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
			{
				if (ReferenceEquals(pair.Value, assetToUnload))
					loaded.Remove(pair.Key);
			}
		}

		/// <summary>
		/// Frees nothing, and the load cache keeps every entry; Unity unloads assets that nothing
		/// references any longer.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return AsyncOperation.Done();
		}
	}
}
