/*
 * Handles in-app purchase results. JSON strings are parsed into PurchaseTransaction records, each
 * record is sent to the server with API.ReqPurchaseCash, and the reply or error becomes a
 * TsPurchaseResult for FinishPurchase. One TsProductData holds the analytics view: a PurchaseMusic
 * or PurchaseCash overload clears it and fills product fields, and EffectuatePurchaseTask adds the
 * transaction identifiers. The last requested ids are kept so that an error reply, which carries
 * none, can still be reported against them. Unfinished purchases collect in a list until they are
 * processed.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using MiniJSON;
using static SGT;
using main;

public class TsPPIAPManager : TsMonoSingleton<TsPPIAPManager>
{
	#region General
	const string m_strResultCode = "20022";
    const string API_ERR_PAY_NEED_VERIFY = "API_ERR_PAY_NEED_VERIFY";
	/// <summary>
	/// The error handlers treat this code as success, since an item already owned counts as
	/// purchased.
	/// </summary>
	const int ERROR_CODE_ALREADY_PURCHASED_ITEM = 12; //<item_name : 이미 구입한 아이템입니다>
	const int ERROR_CODE_PURCHASE_FAIL = 30; // 구매 실패

    EventHandlerPurchaseMusic resultCallbackInProgress;
	EventHandlerRestorePurchases restoreInProgress;

	/// <summary>
	/// Set by EffectuatePurchaseTask just before the server request. Only one purchase is tracked
	/// at a time, so a later request overwrites these.
	/// </summary>
	string lastRequestProductId = string.Empty;
	string lastRequestedPayId = string.Empty;
	string lastRequestedPurchaseId = string.Empty;

	int leftRestoreTransaction;
	bool isWaitingForRestore;

	/// <summary>
	/// Shared by every purchase path. Clear resets only the analytics fields, so transaction ids
	/// from an earlier purchase remain until SetTransactionData overwrites them.
	/// </summary>
	TsProductData m_cTsProductData = new TsProductData();

	public static event Action<TsPurchaseResult, string> OnIAPResult;

	private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
	#endregion General
	void Start () 
	{
        Debug.Log("#iap TsPPIAPManager.Start ");
    }
        
    /// <summary>
    /// Filled by OnRetryPurchase and HandleUnfinishedPurchases. It is emptied only when
    /// OnRetryUnfinishedPurchaseStart replaces it with a new list.
    /// </summary>
    public List<PurchaseTransaction> unfinishedPurchases = new List<PurchaseTransaction>();

    public void ProcessUnfinishedPurchases()
	{
	}

	private void OnRetryPurchase(string msg)
	{
		Debug.LogFormat("#iap PP OnRetryPurchase time({0}) - {1}", Time.realtimeSinceStartup, msg);
		// UseCase: 결제하면, PP에는 결제 기록이 생성되고, 서버에는 미전송된 상태.
		// 로컬에 저장하고, 이후에 다시 전송

		Dictionary<string, object> result = Json.Deserialize(msg) as Dictionary<string, object>;
		// Expects an object holding a "value" object. A missing key throws KeyNotFoundException,
		// and a non-object yields null and then a NullReferenceException below.
		Dictionary<string, object> value = result["value"] as Dictionary<string, object>;

        if (value.ContainsKey("result_msg"))
        {
            string isoccError = value["result_msg"] as string;
            // Any result_msg containing "API_ERR" drops the message without recording a
            // transaction.
            if (isoccError.Contains("API_ERR"))
            {
                Debug.LogFormat("#iap error OnRetryPurchase : {0} ", isoccError);
                return;
            }
        }

		// The four store fields are required, because the indexer throws when a key is absent.
		// transaction_id is optional and becomes an empty string.
		PurchaseTransaction trans = new PurchaseTransaction();
		trans.productId = value["store_product_id"] as string;
		trans.payId = value["pay_id"] as string;
		trans.purchaseToken = value["purchase_token"] as string;
		trans.developerPayload = value["developer_payload"] as string;
		trans.purchaseId = value.ContainsKey(transaction_id) ? value[transaction_id] as string : string.Empty;
		unfinishedPurchases.Add(trans);
	}
	const string transaction_id = "transaction_id";

	private void OnRetryUnfinishedPurchaseStart(string msg)
	{
		Debug.LogFormat("#iap PP OnRetryUnfinishedPurchaseStart time({0}) - {1}", Time.realtimeSinceStartup, msg);
		// At the start of retrying, initialize the list
		unfinishedPurchases = new List<PurchaseTransaction>();
	}

	private void OnRetryUnfinishedPurchaseEnd(string msg)
	{
		Debug.LogFormat("#iap PP OnRetryUnfinishedPurchaseEnd time({0}) - {1}", Time.realtimeSinceStartup, msg);
	}

	private void OnReceiveNotification(string msg)
	{
		Debug.LogFormat("#iap PP OnReceiveNotification time({0}) - {1}", Time.realtimeSinceStartup, msg);
	}

	private void OnIncompletePurchase (string msg)
	{
		Debug.LogFormat ("#iap PP OnIncompletePurchase time({0}) - {1}", Time.realtimeSinceStartup, msg);
	}

    public void PurchaseMusic(string storeInAppId, EventHandlerPurchaseMusic resultCallback, TsMusicItemData _cMusicItemData)
	{
		// With no product data nothing is purchased. Clear runs first, so that if the item is null
		// and SetData returns early, the purchase uses default values rather than the previous
		// product's.
		if (m_cTsProductData == null)
			return;

        m_cTsProductData.Clear();
		m_cTsProductData.SetData(_cMusicItemData);
		PurchaseMusic(storeInAppId, resultCallback);
	}

    /// <summary>
    /// Same steps as the TsMusicItemData overload, with the product fields taken from a
    /// newStoreProduct.
    /// </summary>
    public void PurchaseMusic(string storeInAppId, EventHandlerPurchaseMusic resultCallback, newStoreProduct _cProduct_data)
    {
		if (m_cTsProductData == null)
			return;

        m_cTsProductData.Clear();
		m_cTsProductData.SetData(_cProduct_data);
        PurchaseMusic(storeInAppId, resultCallback);
    }

    public void PurchaseMusic(string storeInAppId, EventHandlerPurchaseMusic resultCallback)
	{
	}

    public void RetryUnfinishedPurchase()
    {
    }

    public void RestoreCompletedPurchases(EventHandlerRestorePurchases restoreCallback)
    {
    }

    private void RestoreAllTransaction()
    {
    }

#region ServerCommunication
    void OnRecv_PurchaseMusic(user.userPurchaseReturn data)
    {
        // Unity's assert only logs and does not stop execution. With a non-zero code,
        // FinishPurchase is not called here.
        Debug.Assert(data.Error.Code == 0, "data.Error.Code == 0");
        bool isSuccess = data.Error.Code == 0;
        Debug.LogFormat("#iap OnRecv_PurchaseMusic - isSuccess {0}", isSuccess);
        if (isSuccess)
        {
            // The ids come from the server reply, not from the last-requested fields.
            FinishPurchase(TsPurchaseResult.EffectuateSucceeded, data.Data.Product_id, data.Data.Pay_id, data.Data.Purchase_id);
        }
    }

    void OnError_PurchaseMusic(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        Debug.LogFormat("#iap [OnError_PurchaseMusic] error_msg({0}), error_code({1})", _errorRetCode.Errmsg, _errorRetCode.Code);
        // Hides the waiting indicator before the result is reported.
        UIMain.ActivateWaiting(false);

        TsPurchaseResult iapStatus = TsPurchaseResult.Unknown;
        // Code 12 maps to EffectuateSucceeded; code 30 and every other code map to
        // EffectuateFailed. As a result, Unknown is never passed on.
        switch (_errorRetCode.Code)
        {
            case ERROR_CODE_ALREADY_PURCHASED_ITEM:
                iapStatus = TsPurchaseResult.EffectuateSucceeded;
                break;
            case ERROR_CODE_PURCHASE_FAIL:
                iapStatus = TsPurchaseResult.EffectuateFailed;
                break;
            default:
                iapStatus = TsPurchaseResult.EffectuateFailed;
                break;
        }

        // The error carries no ids, so the ones stored by EffectuatePurchaseTask are used.
        FinishPurchase(iapStatus, lastRequestProductId, lastRequestedPayId, lastRequestedPurchaseId);
        Debug.Log("#iap OnError_PurchaseMusic ended");
    }

    void FinishPurchase(TsPurchaseResult iapStatus, string productId, string payId, string purchaseId)
    {
    }

    PurchaseTransaction ParsePpPurchaseReturn(string jsonString)
    {
        PurchaseTransaction trans = new PurchaseTransaction();
        Dictionary<string, object> result = Json.Deserialize(jsonString) as Dictionary<string, object>;
        Dictionary<string, object> value = result["value"] as Dictionary<string, object>;

        trans.productId = value["store_product_id"] as string;
        trans.payId = value["pay_id"] as string;
        trans.purchaseToken = value["purchase_token"] as string;
        trans.developerPayload = value["developer_payload"] as string;
		trans.purchaseId = value.ContainsKey(transaction_id) ? value[transaction_id] as string : string.Empty;
        
        // Stays 0 unless "transaction_type" is exactly "RESTORE", which gives 1. Any other value
        // or a missing key leaves 0.
        trans.transactionType = 0;
        if (value.ContainsKey("transaction_type")) //< RESTORE 면 1, PURCHASE 면 0(default).
        {
            string type = value["transaction_type"] as string;
            if (type == "RESTORE")
            {
                trans.transactionType = 1;
            }
        }
        return trans;
    }

    /// <summary>
    /// Parses one purchase result and forwards it to the server at once. A malformed message throws
    /// during the parse, and then nothing is sent.
    /// </summary>
    private void EffectuatePpPurchaseReturn(string jsonString)
    {
        Debug.LogFormat("#iap EffectuatePpPurchaseReturn ");

		// have to parse msg theree!
        PurchaseTransaction trans = ParsePpPurchaseReturn(jsonString);
        Debug.LogFormat("#iap  parse completed");
        EffectuatePurchaseTask(trans);
    }

    private void HandleUnfinishedPurchases(string jsonString)
    {
        Dictionary<string, object> result = Json.Deserialize(jsonString) as Dictionary<string, object>;
        // Here "value" must be an array of objects; a non-object element makes the foreach cast
        // throw InvalidCastException.
        List<object> value = result["value"] as List<object>;

        Debug.LogFormat("#iap HandleUnfinishedPurchases Count({0}) ", value.Count);
        // An empty array returns before ProcessUnfinishedPurchases runs.
        if (value.Count == 0)
            return; 

        // extract - productId, payId, purchaseToken, developerPayload
        foreach (Dictionary<string, object> o in value)
        {
            PurchaseTransaction trans = new PurchaseTransaction();
            trans.productId = o["store_product_id"] as string;
            trans.payId = o["pay_id"] as string;
            trans.purchaseToken = o["purchase_token"] as string;
            trans.developerPayload = o["developer_payload"] as string;
			trans.purchaseId = o.ContainsKey(transaction_id) ? o[transaction_id] as string : string.Empty;
            // Appended to whatever is already queued; the list is not reset here.
            unfinishedPurchases.Add(trans);
        }
        
        // 게임이 돌아왔을 때, 소진되지 않은 IAP 를 핸들링한다.
        ProcessUnfinishedPurchases();

    }

    private void EffectuatePurchaseTask(PurchaseTransaction purchaseTask)
    {
        Debug.LogFormat("#iap EffectuatePurchaseTask productId({0}), payId({1}), resotre({2}) ",
                        purchaseTask.productId, purchaseTask.payId, purchaseTask.transactionType);
        
        // The transaction ids are copied into the analytics data before the request.
        // SetTransactionData also sets transID to the purchase id.
        if (m_cTsProductData != null)
            m_cTsProductData.SetTransactionData(purchaseTask);

        // Stored before the request so that OnError_PurchaseCash can report against them.
        lastRequestProductId = purchaseTask.productId;
        lastRequestedPayId = purchaseTask.payId;
        lastRequestedPurchaseId = purchaseTask.purchaseId;

        // Gives 2 on iPhone and 1 on every other platform, sent as a short along with the
        // transaction type.
        int isPc = Application.platform == RuntimePlatform.IPhonePlayer ? 2 : 1;

        API.ReqPurchaseCash(purchaseTask.payId, purchaseTask.purchaseToken, purchaseTask.developerPayload,
                            purchaseTask.purchaseId, (short) isPc, (short) purchaseTask.transactionType,
                            OnRecv_PurchaseCash, OnError_PurchaseCash);
    }

    #region test API
    private void ReqUserPurchaseErrorLog(string storeInAppId, string _strErrorMessage)
    {
        // Prefixes the message with the store id in brackets; for example, id "p1" and message
        // "timeout" give "[p1] timeout".
        string strIAPIDWithErrorMessage = string.Format("[{0}] {1}", storeInAppId, _strErrorMessage);
        Debug.LogFormat("[strIAPIDWithErrorMessage] {0}", strIAPIDWithErrorMessage);
        API.ReqUserPurchaseErrorLog(strIAPIDWithErrorMessage, OnRecv_UserPurchaseErrorLog, OnError_UserPurchaseErrorLog);
    }
    void OnRecv_UserPurchaseErrorLog(user.userPurchaseErrorLogReturn data)
    {
    }
    void OnError_UserPurchaseErrorLog(common.errorRetCode error, bool _isOpenPopup)
    {

    }
    #endregion test API
#endregion ServerCommunication

#region Cash
    public void PurchaseCash(string storeInAppId, EventHandlerPurchaseMusic resultCallback, store.itemStoreListRetDataInfo _cProduct_data)
    {
        // Same preparation as PurchaseMusic, with the product data filled from a store list entry.
        if (m_cTsProductData == null)
            return;

        m_cTsProductData.Clear();
        m_cTsProductData.SetData(_cProduct_data);
        PurchaseCash(storeInAppId, resultCallback);
    }

    public void PurchaseCash(string storeInAppId, EventHandlerPurchaseMusic resultCallback)
    {
    }

    /// <summary>
    /// The ids come from the server reply. A non-zero code is logged by the assert and skips
    /// FinishPurchase.
    /// </summary>
    void OnRecv_PurchaseCash(user.itemPurchaseReturn data)
    {
        Debug.Assert(data.Error.Code == 0, "data.Error.Code == 0");
        bool isSuccess = data.Error.Code == 0;
        Debug.LogFormat("#iap OnRecv_PurchaseCash - isSuccess {0}", isSuccess);
        if (isSuccess)
        {
            FinishPurchase(TsPurchaseResult.EffectuateSucceeded, data.Data.Product_id, data.Data.Pay_id, data.Data.Purchase_id);
        }
    }

    /// <summary>
    /// Mirrors OnError_PurchaseMusic, including its log text. It uses the same code mapping and the
    /// last requested ids.
    /// </summary>
    void OnError_PurchaseCash(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        Debug.LogFormat("#iap [OnError_PurchaseMusic] error_msg({0}), error_code({1})", _errorRetCode.Errmsg, _errorRetCode.Code);
        UIMain.ActivateWaiting(false);

        TsPurchaseResult resultStatus = TsPurchaseResult.Unknown;
        switch (_errorRetCode.Code)
        {
            case ERROR_CODE_ALREADY_PURCHASED_ITEM:
                resultStatus = TsPurchaseResult.EffectuateSucceeded;
                break;
            case ERROR_CODE_PURCHASE_FAIL:
                resultStatus = TsPurchaseResult.EffectuateFailed;
                break;
            default:
                resultStatus = TsPurchaseResult.EffectuateFailed;
                break;
        }

        FinishPurchase(resultStatus, lastRequestProductId, lastRequestedPayId, lastRequestedPurchaseId);
        Debug.Log("#iap OnError_PurchaseCash ended");
    }
#endregion Cash

#region Analytics
    /// <summary>
    /// Sends the same product data to both Analytics.LogTransaction and Analytics.LogItem, and does
    /// nothing if the data is null.
    /// </summary>
    void LogPurchaseComplete()
    {
        if (m_cTsProductData == null)
            return;
        
        Analytics.LogTransaction(m_cTsProductData);
        Analytics.LogItem(m_cTsProductData);
    }
    
    /// <summary>
    /// One purchase as read from the JSON strings. Its fields come from store_product_id, pay_id,
    /// purchase_token, developer_payload and transaction_id.
    /// </summary>
    public class PurchaseTransaction
    {
        public string productId;
        public string payId;
        public string purchaseToken;
        public string developerPayload;
        public string purchaseId;
        public int transactionType; //< RESTORE 면 1, PURCHASE 면 0(default).
    }

    /// <summary>
    /// It's mirror data structure to actual result data
    /// Be sure that TsPurchaseResult object is same as that server informed.
    /// </summary>
    public class TsProductData
    {
        /// <summary>
        /// Empty by default. SetData sets it to "Purchase", and SetTransactionData replaces it with
        /// the purchase id.
        /// </summary>
        public string transID = string.Empty;
        public string currencyCode = "USD";

        public string affiliation = string.Empty;

        // Account 제품
        public double revenue = 0; // 가격

        // Cash 제품
        public double tax = 0;
        public double shipping = 0;

        // 제품 정보
        public string name = string.Empty;
        public string sku = string.Empty;
        public string category = string.Empty;

        // GA용 가격 정보
        public double price = 0;
        public long quantity = 1;

        public string productId;
        public string payId;
        public string purchaseToken;
        public string developerPayload;
        public string purchaseId;
        public int transactionType; //< RESTORE 면 1, PURCHASE 면 0(default).

        /// <summary>
        /// Restores the analytics defaults, including USD and a quantity of 1. The transaction
        /// identifiers declared above are left untouched.
        /// </summary>
        public void Clear()
        {
            transID = string.Empty;
            currencyCode = "USD";
            affiliation = string.Empty;
            revenue = 0;
            tax = 0;
            shipping = 0;

            name = string.Empty;
            sku = string.Empty;
            category = string.Empty;

            price = 0;
            quantity = 1;
        }

        public void SetData(TsMusicItemData _cMusicItemData)
        {
            if (_cMusicItemData == null)
                return;

            transID = "Purchase";

            affiliation = _cMusicItemData.m_strStoreName;
            revenue = _cMusicItemData.m_fIAPPrice;
            tax = 0;
            shipping = 0;

            name = _cMusicItemData.m_strProductName;
            sku = _cMusicItemData.m_strIAPID;
            // Joins the store name and the product type's enum name with an underscore.
            category = _cMusicItemData.m_strStoreName + "_" + _cMusicItemData.m_eProductType.ToString();

            price = _cMusicItemData.m_fIAPPrice;
            quantity = 1;
            currencyCode = "USD";
            // USD stays unless the item names a non-empty currency.
            if (!string.IsNullOrEmpty(_cMusicItemData.m_strUICurrency))
                currencyCode = _cMusicItemData.m_strUICurrency;

        }

        public void SetData(newStoreProduct _cProduct_data)
        {
            if (_cProduct_data == null)
                return;

            transID = "Purchase";

            affiliation = _cProduct_data.Store_name;
            revenue = _cProduct_data.Price;
            tax = 0;
            shipping = 0;

            name = _cProduct_data.Product_name;
            sku = _cProduct_data.IapID;
            // Product_type is cast to eProductType so the category shows the enum name. A number
            // with no named member prints as the number itself.
            category = _cProduct_data.Store_name + "_" + ((eProductType)_cProduct_data.Product_type).ToString();

            price = _cProduct_data.Price;
            quantity = 1;
            currencyCode = "USD";
            if (!string.IsNullOrEmpty(_cProduct_data.Currency))
                currencyCode = _cProduct_data.Currency;
        }

        public void SetData(store.itemStoreListRetDataInfo _cProduct_data)
        {
            if (_cProduct_data == null)
                return;

            transID = "Purchase";

            // The store name comes from TsUtil rather than the item, and the currency stays USD
            // for these entries.
            affiliation = TsUtil.GetStoreName();
            revenue = (double) _cProduct_data.Price;
            tax = 0;
            shipping = 0;

            name = _cProduct_data.Title_cn;
            // TsUtil.GetStringByPlatform chooses between the two platform product ids.
            sku = TsUtil.GetStringByPlatform(_cProduct_data.Aos_pp_product_id, _cProduct_data.Ios_pp_product_id);
            category = TsUtil.GetStoreName() + "_" + ((TsUtil.ePurchaseItem)_cProduct_data.Item_type).ToString();

            price = _cProduct_data.Price;
            quantity = 1;
            currencyCode = "USD";
        }

        /// <summary>
        /// Overwrites transID with purchaseId, so analytics report the purchase id as the
        /// transaction id. Product fields set by SetData are kept.
        /// </summary>
        public void SetTransactionData(PurchaseTransaction _purchaseTransaction)
        {
            productId = _purchaseTransaction.productId;
            payId = _purchaseTransaction.payId;
            purchaseToken = _purchaseTransaction.purchaseToken;
            developerPayload = _purchaseTransaction.developerPayload;

            purchaseId = _purchaseTransaction.purchaseId;
            transactionType = _purchaseTransaction.transactionType;

            transID = purchaseId;
        }
    }
#endregion Analytics
}
