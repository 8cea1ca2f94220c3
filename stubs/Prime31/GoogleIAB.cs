// Stand-in for the Prime31 Google In-App Billing Android plug-in. Nobody pays here: billing is
// supported, the inventory holds no purchases and a purchase fails, unless a test's own call to
// MarkPaidForTest says a product was paid for. Answers come on a later frame, as from Google Play.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		// Only Purchased is ever read by the game or given here.
		public enum GooglePurchaseState
		{
			Purchased
		}

		public string productId { get; private set; }
		public GooglePurchaseState purchaseState { get; private set; }

		internal GooglePurchase(string productId)
		{
			this.productId = productId;
			purchaseState = GooglePurchaseState.Purchased;
		}
	}

	// Product details; the game never reads them, and none are given.
	public class GoogleSkuInfo
	{
	}

	public static class GoogleIAB
	{
		// Google Play's "user canceled" response: with no payment made, the purchase never completes.
		const int unpaidResponse = 1;

		// Products paid for and not consumed yet; only MarkPaidForTest adds to it.
		static HashSet<string> paid = new HashSet<string>();

		/// For tests only (internal, seen by the tests' assembly alone): the player has paid for the
		/// product, so its purchase succeeds and the inventory holds it until it is consumed.
		/// Nothing else marks a product paid.
		internal static void MarkPaidForTest(string productId)
		{
			paid.Add(productId);
		}

		// The public key only matters to Google Play's signature checks.
		public static void init(string publicKey)
		{
			GoogleIABManager.PostBillingSupported();
		}

		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			foreach (string sku in skus)
				if (paid.Contains(sku)) purchases.Add(new GooglePurchase(sku));
			GoogleIABManager.PostInventory(purchases, new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct(string productId)
		{
			if (paid.Contains(productId))
			{
				Host.Print("[billing] purchase " + productId + ": paid");
				GoogleIABManager.PostPurchaseSucceeded(new GooglePurchase(productId));
			}
			else
			{
				Host.Print("[billing] purchase " + productId + ": not paid");
				GoogleIABManager.PostPurchaseFailed("Purchase of " + productId + " was not paid", unpaidResponse);
			}
		}

		// The paid mark goes at once, so that a second consume of the same purchase fails.
		public static void consumeProduct(string productId)
		{
			if (paid.Remove(productId))
			{
				Host.Print("[billing] consumed " + productId);
				GoogleIABManager.PostConsumeSucceeded(new GooglePurchase(productId));
			}
			else
			{
				GoogleIABManager.PostConsumeFailed(productId + " is not owned");
			}
		}

		/// Forgets paid products and the events' subscribers, for a fresh session in the same process.
		public static void Reset()
		{
			paid.Clear();
			GoogleIABManager.Clear();
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		// Only this class may raise or clear its events, so the plug-in goes through these.
		internal static void PostBillingSupported()
		{
			Host.Post(() => { if (billingSupportedEvent != null) billingSupportedEvent(); });
		}

		internal static void PostInventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			Host.Post(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); });
		}

		internal static void PostPurchaseSucceeded(GooglePurchase purchase)
		{
			Host.Post(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); });
		}

		internal static void PostPurchaseFailed(string error, int response)
		{
			Host.Post(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); });
		}

		internal static void PostConsumeSucceeded(GooglePurchase purchase)
		{
			Host.Post(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); });
		}

		internal static void PostConsumeFailed(string error)
		{
			Host.Post(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); });
		}

		internal static void Clear()
		{
			billingSupportedEvent = null;
			queryInventorySucceededEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
		}
	}
}
