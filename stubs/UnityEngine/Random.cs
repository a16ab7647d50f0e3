// Stand-in for the Unity engine: the shared random number source.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random source = new System.Random();

		public static int seed
		{
			set { source = new System.Random(value); }
		}

		public static void InitState(int newSeed)
		{
			seed = newSeed;
		}

		// Whole numbers: from min up to but not including max.
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return source.Next(min, max);
		}

		// Fractions: from min to max, both included.
		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}

		public static float value
		{
			get { return (float)source.NextDouble(); }
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, Mathf.PI * 2f);
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}

		public static Quaternion rotation
		{
			get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
		}
	}
}
