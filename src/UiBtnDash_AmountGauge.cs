/*
 * Sets the dash gauge fill from the player's gaugeDash, forced to 1 (full) whenever isMaxDash is
 * true; Changed and Initzlie apply the same rule.
 */
using UnityEngine;

public class UiBtnDash_AmountGauge : MonoBehaviour
{

    public UISprite mGauge;

    internal void Changed(GamePlayerInfo info)
    {
        if (info.isMaxDash == true)
        {
            mGauge.fillAmount = 1;
        }
        else
        {
            mGauge.fillAmount = info.gaugeDash;
        }
    }


    internal void Initzlie(GamePlayerInfo info)
    {
        if (info.isMaxDash == true)
        {
            mGauge.fillAmount = 1;
        }
        else
        {
            mGauge.fillAmount = info.gaugeDash;
        }
    }
}
