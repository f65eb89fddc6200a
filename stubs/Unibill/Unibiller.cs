// Stand-in for the Unibill in-app billing package: items from unibillInventory.json; purchases fail (unpaid) unless a test says complete.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Initialise must run first, since until then AllPurchasableItems is empty; a missing inventory
/// asset still raises onBillerReady, with CRITICAL_ERROR and no items. Each completed purchase adds
/// one to a per-Id count that GetPurchaseCount reads back, and every event goes through Raise.
/// </summary>
public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public PurchasableItem(string id, string localId, string name)
	{
		Id = id;
		LocalId = localId ?? id;
		this.name = name ?? id;
	}

	public string Id { get; private set; }
	public string LocalId { get; private set; }
	public string name { get; private set; }
}

namespace Unibill
{
	public class PurchaseFailedEvent
	{
		public PurchaseFailedEvent(PurchasableItem item, string reason)
		{
			PurchasedItem = item;
			Reason = reason;
		}

		public PurchasableItem PurchasedItem { get; private set; }
		public string Reason { get; private set; }
	}
}

/// <summary>
/// Billing answers at once. Inventory: Resources "unibillInventory.json" =
/// {"items":[{"id":"...","localId":"...","name":"..."}]} (localId and name default to id).
/// Handlers whose target is a destroyed engine object are skipped.
/// </summary>
public static class Unibiller
{
	/// <summary>Test switch: true makes every purchase complete; false (default) makes it fail, unpaid.</summary>
	public static bool CompletePurchases = false;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;
#pragma warning disable 67 // never raised: the stand-in restores nothing and refunds nothing
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseRefunded;
#pragma warning restore 67

	static PurchasableItem[] sItems = new PurchasableItem[0];
	static readonly Dictionary<string, int> sCounts = new Dictionary<string, int>();

	public static PurchasableItem[] AllPurchasableItems { get { return sItems; } }

	public static void Initialise()
	{
		TextAsset inv = Resources.Load<TextAsset>("unibillInventory.json");
		UnibillState state = UnibillState.CRITICAL_ERROR;
		List<PurchasableItem> items = new List<PurchasableItem>();
		if (inv != null)
		{
			using (JsonDocument doc = JsonDocument.Parse(inv.text))
			{
				foreach (JsonElement e in doc.RootElement.GetProperty("items").EnumerateArray())
					items.Add(new PurchasableItem(Str(e, "id"), Str(e, "localId"), Str(e, "name")));
			}
			state = UnibillState.SUCCESS;
		}
		sItems = items.ToArray();
		Raise(onBillerReady, state);
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
	{
		if (item == null)
			return;
		Debug.Log("Unibill: purchase " + item.Id + (CompletePurchases ? " completed" : " refused (unpaid)"));
		if (CompletePurchases)
		{
			sCounts[item.Id] = GetPurchaseCount(item) + 1;
			Raise(onPurchaseComplete, item);
		}
		else
			Raise(onPurchaseFailed, new Unibill.PurchaseFailedEvent(item, "Payment not made: the billing stand-in takes no payment"));
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int n;
		return item != null && sCounts.TryGetValue(item.Id, out n) ? n : 0;
	}

	static string Str(JsonElement e, string key)
	{
		JsonElement v;
		return e.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
	}

	static void Raise<T>(Action<T> ev, T arg)
	{
		if (ev == null)
			return;
		foreach (Delegate d in ev.GetInvocationList())
		{
			UnityEngine.Object o = d.Target as UnityEngine.Object;
			if (d.Target is UnityEngine.Object && o == null)
				continue;
			((Action<T>)d)(arg);
		}
	}
}
