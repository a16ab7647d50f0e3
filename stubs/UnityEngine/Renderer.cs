// Stand-in for the Unity engine: a component that draws; here it only holds its materials and bounds.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		Material[] own;

		public bool enabled { get; set; } = true;

		public Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new Material[] { value }; own = null; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = value == null ? new Material[0] : (Material[])value.Clone(); own = null; }
		}

		// Reading materials gives this renderer its own copies, as callers that change them expect.
		public Material[] materials
		{
			get
			{
				if (own == null)
				{
					own = new Material[shared.Length];
					for (int i = 0; i < shared.Length; i++)
						own[i] = shared[i] == null ? null : new Material(shared[i]);
				}
				return (Material[])own.Clone();
			}
			set { own = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material material
		{
			get
			{
				Material[] m = materials;
				return m.Length > 0 ? m[0] : null;
			}
			set { materials = new Material[] { value }; }
		}

		public int sortingOrder { get; set; }

		public string sortingLayerName { get; set; } = "Default";

		public bool isVisible
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}
}
