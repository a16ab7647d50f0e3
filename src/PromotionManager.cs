/*
 * Holds one promotion's type, progress, title and date window on a lazily created shared instance,
 * and decides whether that promotion is active now.
 */
using UnityEngine;
using System;

public class PromotionManager 
{
    #region Properties

	private PromotionType	_promotionType		= PromotionType.None;
	public PromotionType promotionType
	{
		get { return _promotionType; }
		set { _promotionType = value; }
	}

	private PromotionProgress	_promotionProgress		= PromotionProgress.None;
	public PromotionProgress promotionProgress
	{
		get { return _promotionProgress; }
		set { _promotionProgress = value; }
	}

	private string	_title		= string.Empty;
	public string title
	{
		get { return _title; }
		set { _title = value; }
	}

	/// <summary>
	/// DateTime.MinValue marks an unset date, and the check below fails until both dates are
	/// assigned.
	/// </summary>
	private DateTime	_startDate		= DateTime.MinValue;
	public DateTime startDate
	{
		get { return _startDate; }
		set { _startDate = value; }
	}

	private DateTime	_endedDate		= DateTime.MinValue;
	public DateTime endedDate
	{
		get { return _endedDate; }
		set { _endedDate = value; }
	}

	private static PromotionManager _instance = null;
	public static PromotionManager instance
	{
		get
		{
			if (_instance == null) {
				_instance = new PromotionManager();
			}
			return _instance;
		}
	}

	#endregion

	public PromotionManager()
	{
	}
	
	#region Public Functions

	/// <summary>
	/// True only when both dates and a title are set, the type is neither None nor Max, the current
	/// time lies in the window, and both the short language and the short server name are "kr".
	/// </summary>
	public bool IsSatisfiedPromotionCondition ()
	{
		if (startDate == DateTime.MinValue ||
			endedDate == DateTime.MinValue) 
		{ return false; }

		if (promotionType == PromotionType.None || 
			promotionType == PromotionType.Max) 
		{ return false; }

		if (Global.IsInvalidValue (title)) 
		{ return false; }

		// Both bounds are inclusive and are compared as raw ticks, so the stored dates'
		// DateTimeKind is not taken into account.
		if (UtilFunc.GetUtcNow ().Ticks < startDate.Ticks ||
			UtilFunc.GetUtcNow ().Ticks > endedDate.Ticks) 
		{ return false; }

		if (!GameConfig.instance.GetShortLanguage ().Equals ("kr")) 
		{ return false; }

		if (!GameConfig.instance.GetShortServerName ().Equals ("kr")) 
		{ return false; }

		return true;
	}

	#endregion
}
