// Stand-in for the Prime31 Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo; IInAppEventListener.cs names it), which only runs on a device.
// Off the device nothing is ever paid: init answers billingNotSupportedEvent (billingSupportedEvent
// is never raised), queryInventory and consumeProduct fail, and every purchase attempt answers
// purchaseFailedEvent("not paid"). Answers come on the next frame, from a GoogleIABManager object
// made on first use, as the plug-in's answers come back asynchronously. Nothing raises
// purchaseSucceededEvent except a test's own call to RaisePurchaseSucceededForTest.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A purchase as the billing plug-in reports it.</summary>
public class GooglePurchase
{
	public string productId;
	public string orderId;
}

/// <summary>A product listing as the billing plug-in reports it.</summary>
public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
	public string description;
}

/// <summary>The billing plug-in's calls.</summary>
public static class GoogleIAB
{
	/// <summary>Answers billingNotSupportedEvent: there is no store here.</summary>
	public static void init(string publicKey)
	{
		GoogleIABManager.Post(() => GoogleIABManager.RaiseBillingNotSupported("billing is not available on this platform"));
	}

	/// <summary>Answers queryInventoryFailedEvent.</summary>
	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventoryFailed("billing is not available on this platform"));
	}

	public static void purchaseProduct(string sku)
	{
		purchaseProduct(sku, "");
	}

	/// <summary>Answers purchaseFailedEvent("not paid").</summary>
	public static void purchaseProduct(string sku, string developerPayload)
	{
		GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("not paid"));
	}

	/// <summary>Answers consumePurchaseFailedEvent: nothing was bought, so there is nothing to consume.</summary>
	public static void consumeProduct(string sku)
	{
		GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("no purchase of " + sku + " to consume"));
	}
}

/// <summary>The billing plug-in's events, raised from this object's Update.</summary>
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	private static GoogleIABManager s_instance;
	private static readonly Queue<Action> s_pending = new Queue<Action>();

	/// <summary>
	/// Test-only: raises purchaseSucceededEvent with a_purchase on the next frame. Nothing in the
	/// game or the stand-ins calls this.
	/// </summary>
	public static void RaisePurchaseSucceededForTest(GooglePurchase a_purchase)
	{
		Post(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(a_purchase); });
	}

	/// <summary>Queues an answer for the next frame, making the manager object when there is none.</summary>
	internal static void Post(Action a_answer)
	{
		if (s_instance == null)
		{
			// Answers queued for a manager that has since been destroyed are dropped with it.
			s_pending.Clear();
			s_instance = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
		}
		s_pending.Enqueue(a_answer);
	}

	internal static void RaiseBillingNotSupported(string a_error)
	{
		if (billingNotSupportedEvent != null) billingNotSupportedEvent(a_error);
	}

	internal static void RaiseQueryInventoryFailed(string a_error)
	{
		if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(a_error);
	}

	internal static void RaisePurchaseFailed(string a_error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(a_error);
	}

	internal static void RaiseConsumePurchaseFailed(string a_error)
	{
		if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(a_error);
	}

	void Update()
	{
		int l_count = s_pending.Count;
		for (int i = 0; i < l_count && s_pending.Count > 0; i++)
			s_pending.Dequeue()();
	}
}
