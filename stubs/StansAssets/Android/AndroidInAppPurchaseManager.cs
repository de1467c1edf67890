// Plain stand-in for Stan's Assets' Android billing: the store connects and lists the added
// products with nothing owned, and every purchase fails as billing unavailable, except after a
// test's own call to AndroidInAppPurchaseManager.TestCompleteNextPurchase. Callbacks are raised
// at once.
using System;
using System.Collections.Generic;

public class AndroidNativeSettings
{
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();

	public string base64EncodedPublicKey = "";
}

public class GoogleProductTemplate
{
	public string SKU;
	public string LocalizedPrice;
	public bool IsOpen;
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string OrderId;
	public string OriginalJson;
	public string Signature;
	public long Time;
	// 0: purchased.
	public int State;
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}

public class BillingResult
{
	// Response codes of the Play billing service.
	public const int BILLING_RESPONSE_RESULT_OK = 0;
	public const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
	{
		Response = response;
		Message = message;
		Purchase = purchase;
	}

	public int Response { get; private set; }
	public string Message { get; private set; }
	// Also set on a failed purchase, holding the asked SKU.
	public GooglePurchaseTemplate Purchase { get; private set; }

	public bool IsSuccess
	{
		get { return Response == BILLING_RESPONSE_RESULT_OK; }
	}
}

public class AN_InAppClient
{
	public event Action<BillingResult> ActionBillingSetupFinished;
	public event Action<BillingResult> ActionProductPurchased;

	private readonly List<string> m_productIds = new List<string>();
	private int m_orderCount;

	public AndroidInventory Inventory = new AndroidInventory();

	public bool IsConnected { get; private set; }

	public void AddProduct(string productId)
	{
		m_productIds.Add(productId);
	}

	public void Connect()
	{
		IsConnected = true;

		if (null != ActionBillingSetupFinished)
			ActionBillingSetupFinished(new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Setup successful.", null));
	}

	// Lists each added product; the stand-in store has no prices ("0", as the game shows for an
	// unknown product) and the player owns nothing not bought since.
	public void RetrieveProducDetails()
	{
		Inventory.Products.Clear();
		foreach (string productId in m_productIds)
		{
			GoogleProductTemplate product = new GoogleProductTemplate();
			product.SKU = productId;
			product.LocalizedPrice = "0";
			Inventory.Products.Add(product);
		}

		AndroidInAppPurchaseManager.RaiseRetrieveProductsFinished(new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Inventory refresh done.", null));
	}

	public void Purchase(string sku, string developerPayload)
	{
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
		purchase.SKU = sku;

		BillingResult result;
		if (AndroidInAppPurchaseManager.TakeTestCompletion())
		{
			++m_orderCount;
			purchase.OrderId = "STANDIN." + m_orderCount;
			purchase.Signature = "STANDIN";
			purchase.OriginalJson = "{\"orderId\":\"" + purchase.OrderId + "\",\"productId\":\"" + sku
				+ "\",\"purchaseState\":0,\"developerPayload\":\"" + developerPayload + "\",\"purchaseToken\":\"" + purchase.OrderId + "\"}";
			Inventory.Purchases.Add(purchase);
			result = new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Purchase successful.", purchase);
		}
		else
		{
			result = new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE, "Billing unavailable.", purchase);
		}

		if (null != ActionProductPurchased)
			ActionProductPurchased(result);
	}

	public void Consume(string sku)
	{
		Inventory.Purchases.RemoveAll(p => p.SKU == sku);
	}
}

public static class AndroidInAppPurchaseManager
{
	public static readonly AN_InAppClient Client = new AN_InAppClient();

	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	private static bool ms_completeNextPurchase;

	// Test only: the next Purchase call succeeds (once) instead of failing.
	public static void TestCompleteNextPurchase()
	{
		ms_completeNextPurchase = true;
	}

	internal static bool TakeTestCompletion()
	{
		bool complete = ms_completeNextPurchase;
		ms_completeNextPurchase = false;
		return complete;
	}

	internal static void RaiseRetrieveProductsFinished(BillingResult result)
	{
		if (null != ActionRetrieveProducsFinished)
			ActionRetrieveProducsFinished(result);
	}
}
