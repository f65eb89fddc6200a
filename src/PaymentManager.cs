/*
 * Connects the game to the Unibiller store and credits diamonds for completed purchases. Start
 * checks that the inventory resource exists, attaches its handlers to Unibiller's events,
 * initialises the biller and caches its purchasable items. A button passes an index into
 * PurchaseItemsID, and the cached item with that local id is handed to Unibiller to buy. When a
 * purchase completes, onPurchased maps the item's Id to a diamond amount and adds it to the
 * UserProfile singleton.
 */
using UnityEngine;
using RalraLia;
using GFramework;
using System;

public class PaymentManager : GFramework.SingletonMono<PaymentManager> {

	PurchasableItem[] items;
	/// <summary>
	/// Order matters: PurchaseItems values are cast to int and used as indexes into this array, so
	/// reordering it changes which product a given button buys.
	/// </summary>
	public static String[] PurchaseItemsID = {
		"com.lorladex.soccerchampion.starterpack001", 
		"com.lorladex.soccerchampion.starterpack005",
		"com.lorladex.soccerchampion.002paydiamonds",
		"com.lorladex.soccerchampion.005paydiamonds",
		"com.lorladex.soccerchampion.010paydiamonds",
		"com.lorladex.soccerchampion.025paydiamonds",
		"com.lorladex.soccerchampion.050paydiamonds",
		"com.lorladex.soccerchampion.100paydiamonds",
		"com.lorladex.soccerchampion.combopack005",
		"com.lorladex.soccerchampion.combopack010",
		"com.lorladex.soccerchampion.combopack025",
		"com.lorladex.soccerchampion.combopack050",
		"com.lorladex.soccerchampion.combopack100"
	};
	public int diamondEvent=1;	
	[HideInInspector] public bool isBuyPayment=false;
	int countFrameDelay_onFailed;
	// Use this for initialization
	void Start () {
		// Without the inventory resource, an error is logged and the GameObject is deactivated
		// before any handler is attached, so items is never filled.
		if (Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}

		// Handlers are attached before Initialise so that any event Initialise raises reaches
		// them.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseComplete += onPurchased;
		Unibiller.onPurchaseRefunded += onRefunded;
		Unibiller.Initialise();
		// purchaseItemClick searches this cached array.
		items = Unibiller.AllPurchasableItems;
	}
	void onFailed (Unibill.PurchaseFailedEvent e) {
		Debug.Log("Purchase failed: "+e.PurchasedItem.Id);
		Debug.Log(e.Reason);
	}
	/// <summary>
	/// The index arrives as text, such as a string argument set on a UI button: "2" becomes
	/// PurchaseItemsID[2], the 002paydiamonds product. int.Parse throws on text that is not an
	/// integer.
	/// </summary>
	public void BtnpurchaseItemClick (string IDItem) {
		purchaseItemClick((PurchaseItems)int.Parse(IDItem));
	}
	public void purchaseItemClick(PurchaseItems itemidx)
	{
		// Linear search comparing each item's LocalId with the chosen id: the first match starts
		// the purchase and ends the loop. If nothing matches, nothing happens.
		for (int i = 0; i < items.Length; ++i)
		{
			if(items[i].LocalId==PurchaseItemsID[(int)itemidx])
			{
				Unibiller.initiatePurchase(items[i]);
				break;
			}
		}
	}
	
	void onBillerReady (UnibillState state) {
		Debug.Log ("onBillerReady:"+state);
	}
	
	void onTransactionsRestored (bool success) {
		Debug.Log ("Transactions restored.");
	}

	void onPurchased (PurchasableItem item) {
		Debug.Log("Purchase OK: "+item.Id);
		Debug.Log (string.Format ("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
		
		// The switch is keyed on item.Id, and each reward goes through AddDiamond, which also
		// saves the profile and notifies the UI. For example, 010paydiamonds adds 1200 diamonds.
		// Ids that are not listed, and the cases holding only a break, grant nothing.
		switch (item.Id)
		{


		
		case "com.lorladex.soccerchampion.002paydiamonds":
			Singleton<UserProfile>.instance.AddDiamond(100);
			break;
			
		case "com.lorladex.soccerchampion.005paydiamonds":
			Singleton<UserProfile>.instance.AddDiamond(500);
			break;
			
		case "com.lorladex.soccerchampion.010paydiamonds":
			Singleton<UserProfile>.instance.AddDiamond(1200);
			break;

		case "com.lorladex.soccerchampion.025paydiamonds":
			Singleton<UserProfile>.instance.AddDiamond(3000);
			break;		
			
			case "com.lorladex.soccerchampion.050paydiamonds":
				Singleton<UserProfile>.instance.AddDiamond(7000);
				break;
				
			case "com.lorladex.soccerchampion.100paydiamonds":
				Singleton<UserProfile>.instance.AddDiamond(15000);
				break;

		case "com.lorladex.soccerchampion.starterpack001":
			break;
			
		case "com.lorladex.soccerchampion.starterpack005":
			break;

		case "com.lorladex.soccerchampion.combopack1":
				break;

			case "com.lorladex.soccerchampion.combopack2":
				break;

			case "com.lorladex.soccerchampion.combopack3":
				break;

			case "com.lorladex.soccerchampion.combopack4":
				break;

			case "com.lorladex.soccerchampion.combopack5":
				break;				

		}
	}
	
	public void tmpStarterPack1()
	{

    }
	public void tmpStarterPack5()
	{		
    }
	public void tmpComboPack1()
	{
    }
	public void tmpComboPack2()
	{
    }
	public void tmpComboPack3()
	{
    }
	public void tmpComboPack4()
	{
    }
	public void tmpComboPack5()
	{
    }
	void onCancelled (PurchasableItem item) {
		Debug.Log("Purchase canceled: "+item.Id);
	}
	
	/// <summary>
	/// A refund is only logged; no diamonds are taken back.
	/// </summary>
	void onRefunded (PurchasableItem item) {
		Debug.Log("Purchase onRefunded: "+item.Id);
	}
	
	
	// Update is called once per frame
	void Update () {
		if(Time.frameCount==countFrameDelay_onFailed)
		{
		}
	}

}
