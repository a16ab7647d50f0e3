// Stands in for HOTween's TweenEvent: what a callback with parameters receives.
namespace Holoville.HOTween
{
	public class TweenEvent
	{
		public TweenEvent(Tweener tween, object[] parms)
		{
			this.tween = tween;
			this.parms = parms;
		}

		public Tweener tween { get; private set; }

		/// <summary>The parameters given with the callback, in their order.</summary>
		public object[] parms { get; private set; }
	}
}
