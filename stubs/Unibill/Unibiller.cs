// Stand-in for the Unibill billing plug-in. It answers unpaid: nothing is restored, items have no
// price, and every purchase fails. Only a test's own call (CompletePurchase, internal to this
// assembly and the tests) raises a completed purchase.
using System;
using Unibill;
using UnityEngine;

public class PurchasableItem
{
	public string Id;
	public string localizedPriceString;
	public string isoCurrencySymbol;
	public bool AvailableToPurchase = true;
}

public static class Unibiller
{
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;

	public static void Initialise(object products) { Engine.Print("[billing] initialised"); }
	public static void restoreTransactions() { Engine.Print("[billing] restore purchases: none"); }
	public static PurchasableItem GetPurchasableItemById(string id) { return new PurchasableItem { Id = id }; }

	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Engine.Print("[billing] purchase " + item.Id + ": declined, unpaid");
		if (onPurchaseFailed != null) onPurchaseFailed(new PurchaseFailedEvent { PurchasedItem = item, Reason = PurchaseFailureReason.PaymentDeclined });
	}

	internal static void CompletePurchase(string id, string localizedPrice, string currency)
	{
		var item = new PurchasableItem { Id = id, localizedPriceString = localizedPrice, isoCurrencySymbol = currency };
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = item });
	}
}

namespace Unibill
{
	public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem;
		public PurchaseFailureReason Reason;
	}
}
