/*
 * Drives the purchase manager's confirm step with the store unavailable and then during a
 * restoration. Each test records the restoration events raised and checks that no transaction
 * stays open.
 */
using System.Collections.Generic;
using Xunit;

public class BillingTests
{
	[Fact]
	public void PurchaseWhenTheStoreIsUnavailableEndsUnpaidAndGrantsNothing()
	{
		InAppPurchaseManager purchases = InAppPurchaseManager.instance;
		// The manager is a shared instance, so each test clears it to start from no transaction.
		purchases.Clear();
		int cash = LordUserManager.instance.lordUser.cash;
		List<PurchaseRestorationEvent> events = new List<PurchaseRestorationEvent>();
		EventGenerator.DelegatePurchaseRestoration onEvent = e => events.Add(e);
		EventGenerator.instance.OnPurchaseRestoration += onEvent;
		try
		{
			purchases.ConfirmedPurchaseShop(0x1001);

			// Exactly one Fail event is expected, and the lord's cash must not change.
			Assert.Equal(new[] { PurchaseRestorationEvent.Fail }, events);
			Assert.False(purchases.IABTransaction);
			Assert.Equal(RestorationPurchaseType.None, purchases.restorationPurchaseType);
			Assert.Equal(cash, LordUserManager.instance.lordUser.cash);
		}
		finally
		{
			EventGenerator.instance.OnPurchaseRestoration -= onEvent;
		}
	}

	[Fact]
	public void NoPurchaseStartsWhileARestorationRuns()
	{
		InAppPurchaseManager purchases = InAppPurchaseManager.instance;
		purchases.Clear();
		// A restoration the user asked for is marked as running before the purchase.
		purchases.restorationPurchaseType = RestorationPurchaseType.UserRequest;
		List<PurchaseRestorationEvent> events = new List<PurchaseRestorationEvent>();
		EventGenerator.DelegatePurchaseRestoration onEvent = e => events.Add(e);
		EventGenerator.instance.OnPurchaseRestoration += onEvent;
		try
		{
			purchases.ConfirmedPurchaseShop(0x1001);

			// While the restoration runs, the purchase is refused without raising any event, not
			// even Fail.
			Assert.Empty(events);
			Assert.False(purchases.IABTransaction);
		}
		finally
		{
			EventGenerator.instance.OnPurchaseRestoration -= onEvent;
			purchases.Clear();
		}
	}
}
