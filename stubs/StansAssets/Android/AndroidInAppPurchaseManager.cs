// Plain stand-in for Stan's Assets' Android billing: the store connects and lists the added
// products with nothing owned, and every purchase fails as billing unavailable, except after a
// test's own call to AndroidInAppPurchaseManager.TestCompleteNextPurchase. Callbacks are raised
// at once. Only such a purchase carries a signature: the stand-in store signs its purchase data
// (SHA1withRSA, base64, as the Play store does) with its own private key, held only here;
// the stand-in game server checks it with the store's public key.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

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
			purchase.OriginalJson = "{\"orderId\":\"" + purchase.OrderId + "\",\"productId\":\"" + sku
				+ "\",\"purchaseState\":0,\"developerPayload\":\"" + developerPayload + "\",\"purchaseToken\":\"" + purchase.OrderId + "\"}";
			purchase.Signature = Sign(purchase.OriginalJson);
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

	// The stand-in store's signing key (PKCS#1, base64); its public half is the stand-in server's.
	private const string StorePrivateKey = "MIICXgIBAAKBgQDMrMtxKDMsCuTZnU42/FvfB7AbxDYGIf32rY72dFhoLAxjwjAu27ENUzaQMXUOZKhGaxs2eMZtuyaBxyCRSY7uvQZ/969E2JuuvE7EmE7TqjnjxTXp1KzxSmRHl9k1cgolNE7gKnupHhEybRGwtgkr0+7DCdmbe3cfORT9sfWbZwIDAQABAoGBAILfBiKvsrC5soUXGXj9Of1NHCVU+7pGJ+6AIYai9Bh/+dgbxdVgckBz8dKXXSK76AFG4RqedTqazU90NPXRVAtch0jiiUte+Arv00mc1K+6gTzA2YwD1CtOlvpKmDgILKjNUkOPixBEpoFM0uGDnwMbH58yXd87/AtU+WAyv1WJAkEA63yfSa1/FTU5t0DNA2NizDOnHUk6NtIZLruXZHfOWVS3RfqfR+YnccV/Na0G2Gsx61hss00jEocrsBqmshW56wJBAN6BENzpQedfubqmp3kSohfHkyQuUQDc+0Ri4w4bI33F0GWYh2vjKO9DumFa75REv75O4j9s7oX1sR+XpBCDKXUCQQDUm+Wsvan5Wd7MJwNyRa8Tsqb0+AJJMJNv8AqVuN1jJet6kPZyEcgXHjrmGVwO1WlylJk/oStDNSsqikVqj9cVAkAnKZJdP5UA82FOT+zkK3pqMw9b6+cH/t0e4UTTg8VQatPOPfV/8MCQtFwGrKnEcAFLrri1ryegXmkphVg0K9HNAkEAhQAi/d5z1tBQFwZ7gkcrUXOwC3QLZmp7Ll3ZvBj4cr3r74hM+vm2fRwJeh0+u/KS1XF8vJHy/RZy2C6+Z9kvwg==";

	private static string Sign(string data)
	{
		using (RSA rsa = RSA.Create())
		{
			rsa.ImportRSAPrivateKey(Convert.FromBase64String(StorePrivateKey), out _);
			return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
		}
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
