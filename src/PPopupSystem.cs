/*
 * Counts, in one static counter, how many popup components are enabled, so any code can ask
 * whether a popup is showing.
 */
using UnityEngine;

public class PPopupSystem : MonoBehaviour
{
    private static int mPopupCount = 0;

    private bool pActivePopup = false;

    private bool mActivePopup
    {
        set
        {
            // Counts only real changes, so OnDisable followed by OnDestroy lowers the count once,
            // not twice.
            if (pActivePopup == value)
            {
                return;
            }

            pActivePopup = value;

            if (pActivePopup == true)
            {
                mPopupCount++;
            }
            else
            {
                mPopupCount--;
            }
        }
    }

    public static int popupCount
    {
        get
        {
            return mPopupCount;
        }
    }

    public static bool anyPopupActive
    {
        get
        {
            if (mPopupCount > 0)
            {
                return true;
            }
            return false;
        }
    }

    void OnEnable()
    {
        mActivePopup = true;
    }

    void OnDisable()
    {
        mActivePopup = false;
    }

    void OnDestroy()
    {
        mActivePopup = false;
    }
}
