// Stand-in for the Unity engine: an axis-aligned box given by centre and size.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		Vector3 centre;
		Vector3 half;

		public Bounds(Vector3 center, Vector3 size)
		{
			centre = center;
			half = size * 0.5f;
		}

		public Vector3 center
		{
			get { return centre; }
			set { centre = value; }
		}

		public Vector3 size
		{
			get { return half * 2f; }
			set { half = value * 0.5f; }
		}

		public Vector3 extents
		{
			get { return half; }
			set { half = value; }
		}

		public Vector3 min
		{
			get { return centre - half; }
			set { SetMinMax(value, max); }
		}

		public Vector3 max
		{
			get { return centre + half; }
			set { SetMinMax(min, value); }
		}

		public void SetMinMax(Vector3 newMin, Vector3 newMax)
		{
			half = (newMax - newMin) * 0.5f;
			centre = newMin + half;
		}

		public void Encapsulate(Vector3 point)
		{
			SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
		}

		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}

		public void Expand(float amount)
		{
			half += new Vector3(amount, amount, amount) * 0.5f;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public bool Intersects(Bounds other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		public override string ToString()
		{
			return "Center: " + centre + ", Extents: " + half;
		}
	}
}
