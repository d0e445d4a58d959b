// Stand-in for OpenIAB (OnePF), the billing plug-in. A purchase answers unpaid: it logs and raises
// the purchase failed event. Only a test's own call to PayLastPurchase makes it answer paid.
using System;
using UnityEngine;

namespace OnePF
{
	public class Purchase
	{
		public string Sku { get; internal set; }
	}

	public static class OpenIABEventManager
	{
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		internal static void Succeed(Purchase purchase)
		{
			if(purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
		}

		internal static void Fail(string error)
		{
			if(purchaseFailedEvent != null) purchaseFailedEvent(error);
		}
	}

	public static class OpenIAB
	{
		static string lastSku;

		public static void purchaseProduct(string sku, string developerPayload)
		{
			lastSku = sku;
			Debug.Log("OpenIAB purchase " + sku + ": not paid");
			OpenIABEventManager.Fail("not paid: " + sku);
		}

		// For tests only: the store answers paid for the product last asked for.
		public static void PayLastPurchase()
		{
			OpenIABEventManager.Succeed(new Purchase { Sku = lastSku });
		}
	}
}
