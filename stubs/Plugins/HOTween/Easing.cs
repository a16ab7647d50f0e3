// Stands in for HOTween's easing equations: maps elapsed share (0..1) to progress for each EaseType.
using System;

namespace Holoville.HOTween
{
	internal static class Easing
	{
		public static float Evaluate(EaseType ease, float t)
		{
			double x = t < 0f ? 0.0 : (t > 1f ? 1.0 : t);
			return (float)Compute(ease, x);
		}

		static double Compute(EaseType ease, double x)
		{
			const double c1 = 1.70158;
			const double c2 = c1 * 1.525;
			const double c3 = c1 + 1.0;
			const double c4 = 2.0 * Math.PI / 3.0;
			const double c5 = 2.0 * Math.PI / 4.5;
			switch (ease)
			{
				case EaseType.Linear: return x;
				case EaseType.EaseInSine: return 1.0 - Math.Cos(x * Math.PI / 2.0);
				case EaseType.EaseOutSine: return Math.Sin(x * Math.PI / 2.0);
				case EaseType.EaseInOutSine: return -(Math.Cos(Math.PI * x) - 1.0) / 2.0;
				case EaseType.EaseInQuad: return x * x;
				case EaseType.EaseOutQuad: return 1.0 - (1.0 - x) * (1.0 - x);
				case EaseType.EaseInOutQuad: return x < 0.5 ? 2.0 * x * x : 1.0 - Math.Pow(-2.0 * x + 2.0, 2) / 2.0;
				case EaseType.EaseInCubic: return x * x * x;
				case EaseType.EaseOutCubic: return 1.0 - Math.Pow(1.0 - x, 3);
				case EaseType.EaseInOutCubic: return x < 0.5 ? 4.0 * x * x * x : 1.0 - Math.Pow(-2.0 * x + 2.0, 3) / 2.0;
				case EaseType.EaseInQuart: return Math.Pow(x, 4);
				case EaseType.EaseOutQuart: return 1.0 - Math.Pow(1.0 - x, 4);
				case EaseType.EaseInOutQuart: return x < 0.5 ? 8.0 * Math.Pow(x, 4) : 1.0 - Math.Pow(-2.0 * x + 2.0, 4) / 2.0;
				case EaseType.EaseInQuint: return Math.Pow(x, 5);
				case EaseType.EaseOutQuint: return 1.0 - Math.Pow(1.0 - x, 5);
				case EaseType.EaseInOutQuint: return x < 0.5 ? 16.0 * Math.Pow(x, 5) : 1.0 - Math.Pow(-2.0 * x + 2.0, 5) / 2.0;
				case EaseType.EaseInExpo: return x == 0.0 ? 0.0 : Math.Pow(2.0, 10.0 * x - 10.0);
				case EaseType.EaseOutExpo: return x == 1.0 ? 1.0 : 1.0 - Math.Pow(2.0, -10.0 * x);
				case EaseType.EaseInOutExpo:
					if (x == 0.0 || x == 1.0) return x;
					return x < 0.5 ? Math.Pow(2.0, 20.0 * x - 10.0) / 2.0 : (2.0 - Math.Pow(2.0, -20.0 * x + 10.0)) / 2.0;
				case EaseType.EaseInCirc: return 1.0 - Math.Sqrt(1.0 - x * x);
				case EaseType.EaseOutCirc: return Math.Sqrt(1.0 - Math.Pow(x - 1.0, 2));
				case EaseType.EaseInOutCirc:
					return x < 0.5 ? (1.0 - Math.Sqrt(1.0 - Math.Pow(2.0 * x, 2))) / 2.0 : (Math.Sqrt(1.0 - Math.Pow(-2.0 * x + 2.0, 2)) + 1.0) / 2.0;
				case EaseType.EaseInElastic:
					if (x == 0.0 || x == 1.0) return x;
					return -Math.Pow(2.0, 10.0 * x - 10.0) * Math.Sin((x * 10.0 - 10.75) * c4);
				case EaseType.EaseOutElastic:
					if (x == 0.0 || x == 1.0) return x;
					return Math.Pow(2.0, -10.0 * x) * Math.Sin((x * 10.0 - 0.75) * c4) + 1.0;
				case EaseType.EaseInOutElastic:
					if (x == 0.0 || x == 1.0) return x;
					return x < 0.5
						? -(Math.Pow(2.0, 20.0 * x - 10.0) * Math.Sin((20.0 * x - 11.125) * c5)) / 2.0
						: Math.Pow(2.0, -20.0 * x + 10.0) * Math.Sin((20.0 * x - 11.125) * c5) / 2.0 + 1.0;
				case EaseType.EaseInBack: return c3 * x * x * x - c1 * x * x;
				case EaseType.EaseOutBack: return 1.0 + c3 * Math.Pow(x - 1.0, 3) + c1 * Math.Pow(x - 1.0, 2);
				case EaseType.EaseInOutBack:
					return x < 0.5
						? Math.Pow(2.0 * x, 2) * ((c2 + 1.0) * 2.0 * x - c2) / 2.0
						: (Math.Pow(2.0 * x - 2.0, 2) * ((c2 + 1.0) * (x * 2.0 - 2.0) + c2) + 2.0) / 2.0;
				case EaseType.EaseInBounce: return 1.0 - Bounce(1.0 - x);
				case EaseType.EaseOutBounce: return Bounce(x);
				case EaseType.EaseInOutBounce:
					return x < 0.5 ? (1.0 - Bounce(1.0 - 2.0 * x)) / 2.0 : (1.0 + Bounce(2.0 * x - 1.0)) / 2.0;
			}
			return x;
		}

		static double Bounce(double x)
		{
			const double n1 = 7.5625;
			const double d1 = 2.75;
			if (x < 1.0 / d1) return n1 * x * x;
			if (x < 2.0 / d1) { x -= 1.5 / d1; return n1 * x * x + 0.75; }
			if (x < 2.5 / d1) { x -= 2.25 / d1; return n1 * x * x + 0.9375; }
			x -= 2.625 / d1;
			return n1 * x * x + 0.984375;
		}
	}
}
