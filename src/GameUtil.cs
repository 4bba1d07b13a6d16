using UnityEngine;

// 게임 쪽 도우미 함수.
public class GameUtil
{
    public static bool HasCharacter(int _characterId)
    {
        return LocalPlayer.ins.inven_char.HasItem(_characterId);
    }

    /// <summary>
    /// 화면 좌표가 화면의 위쪽 절반에 있으면 true.
    /// </summary>
    public static bool IsScreenUpper(Vector2 _screenPos)
    {
        return _screenPos.y > Screen.height * 0.5f;
    }

    /// <summary>
    /// MPay 지갑 앱이 깔려 있으면 열고, 없으면 마켓의 지갑 페이지를 연다.
    /// </summary>
    public static void OpenMpayMarketOrMpayApp()
    {
        if (AndroidUtil.IsAppInstalled(Const.MECON_WALLET_PACKAGE_NAME))
        {
            AndroidUtil.RunApp(Const.MECON_WALLET_PACKAGE_NAME);
        }
        else
        {
            Application.OpenURL(AppSetting.MARKET_MECON_WALLET);
        }
    }

    public static Vector3 ZpositionZero(Vector3 _pos)
    {
        _pos.z = 0;
        return _pos;
    }
}
