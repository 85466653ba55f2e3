/*
 * Receives in-app billing results: whether billing is supported, the inventory query outcome and
 * the purchase and consume outcomes. Each failure comes with an error string. It also has hooks
 * for the server purchase response, cash retrieval and loading the in-app scene.
 */
using System.Collections.Generic;

public interface IInAppEventListener
{
	void billingSupportedEvent();

	void billingNotSupportedEvent(string error);

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus);

	void queryInventoryFailedEvent(string error);

	/// <summary>
	/// Gets the raw purchase data string and its signature as separate strings.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature);

	void purchaseSucceededEvent(GooglePurchase purchase);

	void purchaseFailedEvent(string error);

	void consumePurchaseSucceededEvent(GooglePurchase purchase);

	void consumePurchaseFailedEvent(string error);

	void ServerInAppResponseDataCallback(string a_userID, string a_productID, string a_TransactionID);

	void GetCashCallBack();

	void LoadInAppScene();
}
