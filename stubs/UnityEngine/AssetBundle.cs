// Stand-in for the Unity engine: a packed set of assets. The packed format is not read here: a bundle keeps
// its bytes, and what is loaded from it comes as Resources.Load gives it (data folder text, else a placeholder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		byte[] data = new byte[0];

		AssetBundle()
		{
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			if (binary == null || binary.Length == 0)
				return null;
			AssetBundle bundle = new AssetBundle();
			bundle.data = binary;
			EngineLoop.RegisterAsset(bundle);
			return bundle;
		}

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			return CreateFromMemoryImmediate(binary);
		}

		public static AssetBundle CreateFromFile(string path)
		{
			return LoadFromFile(path);
		}

		public static AssetBundle LoadFromFile(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return null;
			AssetBundle bundle = CreateFromMemoryImmediate(File.ReadAllBytes(path));
			if (bundle != null)
				bundle.name = Path.GetFileNameWithoutExtension(path);
			return bundle;
		}

		public int size
		{
			get { return data.Length; }
		}

		public Object mainAsset
		{
			get { return LoadAsset(name, typeof(GameObject)); }
		}

		/// <summary>
		/// This stub gives true for any non-empty name, unlike Unity, which checks what the bundle
		/// holds.
		/// </summary>
		public bool Contains(string name)
		{
			return !string.IsNullOrEmpty(name);
		}

		public Object Load(string name)
		{
			return LoadAsset(name, typeof(Object));
		}

		public Object Load(string name, Type type)
		{
			return LoadAsset(name, type);
		}

		public Object LoadAsset(string name)
		{
			return LoadAsset(name, typeof(Object));
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return LoadAsset(name, typeof(T)) as T;
		}

		public Object LoadAsset(string name, Type type)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			if (type == null)
				type = typeof(Object);
			string key = type.FullName + "|" + name;
			Object found;
			if (loaded.TryGetValue(key, out found) && found)
				return found;
			found = Resources.LoadFresh(name, type);
			if (found != null)
				loaded[key] = found;
			return found;
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return new AssetBundleRequest(LoadAsset(name, type));
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			return LoadAssetAsync(name, type);
		}

		/// <summary>
		/// This stub gives only the assets already loaded through LoadAsset, unlike Unity, which
		/// loads everything in the bundle.
		/// </summary>
		public Object[] LoadAllAssets()
		{
			return new List<Object>(loaded.Values).ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object o in loaded.Values)
					DestroyImmediate(o);
			}
			loaded.Clear();
			EngineLoop.UnregisterAsset(this);
		}
	}
}
