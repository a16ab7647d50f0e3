/*
 * Plain holder for one purchase record's store fields.
 */
using UnityEngine;

public class RecoveryPurchaseInfo
{
	public string orderId;
	public string packageName;
	public string productId;
	public long purchaseTime;
	public int state;
	public string purchaseToken;
	public string developerPayload;
}
