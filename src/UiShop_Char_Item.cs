/*
 * Handles one character entry in a shop list. SetInfo binds it to a chart row before any display
 * call, and UpdateDisplay then fills the icon, name, cost and owned state. A click asks for
 * confirmation, then buys gem characters through BuyManager. Other characters go through MPay: the
 * balance is refreshed if an account exists, otherwise the player logs in, and if there is still
 * no account the player is offered the wallet app to open or install. A successful purchase plays
 * UnLock behind a blocking overlay. Press and release show and hide an info popup for owned
 * characters only.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiShop_Char_Item : MonoBehaviour
{
    /// <summary>
    /// Every method past SetInfo dereferences this, so SetInfo must be called first.
    /// </summary>
    Chart_Character_Data data;

    [Header("-번역")]
    public UILabel m_lbAlreadyHas;

    public GameObject goHasCharacter;
    public GameObject goCost;
    public UILabel lbCost;
    public UILabel lbName;
    public UISprite icon;

    public PAnimRoot animRoot;

    public void Initlize()
    {
        animRoot.Initlize();
    }

    internal void SetInfo(Chart_Character_Data _data)
    {
        data = _data;
    }

    public void ResetGameObjectNameForSort()
    {
        // Zero-pads the id, so id 7 gives "07" and ids 0 to 99 sort in numeric order as strings.
        gameObject.name = data.id.ToString("00");
    }

    public void UpdateDisplay()
    {
        Update_Icon();
        Update_Name();
        Update_Cost();
        Update_Has();
        Update_Language();
    }

    private void Update_Language()
    {
        m_lbAlreadyHas.text = Msg.SHOP_ALREADY_HAVE;
    }

    void Update_Has()
    {
        // Owned characters show the owned badge and hide the cost. Unowned characters show the
        // reverse.
        if (LocalPlayer.ins.inven_char.HasItem(data.id))
        {
            goHasCharacter.SetActive(true);
            goCost.SetActive(false);
        }
        else
        {
            goHasCharacter.SetActive(false);
            goCost.SetActive(true);
        }
    }

    void Update_Cost()
    {
        lbCost.text = PUtil.ToMoney(data.GetCost());
    }

    public void Update_Name()
    {
        lbName.text = Chart_Lng.Get(data.name_id);
    }

    void Update_Icon()
    {
        icon.spriteName = UiSpriteName.GetShopCharacter(data.id);
        icon.MakePixelPerfect();
    }

    public void BtnClick()
    {
        // Owned characters return at once, before any dialog opens.
        if (GameUtil.HasCharacter(data.id))
        {
            return;
        }

        UiAsk.Ins.In_BringIn_BuyCharacter(data.id, (AskResult _askBuy) =>
            {
                // Only a Yes answer acts. Any other answer closes without effect.
                switch (_askBuy)
                {
                    case AskResult.Yes:
                        {
                            if (data.IsJemCharacter())
                            {
                                // A failed gem purchase leaves this item unchanged. Only success
                                // starts the unlock animation.
                                BuyManager.ins.BuyCharacter(data.id, (PResult _result) =>
                                {
                                    if (_result.isSuccess)
                                    {
                                        StartCoroutine(UnLock_Animation());
                                    }
                                });
                            }
                            else
                            {
                                // The MPay path always contacts MPay before buying: it either
                                // refreshes the balance of an existing account or logs in first.
                                if (MPay.ins.HasAccount())
                                {
                                    MPay.ins.RefreshBalance(Mpay_Refresh_Result);
                                }
                                else
                                {
                                    MPay.ins.Login(Mpay_Login_Result);
                                }
                            }
                        }
                        break;
                }
            });
    }

    private void Mpay_Refresh_Result(PResult _result)
    {
        // The purchase is attempted only after a successful balance refresh. Otherwise the failure
        // message is shown in a notice.
        if (_result.isSuccess)
        {
            Buy_MPayCharacter();
        }
        else
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
        }
    }

    private void Mpay_Login_Result(PResult _result)
    {
        // Buys only when the login succeeded and an account now exists. Any other outcome,
        // including a failed login, goes to the wallet prompt.
        if (_result.isSuccess && MPay.ins.HasAccount())
        {
            Buy_MPayCharacter();
        }
        else
        {
            MPay_DownloadOrMakeWallet();
        }
    }

    private void Buy_MPayCharacter()
    {
        BuyManager.ins.Buy_Character_Mpay(data.id, Buy_Character_Mpay_Result);
    }

    private void Buy_Character_Mpay_Result(PResult _result)
    {
        if (_result.isSuccess)
        {
            StartCoroutine(UnLock_Animation());
        }
        else
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
        }
    }
    
    /// <summary>
    /// mpay 계정이 없는 경우 호출됨
    /// </summary>
    private void MPay_DownloadOrMakeWallet()
    {
        // Uses the wallet app's package name to decide whether to offer opening the installed app
        // or downloading it. Both dialogs are YesNoCancel.
        if (AndroidUtil.IsAppInstalled(Const.MECON_WALLET_PACKAGE_NAME))
        {
            //wallet설치된 경우
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.ASK_MPAY_OPEN_WALLET, AskType.YesNoCancel, MPay_WalletOpen_Result);
        }
        else
        {
            //wallet 설치안된 경우
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.ASK_MPAY_DOWNLOAD, AskType.YesNoCancel, MPay_Download_Result);
        }
    }
    
    
    private void MPay_WalletOpen_Result(AskResult _r)
    {
        // Only Yes launches the app. No and Cancel do nothing.
        if (_r == AskResult.Yes)
        {
            AndroidUtil.RunApp(Const.MECON_WALLET_PACKAGE_NAME);
        }
    }
    
    private void MPay_Download_Result(AskResult _r)
    {
        if (_r == AskResult.Yes)
        {
            Application.OpenURL(AppSetting.MARKET_MECON_WALLET);
        }
    }
    

    IEnumerator UnLock_Animation()
    {
        // PUiSuperBlind blocks input keyed to this object for the real-time length of the UnLock
        // clip, then releases it.
        PUiSuperBlind.ins.BringIn(gameObject);
        animRoot.Play("UnLock");
        yield return new WaitForSecondsRealtime(animRoot.GetLength("UnLock"));
        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    public void Btn_Press()
    {
        // Shows the info popup at the last NGUI touch position, and only for owned characters.
        if (GameUtil.HasCharacter(data.id))
        {
            //보유한 캐릭터 볼때만 인포 보여줌
            UiCharacterInfoSimple.ins.SetCharacterId(data.id);
            UiCharacterInfoSimple.ins.SetPosition(UICamera.lastEventPosition);
            UiCharacterInfoSimple.ins.In_BringIn();
        }
    }

    public void Btn_Relese()
    {
        // Runs whether or not Btn_Press opened the popup.
        UiCharacterInfoSimple.ins.In_DissMiss();
    }
}
