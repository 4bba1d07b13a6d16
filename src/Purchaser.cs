/*
 * Wraps Unity IAP in one object that Ready() creates and that survives scene loads. Initlize and
 * PurchaseProduct each keep the caller's callback in a single slot, so only one pending initialize
 * and one pending purchase are tracked, and a second call replaces the first callback. The
 * matching store callback takes the callback out, clears the slot and calls it with a PResult.
 * Failures come back through the same callback instead of being thrown.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 인앱 결제. 보석 상품(Chart_Shop_Jem 의 market_id, 광고 상품 빼고)으로 스토어를 초기화하고 구매한다.
/// 결과는 스토어의 콜백에서 받는다. 구매가 끝나면 영수증은 GetLastPurchaseReceipt 로 읽는다.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser ins { get; private set; }

    IStoreController mStoreController;
    IExtensionProvider mStoreExtensionProvider;

    Action<PResult> mOnInitlize;
    Action<PResult> mOnPurchase;
    string mLastReceipt = "";

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("Purchaser");
            ins = go.AddComponent<Purchaser>();
            DontDestroyOnLoad(go);
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    bool IsInitialized()
    {
        // This becomes true only after OnInitialized has stored both objects.
        return mStoreController != null && mStoreExtensionProvider != null;
    }

    public void Initlize(Action<PResult> _onFinish)
    {
        if (IsInitialized())
        {
            // When already initialized, this reports success at once without reading the chart
            // again.
            PResult r = new PResult();
            r.SetSuccess();
            PResult.Toss(_onFinish, r);
            return;
        }

        mOnInitlize = _onFinish;

        Chart_Shop_Jem.ReadChart();

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var item in Chart_Shop_Jem.dicData.Values)
        {
            // Ad items are skipped, and every other item is added as a Consumable under its
            // market_id.
            if (item.IsAds()) continue;
            builder.AddProduct(item.market_id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void PurchaseProduct(string _productId, Action<PResult> _onFinish)
    {
        PResult r = new PResult();
        if (!IsInitialized())
        {
            r.SetFail(ResultType.Fail, Msg.Err_Unknown);
            PResult.Toss(_onFinish, r);
            return;
        }

        Product product = mStoreController.products.WithID(_productId);
        // An unknown or unavailable product fails at once with Err_Unknown, and the store is never
        // asked.
        if (product == null || !product.availableToPurchase)
        {
            r.SetFail(ResultType.Fail, Msg.Err_Unknown);
            PResult.Toss(_onFinish, r);
            return;
        }

        mOnPurchase = _onFinish;
        mStoreController.InitiatePurchase(product);
    }

    public string GetLastPurchaseReceipt()
    {
        return mLastReceipt;
    }

    public string GetLocalizedPriceString(string _productId)
    {
        if (!IsInitialized()) return "";

        Product product = mStoreController.products.WithID(_productId);
        if (product == null) return "";
        return product.metadata.localizedPriceString;
    }

    //-----------------------------------------------------
    //        IStoreListener
    //-----------------------------------------------------
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        mStoreController = controller;
        mStoreExtensionProvider = extensions;

        PResult r = new PResult();
        r.SetSuccess();
        // The callback is copied and cleared before it is called, so a callback that starts a new
        // Initlize keeps its own slot.
        var onFinish = mOnInitlize;
        mOnInitlize = null;
        PResult.Toss(onFinish, r);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        PResult r = new PResult();
        r.SetFail(ResultType.Fail, error.ToString());
        var onFinish = mOnInitlize;
        mOnInitlize = null;
        PResult.Toss(onFinish, r);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The receipt is stored before the callback runs, so the callback can read it through
        // GetLastPurchaseReceipt.
        mLastReceipt = args.purchasedProduct.receipt;

        PResult r = new PResult();
        r.SetSuccess();
        var onFinish = mOnPurchase;
        mOnPurchase = null;
        PResult.Toss(onFinish, r);

        // Returning Complete tells Unity IAP the transaction is finished as soon as the callback
        // has run.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        PResult r = new PResult();
        r.SetFail(ResultType.Fail, failureReason.ToString());
        var onFinish = mOnPurchase;
        mOnPurchase = null;
        PResult.Toss(onFinish, r);
    }
}
