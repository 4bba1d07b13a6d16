/*
 * Minimal UiPopup that registers itself as ins on awake, clears ins on destroy only if it is still
 * the stored one, and closes when its button is pressed.
 */
using UnityEngine;

public class UiMoviePlayer : UiPopup
{
    public static UiMoviePlayer ins { get; private set; }

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy()
    {
        base.On_Destroy();

        if (ins == this)
            ins = null;
    }

    public void BtnClose()
    {
        In_DissMiss();
    }
}
