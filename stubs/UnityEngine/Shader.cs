// Stand-in for the Unity engine: a shader known by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

		Shader()
		{
		}

		/// <summary>
		/// Unknown names give a new shader; Unity returns null.
		/// </summary>
		public static Shader Find(string name)
		{
			if (name == null)
				return null;
			Shader s;
			if (!byName.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				byName[name] = s;
			}
			return s;
		}

		public static int PropertyToID(string name)
		{
			return name == null ? 0 : name.GetHashCode();
		}
	}
}
