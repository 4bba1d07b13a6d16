/*
 * Shows one gem package. SetInfo binds a Chart_Shop_Jem_Data row. UpdateForBringIn sets the tags,
 * the icon, the gem amount and either the ad text or the store price. BtnClick starts the matching
 * purchase.
 */
using UnityEngine;

public class UiShop_Jem_Item : MonoBehaviour
{
    public Chart_Shop_Jem_Data data;

    public GameObject goTagAds;
    public GameObject goTagHot;

    public GameObject goDescAds;
    public GameObject goDescCost;
    public UILabel lbJemValue;
    public UILabel lbCashValue;

    [Header("-번역")]
    public UILabel m_lbAdsDesc;

    public UISprite iconJem;

    public void SetInfo(Chart_Shop_Jem_Data _data)
    {
        data = _data;
    }

    public void ResetGameObjectNameForSort()
    {
        // Zero-pads the id, so id 3 gives "03", which keeps ids below 100 in numeric order as
        // strings.
        gameObject.name = data.id.ToString("00");
    }


    public void BtnClick()
    {
        // Ad rows go to BuyJemByAds and all other rows buy by market_id. Both callbacks are empty,
        // so this item ignores the result.
        if (data.IsAds())
        {
            BuyManager.ins.BuyJemByAds((PResult result) => { });
            return;
        }
        else
        {
            BuyManager.ins.BuyJem(data.market_id, (PResult result) => { });
            return;
        }
    }

    public void UpdateForBringIn()
    {
        UpdateForBringIn_Tags();
        UpdateForBringIn_JemIcon();
        UpdateForBringIn_Desc();
        Update_Language();
    }

    private void Update_Language()
    {
        m_lbAdsDesc.text = Msg.SHOP_ADS_FOR_JEM;
    }

    private void UpdateForBringIn_Desc()
    {
        // The amount is formatted by PUtil.ToMoney and followed by " GEM".
        lbJemValue.text = string.Format("{0} GEM", PUtil.ToMoney(data.value));
        if (data.IsAds())
        {
            goDescAds.SetActive(true);
            goDescCost.SetActive(false);
        }
        else
        {
            goDescAds.SetActive(false);
            goDescCost.SetActive(true);
            // The localized price is read from Purchaser only for non-ad rows.
            lbCashValue.text = Purchaser.ins.GetLocalizedPriceString(data.market_id);
        }
    }

    private void UpdateForBringIn_JemIcon()
    {
        iconJem.spriteName = UiSpriteName.GetShopJem(data.id);
        iconJem.MakePixelPerfect();
    }

    void UpdateForBringIn_Tags()
    {
        // Both tags are set independently, so one row may show both tags or neither.
        goTagAds.SetActive(data.IsAds());
        goTagHot.SetActive(data.IsHot());
    }

}
