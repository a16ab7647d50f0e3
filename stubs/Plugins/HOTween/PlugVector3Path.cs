// Stands in for HOTween's PlugVector3Path: a tween value that runs a Vector3 along a path of points.
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		readonly Vector3[] points;
		readonly float[] lengths;
		readonly float total;

		public PlugVector3Path(Vector3[] p_path)
		{
			points = p_path != null ? (Vector3[])p_path.Clone() : new Vector3[0];
			lengths = new float[points.Length > 1 ? points.Length - 1 : 0];
			total = 0f;
			for (int i = 0; i < lengths.Length; ++i)
			{
				lengths[i] = Vector3.Distance(points[i], points[i + 1]);
				total += lengths[i];
			}
		}

		/// <summary>The point at the given share (0..1) of the path's length.</summary>
		public Vector3 GetPoint(float t)
		{
			if (points.Length == 0) return Vector3.zero;
			if (points.Length == 1 || total <= 0f) return points[t >= 1f ? points.Length - 1 : 0];
			float distance = Mathf.Clamp01(t) * total;
			for (int i = 0; i < lengths.Length; ++i)
			{
				if (distance <= lengths[i] || i == lengths.Length - 1)
				{
					float share = lengths[i] > 0f ? Mathf.Clamp01(distance / lengths[i]) : 1f;
					return Vector3.Lerp(points[i], points[i + 1], share);
				}
				distance -= lengths[i];
			}
			return points[points.Length - 1];
		}
	}
}
