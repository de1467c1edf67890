// Plain stand-in for Stan's Assets' iOS StoreKit: the store loads and lists the added products, and
// every purchase fails. Callbacks are raised at once.
using System;
using System.Collections.Generic;
using SA.Common.Models;

namespace SA.IOSNative.StoreKit
{
	public enum PurchaseState
	{
		Purchased,
		Restored,
		Deferred,
		Failed,
	}

	public class Product
	{
		public string Id;
		public string LocalizedPrice;
		public string DisplayName;
		public bool IsAvailable;
	}

	public class PurchaseResult : Result
	{
		public PurchaseResult(string productIdentifier, Error error) : base(error)
		{
			ProductIdentifier = productIdentifier;
			State = PurchaseState.Failed;
		}

		public string ProductIdentifier { get; private set; }
		public string Receipt { get; private set; }
		public string TransactionIdentifier { get; private set; }
		public PurchaseState State { get; private set; }
	}

	public class PaymentManager : SA.Common.Pattern.Singleton<PaymentManager>
	{
		public static event Action<PurchaseResult> OnTransactionComplete;
		public static event Action OnRestoreStarted;
		public static event Action<Result> OnStoreKitInitComplete;

		public List<Product> Products = new List<Product>();

		public bool IsStoreLoaded { get; private set; }

		public bool IsInAppPurchasesEnabled
		{
			get { return true; }
		}

		public void AddProductId(string productId)
		{
			Product product = new Product();
			product.Id = productId;
			product.LocalizedPrice = "0";
			product.DisplayName = productId;
			product.IsAvailable = true;
			Products.Add(product);
		}

		public void LoadStore()
		{
			IsStoreLoaded = true;

			if (null != OnStoreKitInitComplete)
				OnStoreKitInitComplete(new Result());
		}

		public void BuyProduct(string productId)
		{
			// Every purchase fails at once in this stub with error code 0, unlike the plugin,
			// which starts a StoreKit payment and reports its result later.
			if (null != OnTransactionComplete)
				OnTransactionComplete(new PurchaseResult(productId, new Error(0, "Payments are not available.")));
		}
	}
}
