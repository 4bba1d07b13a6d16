/*
 * Draws one heart on two sprites that always carry the same fill. SetFull and SetEmpty set the
 * fill with no animation, while HeartPersent fires the "damaged" trigger only when the new value
 * is below the current fill, so a refill never plays it.
 */
using UnityEngine;

public class UiLifeItem : MonoBehaviour
{
    public UISprite stHeart;
    public UISprite stHeartScreen;
    public Animator animHeart;

    public void SetFull()
    {
        stHeart.fillAmount = 1;
        stHeartScreen.fillAmount = 1;
    }
    public void SetEmpty()
    {
        stHeart.fillAmount = 0;
        stHeartScreen.fillAmount = 0;
    }

    public float HeartPersent
    {
        set
        {
            if (value < stHeart.fillAmount)
                animHeart.SetTrigger("damaged");

            stHeart.fillAmount = value;
            stHeartScreen.fillAmount = value;
        }
    }
}
