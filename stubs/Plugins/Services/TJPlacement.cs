// Stand-in for the Tapjoy SDK's placement: a request answers at once with no content, and showing
// content reports it dismissed, so banner sequences finish.
namespace TapjoyUnity
{
	public class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);
		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
		public delegate void OnContentReadyHandler(TJPlacement placement);
		public delegate void OnContentShowHandler(TJPlacement placement);
		public delegate void OnContentDismissHandler(TJPlacement placement);

		public static event OnRequestSuccessHandler OnRequestSuccess;
		public static event OnRequestFailureHandler OnRequestFailure;
		public static event OnContentReadyHandler OnContentReady;
		public static event OnContentShowHandler OnContentShow;
		public static event OnContentDismissHandler OnContentDismiss;

		readonly string placementName;

		TJPlacement(string name)
		{
			placementName = name;
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		public string GetName()
		{
			return placementName;
		}

		public bool IsContentAvailable()
		{
			return false;
		}

		public bool IsContentReady()
		{
			return false;
		}

		/// <summary>
		/// This stub raises OnRequestSuccess synchronously, inside the call, where Tapjoy answers
		/// later.
		/// </summary>
		public void RequestContent()
		{
			if (OnRequestSuccess != null)
				OnRequestSuccess(this);
		}

		/// <summary>
		/// This stub raises OnContentDismiss at once and never OnContentShow, where Tapjoy shows
		/// the content before dismissing it.
		/// </summary>
		public void ShowContent()
		{
			if (OnContentDismiss != null)
				OnContentDismiss(this);
		}
	}
}
