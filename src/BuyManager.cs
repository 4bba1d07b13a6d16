/*
 * A persistent singleton that runs the purchase flows: unlocking a stage, earning gems by watching
 * an ad, buying a character, and buying gems through the store. Each flow is a chain of
 * asynchronous steps. Typical steps are a server check, then a client action such as an ad or a
 * store purchase, then a server confirmation. Every network or ad wait shows the PUiSuperBlind and
 * UiNetConnecting overlays, and each callback dismisses them. A failed step shows a notice, and
 * the caller's callback receives the failed result once that notice is answered. Callers are kept
 * in one field per flow, so starting the same flow again replaces the earlier callback.
 */
using System;
using UnityEngine;

public class BuyManager : MonoBehaviour
{
    public static BuyManager ins { get; private set; }

    /// <summary>
    /// Calling Ready again does nothing. The first call creates a GameObject that survives scene
    /// loads and registers its component as ins.
    /// </summary>
    public static void Ready()
    {
        if (ins != null) return;

        var instance = new GameObject("BuyManager");
        DontDestroyOnLoad(instance);
        ins = instance.AddComponent<BuyManager>();
    }

    void OnDestroy()
    {
        // ins is cleared only when it still points at this instance, so destroying some other copy
        // leaves the registration intact.
        if (ins == this) ins = null;
    }

    /// <summary>
    /// Callback for the stage flow. It is stored here because BuyStage_NetResult is reached from a
    /// separate network callback.
    /// </summary>
    System.Action<PResult> mOnBuyStage;

    internal void BuyStage(int _chapter, int _stage, Action<PResult> _onFinish)
    {
        mOnBuyStage = _onFinish;

        // The cost is computed before the dialog opens, so the confirm closure checks the wallet
        // against this value.
        var _gameCost = GameCost.GetStageOpenCost(_chapter, _stage);

        PResult _r = null;
        // The chapter rule is checked first; if it fails, the player sees its message and no
        // purchase dialog opens.
        _r = LocalPlayer.ins.inven_chapter.CanOpen(_chapter, _stage);
        if (!_r.isSuccess)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, null);
            return;
        }

        // Only a Yes answer continues; any other answer closes the dialog without further action.
        UiAsk.Ins.In_BringIn_BuyStage(_chapter, _stage, (AskResult _askResult) =>
        {
            if (_askResult == AskResult.Yes)
            {
                // The wallet is checked only after the player confirms, and the result reuses _r.
                _r = LocalPlayer.ins.wallet.CanPay(_gameCost);
                if (!_r.isSuccess)
                {
                    UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, null);
                    return;
                }

                PUiSuperBlind.ins.BringIn(this.gameObject);
                UiNetConnecting.ins.BringIn(this);
                // The server reply continues in BuyStage_NetResult.
                NetManager.Get().BuyChapter_Send(_chapter, _stage, BuyStage_NetResult);
            }
            return;
        });


    }

	//BuyStage . Step 2
	void BuyStage_NetResult(PResult _result)
	{
		// The overlays are dismissed before branching, so they close on both success and failure.
		PUiSuperBlind.ins.DissMiss(gameObject);
		UiNetConnecting.ins.DissMiss(this);

		if (_result.isSuccess)
		{
			if(mOnBuyStage!=null) mOnBuyStage(_result);
		}
		else
		{
			// On failure the caller still receives the failed result, but only after the notice is
			// answered, whatever the answer.
			UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
			{
				if (mOnBuyStage != null) mOnBuyStage(_result);
			});
		}
	}

    System.Action<PResult> m_onFinish_buyJemByAds;

    /// <summary>
    /// Ads보고 젬 사기
    /// </summary>
	public void BuyJemByAds(System.Action<PResult> _onFinish)
	{
		// The callback is kept in a field because the three steps run as separate methods linked
		// by asynchronous replies.
		m_onFinish_buyJemByAds = _onFinish;
		BuyJemByAds_01_ServerCheck();
	}

	void BuyJemByAds_01_ServerCheck()
	{
		PUiSuperBlind.ins.BringIn(this.gameObject);
		UiNetConnecting.ins.BringIn(this);

		// Only a successful server check goes on to show the ad; a failure ends the flow after the
		// notice.
		NetManager.Get().BuyJemByAds_Check_Send((PResult _result) =>
		{
			PUiSuperBlind.ins.DissMiss(gameObject);
			UiNetConnecting.ins.DissMiss(this);

			if (_result.isSuccess)
			{
				BuyJemByAds_02_ShowAds();
			}
			else
			{
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
				{
					PResult.Toss(m_onFinish_buyJemByAds, _result);
				});
			}
			return;
		});
	}

	void BuyJemByAds_02_ShowAds()
	{
		// Readiness is checked before any overlay appears, so an unready ad is reported at once
		// with ADS_NOT_READY and no dialog.
		if (!PUnityAds.ins.IsReady())
		{
			var r = new PResult();
			r.SetFail(ResultType.Fail, Msg.ADS_NOT_READY);
			PResult.Toss(m_onFinish_buyJemByAds, r);
			return;
		}
	

		PUiSuperBlind.ins.BringIn(this.gameObject);
		UiNetConnecting.ins.BringIn(this);

		PUnityAds.ins.ShowAd((PResult _resultShowAds) =>
		{
			PUiSuperBlind.ins.DissMiss(gameObject);
			UiNetConnecting.ins.DissMiss(this);

			if (_resultShowAds.isSuccess)
			{
				BuyJemByAds_03_Server();
			}
			else
			{
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, _resultShowAds.message, AskType.Yes, (AskResult _askResult) =>
				{
					PResult.Toss(m_onFinish_buyJemByAds, _resultShowAds);
				});
			}
		});
	}

	void BuyJemByAds_03_Server()
	{
		PUiSuperBlind.ins.BringIn(this.gameObject);
		UiNetConnecting.ins.BringIn(this);

		NetManager.Get().BuyJemByAds_Send((PResult _result) =>
		{
			PUiSuperBlind.ins.DissMiss(gameObject);
			UiNetConnecting.ins.DissMiss(this);

			if (_result.isSuccess)
			{
				// The gem amount comes from the server's extra data; the item popup is built from
				// that amount, and the caller is notified when the popup closes.
				var d = (_result.extraData as RData_BuyJemByAds);
                var _gameItem = GetItemData.Get(eItemCategory.Gem, 0, d.GetRewardInt());

                //보상 출력
                UiGetItem.ins.In_BringIn(_gameItem, GameDesc.ItemGet_Ads(_gameItem), ()=>
                {
                    PResult.Toss(m_onFinish_buyJemByAds, _result);
                });
			}
			else
			{
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
				{
					PResult.Toss(m_onFinish_buyJemByAds, _result);
				});
			}
		});
	}

    /// <summary>
    /// Unlike BuyCharacter, this variant shows no error notice and passes the server result
    /// straight to _onFinish.
    /// </summary>
    public void Buy_Character_Mpay(int _id, System.Action<PResult> _onFinish)
    {
		PUiSuperBlind.ins.BringIn(this.gameObject);
		UiNetConnecting.ins.BringIn(this);

		NetManager.Get().BuyCharacter_Send(_id, (PResult _result) =>
		{
			PUiSuperBlind.ins.DissMiss(this.gameObject);
			UiNetConnecting.ins.DissMiss(this);
			PResult.Toss(_onFinish, _result);
		});
	}


    System.Action<PResult> m_onFinish_buyCharacter;

    /// <summary>
    /// 캐릭터 사기
    /// </summary>
    public void BuyCharacter(int _characterId, System.Action<PResult> _onFinish)
    {
        // The callback is stored so the failure branch can call it after the notice closes.
        m_onFinish_buyCharacter = _onFinish;

        PUiSuperBlind.ins.BringIn(this.gameObject);
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().BuyCharacter_Send(_characterId, (PResult _result) =>
        {
            PUiSuperBlind.ins.DissMiss(this.gameObject);
            UiNetConnecting.ins.DissMiss(this);

            if (_result.isSuccess)
            {
                PResult.Toss(m_onFinish_buyCharacter, _result);
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
                {
                    PResult.Toss(m_onFinish_buyCharacter, _result);
                });
            }
        });
    }
    /// <summary>
    /// Shared by all three gem steps; BuyJem sets it before step 1 reads it.
    /// </summary>
    string m_lastJemBuy_productId = "";

    System.Action<PResult> m_onFinish_buyJem;

    /// <summary>
    /// 젬 사기
    /// </summary>
    public void BuyJem(string _productId, System.Action<PResult> _onFinish)
    {
		m_onFinish_buyJem = _onFinish;
		m_lastJemBuy_productId = _productId;
		BuyJem_01_ServerCheck();
	}

	void BuyJem_01_ServerCheck()
	{
		PUiSuperBlind.ins.BringIn(this.gameObject);
		UiNetConnecting.ins.BringIn(this);

		// The server check receives the chart value string for the product, not the product id
		// itself.
		NetManager.Get().BuyJem_Check_Send(Chart_Shop_Jem.GetValueStringByProductId(m_lastJemBuy_productId), (PResult _result) =>
		{
			PUiSuperBlind.ins.DissMiss(gameObject);
			UiNetConnecting.ins.DissMiss(this);

			if (_result.isSuccess)
			{
				BuyJem_02_IAP();
			}
			else
			{
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
				{
					PResult.Toss(m_onFinish_buyJem, _result);
				});
			}
			return;
		});
	}

	/// <summary>
	/// This step reads m_lastJemBuy_productId, so it relies on BuyJem having stored the product
	/// first.
	/// </summary>
	public void BuyJem_02_IAP()
	{
		PUiSuperBlind.ins.BringIn(this.gameObject);
		UiNetConnecting.ins.BringIn(this);

		Purchaser.ins.PurchaseProduct(m_lastJemBuy_productId, (PResult _result) =>
		{
			PUiSuperBlind.ins.DissMiss(this.gameObject);
			UiNetConnecting.ins.DissMiss(this);

			if (_result.isSuccess)
			{
				// The receipt is read from Purchaser only after a successful purchase and
				// forwarded to the server step.
				BuyJem_03_Server(m_lastJemBuy_productId, Purchaser.ins.GetLastPurchaseReceipt());
			}
			else
			{
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
				{
					PResult.Toss(m_onFinish_buyJem, _result);
				});
			}
		});
	}

	void BuyJem_03_Server(string _productId, string _receipt)
	{
		// The request carries the product id as purchase_code, the store receipt as bill_number
		// and the chart value string as price.
		SData_BuyJem d = new SData_BuyJem();
		d.purchase_code = _productId;
		d.bill_number = _receipt;
		d.price = Chart_Shop_Jem.GetValueStringByProductId(_productId);

        PUiSuperBlind.ins.BringIn(this.gameObject);
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().BuyJem_Send(d, (PResult _result) =>
        {
            PUiSuperBlind.ins.DissMiss(this.gameObject);
            UiNetConnecting.ins.DissMiss(this);

            if (_result.isSuccess)
            {
                // The credited amount comes from the local chart, not from the server reply. The
                // wallet is updated locally before the reward popup opens.
                var _value = Chart_Shop_Jem.GetValueByProductId(m_lastJemBuy_productId);
                LocalPlayer.ins.wallet.PlusJem(_value);

                var _gameItem = GetItemData.Get(eItemCategory.Gem, 0, _value);
                UiGetItem.ins.In_BringIn(_gameItem, GameDesc.ItemGet_Shop(_gameItem), ()=>
                {
                    PResult.Toss(m_onFinish_buyJem, _result);
                });
                
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
                {
                    PResult.Toss(m_onFinish_buyJem, _result);
                });
            }
        });
    }
}
