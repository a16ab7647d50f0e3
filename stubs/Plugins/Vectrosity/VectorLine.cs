// Stands in for Vectrosity's VectorLine: a screen-space line through 2D points. Nothing is drawn; the points are kept.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		public string name;
		public Color color;
		public Material material;
		public float lineWidth;
		public LineType lineType;

		/// <summary>The line's points; callers may insert and remove.</summary>
		public List<Vector2> points2;

		/// <summary>Places the line in the world; the identity unless set.</summary>
		public Matrix4x4 transformMatrix = Matrix4x4.identity;

		/// <summary>How many times the line has been drawn.</summary>
		public int drawCount { get; private set; }

		public VectorLine(string name, Vector2[] points, Color color, Material material, float width, LineType lineType)
		{
			this.name = name;
			this.points2 = points != null ? new List<Vector2>(points) : new List<Vector2>();
			this.color = color;
			this.material = material;
			this.lineWidth = width;
			this.lineType = lineType;
		}

		public void Draw()
		{
			++drawCount;
		}
	}
}
