// Stand-in for the Unity engine: finds the repository's data folder, where text assets are read from.
using System;
using System.IO;

namespace UnityEngine
{
	internal static class DataFolder
	{
		static bool searched;
		static string root;

		/// <summary>The folder that contains data/, found by walking up from the current and the program folder.</summary>
		internal static string Root
		{
			get
			{
				if (!searched)
				{
					searched = true;
					root = Search(Directory.GetCurrentDirectory()) ?? Search(AppContext.BaseDirectory);
				}
				return root;
			}
		}

		static string Search(string start)
		{
			try
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					if (Directory.Exists(Path.Combine(d.FullName, "data")))
						return d.FullName;
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>The file for an asset path under data/, trying the path as given and with common text endings.</summary>
		internal static string Find(string assetPath)
		{
			if (Root == null || string.IsNullOrEmpty(assetPath))
				return null;
			string rel = assetPath.Replace('\\', '/').TrimStart('/');
			string baseDir = Path.Combine(Root, "data");
			foreach (string ending in new string[] { "", ".txt", ".bytes", ".csv", ".json", ".xml" })
			{
				string full = Path.Combine(baseDir, rel + ending);
				if (File.Exists(full))
					return full;
			}
			return null;
		}
	}
}
