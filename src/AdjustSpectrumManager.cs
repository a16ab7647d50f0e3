using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marketing event tracking: in-game milestones and purchases. The tracking service is not part of
/// the build, so events are kept in a list and written to the log.
/// </summary>
public class AdjustSpectrumManager
{
	public enum AdjustEventType
	{
		ContentDLStart,
		ContentDLEnd,
		Purchase,
	}

	private static readonly AdjustSpectrumManager _instance = new AdjustSpectrumManager();
	public static AdjustSpectrumManager instance
	{
		get { return _instance; }
	}

	private List<string> _trackedEvents = new List<string>();

	/// <summary>
	/// Events tracked so far, oldest first.
	/// </summary>
	public List<string> trackedEvents { get { return _trackedEvents; } }

	private AdjustSpectrumManager()
	{
	}

	public void TrackInGameEvent(AdjustEventType eventType)
	{
		Track(eventType.ToString());
	}

	/// <summary>
	/// A purchase with its price in the store's currency, the store order and the product codes.
	/// </summary>
	public void TrackPurchaseEvent(string currencyCode, float price, string orderId, string shopCode, string sku, string payload)
	{
		Track(string.Format("{0} {1} {2} order:{3} shop:{4} sku:{5} {6}", AdjustEventType.Purchase, price, currencyCode, orderId, shopCode, sku, payload));
	}

	private void Track(string message)
	{
		_trackedEvents.Add(message);
		Debug.Log("[Adjust] " + message);
	}
}
