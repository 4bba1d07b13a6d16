/*
 * Plays a click sound through PUi, using this button's own clip when one is set and PUi's default
 * otherwise.
 */
using UnityEngine;

public class PButtonSound : MonoBehaviour
{
    public AudioClip clipClick;

    public void OnClick()
    {
        if (clipClick != null)
        {
            PUi.ins.PlayAudioClick(clipClick);
        }
        else
        {
            PUi.ins.PlayAudioClick();
        }
    }
}
