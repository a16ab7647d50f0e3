/*
 * Shows a sequence of Tapjoy placements for one banner place at a time. BannerManager is a
 * singleton that maps each place to an ordered list of placement names and requests their content
 * ahead of time. It waits until every placement of the chosen place has answered (by success,
 * ready content or failure) before showing them one after another. The Tapjoy event handlers set
 * per-placement reply flags and re-check whether showing can start, and each dismiss shows the
 * next placement. When the list runs out or content is missing, the finish handlers run and all
 * state, including reply flags and handlers, is reset.
 */
using System.Collections.Generic;
using TapjoyUnity;

/// <summary>
/// Holds the request state of one named placement. Clear drops the placement object and both flags
/// but keeps the name and place.
/// </summary>
public class BannerInfo
{
	private BannerPlace		_bannerPlace = default(BannerPlace);
	private TJPlacement		_placement;
	private string			_placementName;
	private bool			_isAskedOpen = false;
	private bool			_isHaveReply = false;

	private BannerInfo ()
	{}

	public BannerInfo(BannerPlace bannerPlace, string placement)
	{
		_bannerPlace = bannerPlace;
		_placementName = placement;
	}

	public BannerPlace bannerPlace	{ get {return _bannerPlace;} set{_bannerPlace=value;} }
	public TJPlacement placement	{ get {return _placement;} set{_placement=value;} }
	public string placementName		{ get {return _placementName;} }
	public bool	isAskedOpen			{ get {return _isAskedOpen;} set{_isAskedOpen=value;} }
	public bool	isHaveReply			{ get {return _isHaveReply;} set{_isHaveReply=value;} }

	public void Clear ()
	{
		_placement = null;
		_isAskedOpen = false;
		_isHaveReply = false;
	}
}


public class BannerManager
{
	public delegate void OnFinishBannerHandler();
	private event OnFinishBannerHandler OnFinishBannerEvent;
	
	private static readonly BannerManager _instance = new BannerManager();

	/// <summary>
	/// -1 means no placement has been shown yet; ShowNextBanner increments the index before reading
	/// it.
	/// </summary>
	private int bannerStepIndex;
	private bool isRunningOpen;

	// Banner Placement
	private string[][] bannerPlacementNames = new string[3][];
	private List<BannerInfo> bannerList = new List<BannerInfo>();

	private BannerPlace currentBannerPlace = BannerPlace.None;

	private BannerManager ()
	{
		// The outer array has three slots indexed by BannerPlace value, so these three places must
		// map to 0 to 2. The order of names is the display order.
		bannerPlacementNames[(int)BannerPlace.OutOfService]	= new string[]{"OutOfService","Title1","Title2","Title3"};
		bannerPlacementNames[(int)BannerPlace.Lobby]		= new string[]{"Lobby1", "Lobby2", "Lobby3"};
		bannerPlacementNames[(int)BannerPlace.Contact]		= new string[]{"Contact"};

		// Flattens every name into bannerList so the handlers can find each placement's state by
		// name.
		for(int bpi=0; bpi<bannerPlacementNames.Length; bpi++)
		{
			for(int ppi=0; ppi<bannerPlacementNames[bpi].Length; ppi++)
			{
				BannerInfo bannerInfo = new BannerInfo((BannerPlace)bpi, bannerPlacementNames[bpi][ppi]);
				bannerList.Add(bannerInfo);
			}
		}

		// add event observer.
		TJPlacement.OnRequestSuccess	+= HandlePlacementRequestSuccess;
		// The static Tapjoy events are subscribed once, when the singleton is built.
		TJPlacement.OnContentReady		+= HandlePlacementContentReady;
		TJPlacement.OnRequestFailure	+= HandlePlacementRequestFailure;
		TJPlacement.OnContentShow		+= HandlePlacementContentShow;
		TJPlacement.OnContentDismiss	+= HandlePlacementContentDismiss;
	}
	
	public static BannerManager instance { get { return _instance; } }
	
	public void Clear()
	{
		ClearBannerInfo();
	}

	private void ClearBannerInfo ()
	{
		for(int i=0; i<bannerList.Count; i++)
		{
			BannerInfo bannerInfo = bannerList[i];
			bannerInfo.Clear();
		}

		currentBannerPlace = BannerPlace.None;
		bannerStepIndex = -1;
		OnFinishBannerEvent = null;

		isRunningOpen = false;
	}

	/// <summary>
	/// Placements that already replied are skipped. The rest get a new placement object and a
	/// content request.
	/// </summary>
	public void PreRequestBanner (BannerPlace bannerPlace)
	{
		for(int bi=0; bi<bannerList.Count; bi++)
		{
			BannerInfo bannerInfo = bannerList[bi];
			if(bannerInfo.bannerPlace != bannerPlace)
			{
				continue;
			}
			if(bannerInfo.isHaveReply)
			{
				continue;
			}

			bannerInfo.placement = TJPlacement.CreatePlacement(bannerInfo.placementName);
			if(bannerInfo.placement != null)
			{
				bannerInfo.placement.RequestContent();
			}
		}
	}

	public bool OpenBanner (BannerPlace bannerPlace, OnFinishBannerHandler finishHandler = null)
	{
		if(finishHandler != null)
		{
			// The handler is added before the range check, so it stays registered even when false
			// is returned, until the next finish or Clear.
			OnFinishBannerEvent += finishHandler;
		}

		if(bannerPlace >= BannerPlace.Max)
		{
			return false;
		}

		currentBannerPlace = bannerPlace;
		bannerStepIndex = -1;
		ProcessStartOpenBanner();
		return true;
	}

	private void ProcessStartOpenBanner ()
	{
		if(currentBannerPlace == BannerPlace.None)
		{
			return;
		}
		// Keeps the sequence from starting twice when several handlers call in.
		if(isRunningOpen)
		{
			return;
		}
		// inspection result.
		for(int bi=0; bi<bannerList.Count; bi++)
		{
			// Any placement of the current place still without a reply postpones the start. The
			// handlers call back in as replies arrive.
			BannerInfo bannerInfo = bannerList[bi];
			if(bannerInfo.bannerPlace != currentBannerPlace)
			{
				continue;
			}
			if(! bannerInfo.isHaveReply)
			{
				return;
			}
		}

		// run process
		isRunningOpen = true;
		ShowNextBanner();
	}
	
	public void FinishBanner()
	{
		NotifyFinishBanner ();
	}

	public void CloseBanner ()
	{
		if(isRunningOpen)
		{
			ShowNextBanner();
		}
		else
		{
			// With no sequence running, closing only steps the index and finishes once it passes
			// the last name.
			bannerStepIndex ++;
			if(bannerStepIndex >= bannerPlacementNames[(int)currentBannerPlace].Length)
			{
				NotifyFinishBanner();
				return;
			}
		}
	}

	private BannerInfo GetBannerInfo (string placementName)
	{
		for(int bi=0; bi<bannerList.Count; bi++)
		{
			BannerInfo bannerInfo = bannerList[bi];
			// Returns null when no name matches, and callers dereference the result. Every Tapjoy
			// placement name must therefore come from the table.
			if(bannerInfo.placementName.CompareTo(placementName) == 0)
			{
				return bannerInfo;
			}
		}
		return null;
	}

	private void ShowNextBanner ()
	{
		if(currentBannerPlace == BannerPlace.None)
		{
			NotifyFinishBanner();
			return;
		}

		bannerStepIndex ++;
		// For example, Lobby has three names, so steps 0, 1 and 2 are shown and step 3 finishes.
		if(bannerStepIndex >= bannerPlacementNames[(int)currentBannerPlace].Length)
		{
			NotifyFinishBanner();
			return;
		}

		// Show banner content.
		string placementName = bannerPlacementNames[(int)currentBannerPlace][bannerStepIndex];
		BannerInfo bannerInfo = GetBannerInfo(placementName);
		// check.
		if(bannerInfo.placement == null || ! bannerInfo.placement.IsContentAvailable())
		{
			// For OutOfService, a missing or empty first placement is skipped. Missing content at
			// any other step ends the whole sequence.
			if(currentBannerPlace == BannerPlace.OutOfService && bannerStepIndex == 0)
			{
				ShowNextBanner();
				return;
			}

			NotifyFinishBanner ();
			return;
		}
		bannerInfo.placement.ShowContent();
	}

	private void NotifyFinishBanner ()
	{
		if(OnFinishBannerEvent != null)
		{
			OnFinishBannerEvent();
		}
		// Handlers run before the reset. The reset removes them and all reply flags, so a later
		// open needs a new PreRequestBanner.
		ClearBannerInfo();
	}

	#region Observer Handle

	public void HandlePlacementRequestSuccess (TJPlacement placement)
	{
		// When content is available, HandlePlacementContentReady marks the reply instead.
		if(placement.IsContentAvailable())
		{
			return;
		}

		BannerInfo bannerInfo = GetBannerInfo(placement.GetName());
		bannerInfo.isHaveReply = true;

		if(bannerInfo.bannerPlace == currentBannerPlace)
		{
			ProcessStartOpenBanner();
		}
	}
	
	public void HandlePlacementContentReady (TJPlacement placement)
	{
		if(placement.IsContentAvailable())
		{
			BannerInfo bannerInfo = GetBannerInfo(placement.GetName());
			bannerInfo.isHaveReply = true;
			if(bannerInfo.bannerPlace == currentBannerPlace)
			{
				ProcessStartOpenBanner();
			}
		}
	}
	
	public void HandlePlacementRequestFailure(TJPlacement placement, string error)
	{
		BannerInfo bannerInfo = GetBannerInfo(placement.GetName());
		// A failure counts as a reply, so one failed request cannot stall the start.
		bannerInfo.isHaveReply = true;

		if(bannerInfo.bannerPlace == currentBannerPlace)
		{
			ProcessStartOpenBanner();
		}
	}
	
	public void HandlePlacementContentShow(TJPlacement placement)
	{}

	public void HandlePlacementContentDismiss(TJPlacement placement)
	{
		// Dismissing the first OutOfService placement ends the whole sequence instead of showing
		// the rest.
		if(currentBannerPlace == BannerPlace.OutOfService && bannerStepIndex == 0)
		{
			NotifyFinishBanner();
			return;
		}
		BannerInfo bannerInfo = GetBannerInfo(placement.GetName());
		// Dismisses from another place do not move the current sequence.
		if(bannerInfo.bannerPlace != currentBannerPlace)
		{
			return;
		}
		ShowNextBanner();
	}
	
	#endregion
}
