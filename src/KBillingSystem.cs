/*
 * Wraps Android billing (AndroidInAppPurchaseManager) and iOS StoreKit (PaymentManager) behind one
 * singleton, and reports purchases both to KNetwork and to a separate verification server. On
 * Android, Connnect registers product IDs and connects. The setup callback then requests product
 * details, and that callback caches prices and queues any purchases found in the inventory for
 * CheckPurchase. On iOS, ConnnectIos registers IDs, hooks the transaction handlers and loads the
 * store, and OnStoreKitInitComplete caches the products. Setup handlers remove themselves on their
 * first call, so each Connnect or Purchase attaches exactly one listener for its own round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.IOSNative.StoreKit;
using SA.Common.Models;
using SA.Common.Pattern;

// IAP 기반 아이템 판매 관리 클래스. 간편결제관련 기능을 제공한다.
// VERSION: 1
public class KBillingSystem : KMonoSingletonGeneratable<KBillingSystem>
{
    /// <summary>
    /// Shop index of the last Android Purchase call; OnProductPurchased reads it because the
    /// purchase result itself carries no shop index, so a second Purchase before the callback
    /// replaces it.
    /// </summary>
    private int m_currentIndex = 0;
    private string m_currentProductID;

	/// <summary>
	/// 구매시 전달될 문자열
	/// 실제 구매 시점과 구매 완료 시점에 서로 다른 문자를 전달받기 때문에 별로 쓸일 없을듯.
	/// </summary>
    private string m_developerPayload;

    /// <summary>
    /// Android purchases found in the Google inventory by OnRetrieveProductsFinised; CheckPurchase
    /// removes one entry from the front per call.
    /// </summary>
    private List<GooglePurchaseTemplate> m_purchases = new List<GooglePurchaseTemplate>();
    /// <summary>
    /// Android product details keyed by SKU; AddAosProcut keeps the first entry for a SKU and
    /// ignores later ones.
    /// </summary>
    private Dictionary<string, GoogleProductTemplate> m_aosProducts = new Dictionary<string, GoogleProductTemplate>();

    /// <summary>
    /// iOS results that arrived as Purchased while no PurchaseIOS call was waiting (m_inappProcess
    /// false); entries are only appended.
    /// </summary>
    private List<PurchaseResult> m_purchasesIOS = new List<PurchaseResult>();
    /// <summary>
    /// iOS products keyed by product Id, filled from OnStoreKitInitComplete; the first product seen
    /// for an Id is kept.
    /// </summary>
    private Dictionary<string, Product> m_iosProducts = new Dictionary<string, Product>();

    /// <summary>
    /// Static, so it outlives any one instance: once ConnnectIos has set it, InitStoreIOS and
    /// LoadStore are not run again, even if the store never finishes loading.
    /// </summary>
    private static bool IsInitialized = false;
    

	public string DeveloperPayload { set { m_developerPayload = value; } }

    /// <summary>
    /// True from BuyProduct until OnTransactionComplete runs; it blocks a second PurchaseIOS and
    /// marks a Purchased result as one this client asked for.
    /// </summary>
    private bool m_inappProcess = false;

	public KBillingSystem() {}

	/// <summary>
	/// Sets the Android plugin's base64 public key before any connection is made; it always returns
	/// true.
	/// </summary>
	public bool Init()
	{
		AndroidNativeSettings.Instance.base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";

		return true;
	}

	/// <summary>
	/// Logs, then forwards the product ID to the Android client's Consume; nothing here waits for
	/// or checks the outcome.
	/// </summary>
	public void Consume(string productID)
	{
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(string.Format("{0}의 콘숨을 완료 했습니다.", productID));
		AndroidInAppPurchaseManager.Client.Consume(productID);
	}

	/// <summary>
	/// 상점에 결제가능한 상품을 관리에서 상품을 등록합니다.
	/// </summary>
	private void InitStore()
	{
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitStore()"));
		// NOTE 구글 개발자 페이지에 등록된 ProductID들을 모두 등록앟는다.
		foreach (KShopData data in KMonoSingletonGeneratable<KDataManager>.Instance.m_shopDatas.Values)
		{
			// 현금 결제로 판매되는 것만 구매 가능 상품으로 채운다
			if (data.m_priceType == 1)
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitProductID = {0}", data.m_productID));
				// Products have to be registered before Client.Connect, which is why Connnect
				// calls InitStore first.
				AndroidInAppPurchaseManager.Client.AddProduct(data.m_productID);
			}
		}

		// 보따리 상품을 넣어준다.
		foreach (KPackageData data in KMonoSingletonGeneratable<KDataManager>.Instance.m_packageTable.Values)
		{
			//IOS에서 판매 하지 않는놈이면 패스!!
			if(1 == data.m_isSellingIOS)
			{
				// Package entries are selected by the same m_isSellingIOS == 1 test used in
				// InitStoreIOS.
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitProductID = {0}", data.m_productID));
				AndroidInAppPurchaseManager.Client.AddProduct(data.m_productID);
			}
		}

		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitStore() - END"));
	}

	/// <summary>
	/// Same product registration as InitStore but against PaymentManager, plus the transaction and
	/// restore handlers. ConnnectIos guards it with IsInitialized, so these handlers are attached
	/// once.
	/// </summary>
	private void InitStoreIOS()
	{
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitStoreIOS()"));
		// NOTE 구글 개발자 페이지에 등록된 ProductID들을 모두 등록앟는다.
		foreach (KShopData data in KMonoSingletonGeneratable<KDataManager>.Instance.m_shopDatas.Values)
		{
			// 현금 결제로 판매되는 것만 구매 가능 상품으로 채운다
			if (data.m_priceType == 1)
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitProductID = {0}", data.m_productID));
                KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("InitProductID = {0}", data.m_productID));
                PaymentManager.Instance.AddProductId(data.m_productID);
			}
		}
			
		// 보따리 상품을 넣어준다.
		foreach (KPackageData data in KMonoSingletonGeneratable<KDataManager>.Instance.m_packageTable.Values)
		{
			//IOS에서 판매 하지 않는놈이면 패스!!
			if(1 == data.m_isSellingIOS)
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitProductID = {0}", data.m_productID));
                KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("InitProductID = {0}", data.m_productID));
                PaymentManager.Instance.AddProductId(data.m_productID);
			}
		}

        // Unlike the setup handlers, these stay attached for the life of the app and receive every
        // later iOS transaction.
        PaymentManager.OnTransactionComplete += OnTransactionComplete;
        PaymentManager.OnRestoreStarted      += OnRestoreStart;


        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("InitStoreIOS() - END"));
	}

    /// <summary>
    /// Does nothing if the store is already loaded or if a load was already started; only the first
    /// call registers IDs, hooks handlers and calls LoadStore.
    /// </summary>
    public void ConnnectIos()
    {
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("ConnnectIos()"));

        if (PaymentManager.Instance.IsStoreLoaded)
        {
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Already Init Store"));
        }
        else if(IsInitialized == false)
        {
            InitStoreIOS();
            IsInitialized = true;

            // Subscribed before LoadStore so a quick completion callback is not missed; the
            // handler unsubscribes itself.
            PaymentManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
            PaymentManager.Instance.LoadStore();
        }
    }

    void AddIosProduct(Product p)
    {
        Product temp;
        if (m_iosProducts.TryGetValue(p.Id, out temp) == true)
        {
            return;
        }

        m_iosProducts.Add(p.Id, p);
    }

    /// <summary>
    /// Returns the string "0" for unknown IDs, for example when the price is asked for before
    /// OnStoreKitInitComplete has cached the products.
    /// </summary>
    public string GetPriceIosProductById(string id)
    {
        Product temp;
        if (m_iosProducts.TryGetValue(id, out temp) == true)
        {
            return temp.LocalizedPrice;
        }

        return "0";
    }

    /// <summary>
    /// 상품 정보 캐시
    /// </summary>
    /// <param name="p"></param>
    private void AddAosProcut(GoogleProductTemplate p)
    {
        // A repeated SKU keeps the first cached template and skips the log line.
        if (m_aosProducts.ContainsKey(p.SKU) == true)
        {
            return;
        }
        
        m_aosProducts.Add(p.SKU, p);
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("AddProduct = {0}", p.SKU));
    }

    /// <summary>
    /// 해당 상품 가격 문자열 얻기
    /// </summary>
    public string GetPriceAosProductById(string productID)
    {
        KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("GetPriceAosProductById = {0}", productID));

        GoogleProductTemplate temp;
        // An unknown SKU also yields "0" rather than null, even though the log line says null.
        if (m_aosProducts.TryGetValue(productID, out temp) == true)
        {
            return temp.LocalizedPrice;
        }

        KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("GetPriceAosProductById return null!!"));
        return "0";
    }

    /// <summary>
    /// One-shot handler: it detaches itself first. On success it caches every product, available or
    /// not; availableProductsCount counts only those with IsAvailable.
    /// </summary>
    private void OnStoreKitInitComplete(Result result)
    {
        PaymentManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;

        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("OnStoreKitInitResult");

        if (result.IsSucceeded)
        {
            int availableProductsCount = 0;
            foreach (Product product in PaymentManager.Instance.Products)
            {
                if (product.IsAvailable)
                {
                    availableProductsCount++;
                    KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Product Id: {0} Prize: {1} Name: {2})", product.Id, product.LocalizedPrice, product.DisplayName));
                }
                else
                {

                    KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Product Id: {0} Prize: {1} Name: {2})", product.Id, product.LocalizedPrice, product.DisplayName));
                }

                // Both branches above log the same line, so the difference between them is only
                // the count.
                AddIosProduct(product);
            }

            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Init Succeeded Available products count: " + availableProductsCount);
        }
        else
        {
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Init Failed:" + result.Error.Code + " / " + result.Error.Message);
        }
    }

	/// <summary>
	/// 스토어 컨넥트
	/// </summary>
	public void Connnect()
	{
		// Returns early when already connected, so InitStore and the setup subscription run only
		// while disconnected.
		if(AndroidInAppPurchaseManager.Client.IsConnected == true) return;
		
		InitStore();

		// Subscribe before Connect so the setup result is delivered to
		// OnBillingConnectFinishedAction.
		AndroidInAppPurchaseManager.Client.ActionBillingSetupFinished += OnBillingConnectFinishedAction;
		AndroidInAppPurchaseManager.Client.Connect ();
	}

	/// <summary>
	/// Detaches itself, then on success chains into product retrieval; on failure nothing is
	/// retried here.
	/// </summary>
	private void OnBillingConnectFinishedAction(BillingResult result)
	{
		// remove listeners
		AndroidInAppPurchaseManager.Client.ActionBillingSetupFinished -= OnBillingConnectFinishedAction;

		if(result.IsSuccess)
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Billing Connect");

			//연결된 이후에 추가된 이벤트.
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;

			//상품 검색을 해주자.
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
		else
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Billing failed to connect");
		}
	}

	/// <summary>
	/// Detaches itself, caches every returned product through AddAosProcut and appends every
	/// inventory purchase to m_purchases with no check against entries already there.
	/// </summary>
	private void OnRetrieveProductsFinised(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if(result.IsSuccess)
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Success retrieve");
			//상점에 상품 정보 목록 
			foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.Client.Inventory.Products)
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Product={0}, IsOpen={1}, LocalPrice={2}", product.SKU, product.IsOpen, product.LocalizedPrice));
				AddAosProcut(product);
			}
			
			// 구매 기록 리스트 보관해 둠
			foreach (GooglePurchaseTemplate purchace in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("OrderId={0}, Time={1}, State={2}", purchace.OrderId, purchace.Time, purchace.State));
				
				// 구글 인벤토리에 보관된 Purchase 리스트.
				m_purchases.Add(purchace);
			}
		}
		else
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(result.Message);
		}
	}

	/// <summary>
	/// 구매처리
	/// </summary>
	public void CheckPurchase()
	{
		//아이템 지급
		if ( m_purchases.Count < 1 )
			return;
		
		// 구매 목록은 하나씩 처리해 나가도록 하자. 여러개가 쌓였다면 다음번 로그인에서 처리됨
		GooglePurchaseTemplate p = m_purchases[0];
		
		//필요한 정보 가져오기
		int shopIndex = KMonoSingletonGeneratable<KDataManager>.Instance.GetShopIndexByProductID(p.SKU);
		
		//구매처리 보내기
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PURCHASE(shopIndex, p.OriginalJson, p.Signature);
		// The same purchase goes both to the game server through REQ_PURCHASE and to the
		// verification server through this coroutine.
		StartCoroutine(SendAndroidPurchaceServer(p));
		
		// Removed as soon as both requests are started, whatever they return; three queued
		// purchases need three CheckPurchase calls.
		m_purchases.Remove(p);
	}

    /// <summary>
    /// 서버에 구매요청을 보낸다. WWW 사용(코루틴함수)
    /// </summary>
    private IEnumerator SendAndroidPurchaceServer(GooglePurchaseTemplate p)
    {
        // Posts the Google purchase JSON with language code, user name, a fixed udid marker,
        // serverType 0 and os 1; the iOS version sends os "2".
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("SendAndroidPurchaceServer");
        WWWForm form = new WWWForm();
		form.AddField("json", p.OriginalJson);
        
        form.AddField("code", KMonoSingletonGeneratable<TalreLorDataManager>.Instance.GetLanguageCode());
		form.AddField("user_id", KMonoSingletonGeneratable<KMy>.Instance.User.m_name);	//상점에서 구매하는 사람의 ID
		form.AddField("udid", "NULL_ADID_ANDROID_USER");

        form.AddField("serverType", 0);

        form.AddField("os", 1);
        
        WWW www = null;
        www = new WWW("https://billing.example/v3/PurchaseVerification", form);
		// Waits for the request to finish, but unlike the iOS version the response is not read.
		yield return www;
    }

    /// <summary>
    /// 인앱 결제 성공시, 영수증 정보를 담아서 서버에 전송해준다.
    /// </summary>
    /// <param name="res"></param>
    /// <returns></returns>
    private IEnumerator SendIosPurchaceServer(PurchaseResult res)
    {
        // Posts the receipt, product and transaction IDs, language code, bid, user name, a fixed
        // udid marker, serverType 0 and os "2", then logs the reply.
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("SendIosPurchaceServer");
        WWWForm form = new WWWForm();

        form.AddField("receipt", res.Receipt);
        form.AddField("productId", res.ProductIdentifier);
        form.AddField("transactionId", res.TransactionIdentifier);
        form.AddField("code", KMonoSingletonGeneratable<TalreLorDataManager>.Instance.GetLanguageCode());

		//설명: bid 에는 패키지 데이터의 Name항목을 집어 넣음.
        KPackageData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopDataByProductID(res.ProductIdentifier);
        // Package products send their m_name as bid; ordinary shop items, which have no package
        // row, send "none".
        if (data != null)
            form.AddField("bid", data.m_name);
        else
            form.AddField("bid", "none");

        form.AddField("user_id", KMonoSingletonGeneratable<KMy>.Instance.User.m_name); //상점에서 구매하는 사람의 ID
        form.AddField("udid", "NULL_ADID_IOS_USER");

        form.AddField("serverType", 0);

        form.AddField("os", "2");

        WWW www = null;

        www = new WWW("https://billing.example/v3/PurchaseVerification", form);

        yield return www;

        // The reply text is only logged; nothing here acts on it.
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(www.text);
    }

	/// <summary>
	/// Stores the product ID and shop index for the callback, attaches OnProductPurchased for this
	/// one purchase and starts the Google flow.
	/// </summary>
	public void Purchase(string productID, string developerPayload)
	{
		m_currentProductID = productID;
		m_currentIndex = KMonoSingletonGeneratable<KDataManager>.Instance.GetShopIndexByProductID(productID);
        
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Purchase product ID = {0}", productID));
		AndroidInAppPurchaseManager.Client.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.Client.Purchase(productID, developerPayload);
	}

    /// <summary>
    /// IOS 정품 결제를 보낸다.
    /// </summary>
    /// <param name="productID">상품 ID</param>
    public void PurchaseIOS(string productID)
    {
        // Each guard only logs and drops the request: the store is not loaded, purchases are
        // disabled on the device, or a purchase is already in flight.
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("PurchaseIOS = {0}", productID));

        if (PaymentManager.Instance.IsStoreLoaded == false)
        {
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("상점이 준비되지 않았습니다.");
        }
        else if (PaymentManager.Instance.IsInAppPurchasesEnabled == false)
        {
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("인앱이 불가능 하도록 세팅 되어 있습니다. 설정에서 인앱 제한을 풀어주세요.");
        }
        else if(m_inappProcess == false)
        {
            // Set before BuyProduct so that OnTransactionComplete treats the result as the
            // purchase requested here.
            m_inappProcess = true;
            PaymentManager.Instance.BuyProduct(productID);
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Send Buy Inapp");
        }
    }

	/// <summary>
	/// Detaches itself, then on success reports the purchase with the index saved by Purchase and
	/// posts it for verification; failures are only logged.
	/// </summary>
	private void OnProductPurchased(BillingResult result) 
	{
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("OnProductPurchased!!");
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("{0}", result.Message));

		AndroidInAppPurchaseManager.Client.ActionProductPurchased -= OnProductPurchased;

		if (result.IsSuccess)
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Success to purchased");
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PURCHASE(m_currentIndex, result.Purchase.OriginalJson, result.Purchase.Signature);

            StartCoroutine(SendAndroidPurchaceServer(result.Purchase));
		}
		else
		{
            // Response 7 is Google Play Billing's "item already owned" code; it is only logged
            // with its own wording.
            if (result.Response == 7)
            {
                KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Already Own, Product={0}, error={1}, Message={2}", result.Purchase.SKU, result.Response, result.Message));
            }
            else 
            {
                KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Product={0}, error={1}, Message={2}",result.Purchase.SKU, result.Response, result.Message));
            }
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Failed to purchased");
			
		}
	}

	/// <summary>
	/// 인앱 결제가 끝이 났을 때의 결과. 
	/// </summary>
	/// <param name="result">상태값이 저장된 변수</param>
    void OnTransactionComplete(PurchaseResult result)
    {
        // Handles every transaction update from StoreKit, including ones this client did not
        // start.
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("OnTransactionComplete: " + result.ProductIdentifier);
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("OnTransactionComplete: state: " + result.State);
        switch (result.State)
		{
			case PurchaseState.Purchased:

                // A Purchased result with no pending PurchaseIOS call, such as an unfinished
                // earlier transaction, is queued in m_purchasesIOS instead of being reported.
                if (m_inappProcess == true)
                {
                    KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("인앱 구매 성공: " + result.ProductIdentifier);

                    // ios 결제 끝났을때 서버에게 해당 결제됬다고 요청을 보냅니다.
                    //인증서버에 등록후

                    int shopIndex = KMonoSingletonGeneratable<KDataManager>.Instance.GetShopIndexByProductID(result.ProductIdentifier);
                    // Like Android, the receipt goes to the game server and separately to the
                    // verification server.
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PURCHASE_IOS(shopIndex, result.Receipt);
                    StartCoroutine(SendIosPurchaceServer(result));

                }
                else
                {
                    // 상품 지급이 누락된 항목들이 있을 경우를 알려줍니다.
                    KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("콘숨처리가 안된 항목이 있습니다. " + result.ProductIdentifier);
                    m_purchasesIOS.Add(result);
                }
          
				break;

            // Restored and Deferred are only logged. The flag is still reset after the switch, so
            // a new PurchaseIOS is allowed while a deferred purchase is waiting.
            case PurchaseState.Restored:

                KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Restored 에 들어 왔따." + result.ProductIdentifier);

                break;
                
			case PurchaseState.Deferred:
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("부모의 동의를 기다리고 잇습니다.");
				break;

            // After a failure the flag reset below lets the user try again straight away.
            case PurchaseState.Failed:

                KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Transaction failed with error, code: " + result.Error.Code);
                KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Transaction failed with error, description: " + result.Error.Message);
                break;
        }   //end switch result.State

        //상태값 초기화.
        m_inappProcess = false;
    }   //end OnTransactionComplete()

    /// <summary>
    /// Attached in InitStoreIOS; it only logs.
    /// </summary>
    private void OnRestoreStart()
    {
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("OnRestoreStart: 리스토어를 시작 해야 한다.");
    }
}
