/*
 * Pet energy gauge: Initlize empties it, and UpdateEnergy fills it to energy / 100, except that
 * power 3 or more always shows full. For example, energy 45 at power 1 gives 0.45, while any
 * energy at power 3 gives 1.
 */
using UnityEngine;

public class UiPet : MonoBehaviour
{
    public static UiPet Ins { get; private set; }

    [Header("-수동연결-")]
    public UISprite mEnergyGauge;
    

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void Initlize()
    {
        mEnergyGauge.fillAmount = 0f;
    }

    public void UpdateEnergy(int energy, int power)
    {
        //최대 레벨인 경우면 스킵
        if(power >= 3)
        {
            mEnergyGauge.fillAmount = 1f;
            return;
        }

        // Dividing by 100f keeps the division in floats, so 45 becomes 0.45 instead of 0.
        mEnergyGauge.fillAmount = energy / 100f;
    }
}
