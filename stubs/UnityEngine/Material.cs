// Stand-in for the Unity engine: a shader with its property values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, object> values = new Dictionary<string, object>();

		Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader == null ? string.Empty : shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			values = new Dictionary<string, object>(source.values);
			name = source.name;
			renderQueue = source.renderQueue;
		}

		public Shader shader { get; set; }

		public int renderQueue { get; set; } = -1;

		public Color color
		{
			// With nothing stored this reads white and logs nothing; Unity logs an error when the
			// material's shader has no _Color property.
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		// A blank material has the properties it was given, plus the usual colour and texture.
		public bool HasProperty(string propertyName)
		{
			return propertyName != null && (values.ContainsKey(propertyName) || propertyName == "_Color" || propertyName == "_MainTex");
		}

		T Get<T>(string propertyName, T fallback)
		{
			object v;
			return propertyName != null && values.TryGetValue(propertyName, out v) && v is T ? (T)v : fallback;
		}

		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int value) { values[propertyName] = (float)value; }
		public int GetInt(string propertyName) { return (int)Get(propertyName, 0f); }
		public void SetColor(string propertyName, Color value) { values[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetVector(string propertyName, Vector4 value) { values[propertyName] = value; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetTexture(string propertyName, Texture value) { values[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
	}
}
