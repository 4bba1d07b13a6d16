/*
 * Cycles a UISprite through spriteNames, switching names every intervalTime seconds in either
 * scaled or unscaled time. The countdown starts at zero, so the first Update advances at once from
 * index 0 to index 1.
 */
using UnityEngine;

public class PNGUI_Sprite_Animation : MonoBehaviour
{
    public bool playAutomatically = true;
    public bool useUnscaleTime = false;

    public float intervalTime = 0.05f;

    public UISprite uiSprite;

    public string[] spriteNames;

    float mNextTime = 0.0f;
    int mStartIndex = 0;

    void Start()
    {
        if (uiSprite == null)
        {
            uiSprite = GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Wraps to 0 after the last name. With 3 names the index goes 1, 2, 0, 1, and so on. The
    /// countdown is reset to intervalTime.
    /// </summary>
    void NextSprite()
    {
        mStartIndex++;
        if (mStartIndex >= spriteNames.Length)
        {
            mStartIndex = 0;
        }

        mNextTime = intervalTime;
        uiSprite.spriteName = spriteNames[mStartIndex];
    }

    // Update is called once per frame
    void Update()
    {
        if (useUnscaleTime)
        {
            // Advances when the countdown is used up, then subtracts this frame's time. At 0.05 s
            // and 60 fps that is about every third frame.
            if (mNextTime <= 0.0f)
            {
                NextSprite();
            }

            mNextTime -= Time.unscaledDeltaTime;
        }
        else
        {
            if (mNextTime <= 0.0f)
            {
                NextSprite();
            }

            mNextTime -= Time.deltaTime;
        }
    }
}
