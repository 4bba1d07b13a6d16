/*
 * Holds the UI click, open and close clips in one object that Ready() builds from a prefab under
 * PETC, and sends each clip to the effect source of PSoundManager. PSoundManager.Ready() has to
 * run before any Play method, because each one reads PSoundManager.ins.
 */
using UnityEngine;

/// <summary>
/// UI 공통 사운드 (클릭, 열기, 닫기)
/// Built once under PETC; plays through PSoundManager.
/// </summary>
public class PUi : MonoBehaviour
{
    public static PUi ins { get; private set; }

    public AudioClip clipClick;
    public AudioClip clipUiOpen;
    public AudioClip clipUiClose;

    public static void Ready()
    {
        if (ins == null)
        {
            ins = Instantiate(Resources.Load<GameObject>("PUi/PUi"), PETC.ins.transform).GetComponent<PUi>();
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void PlayAudioClick()
    {
        PlayAudioClick(clipClick);
    }

    public void PlayAudioClick(AudioClip _clip)
    {
        PSoundManager.ins.PlayOneShot(_clip);
    }

    public void PlayAudioUiOpen()
    {
        PSoundManager.ins.PlayOneShot(clipUiOpen);
    }

    public void PlayAudioUiClose()
    {
        PSoundManager.ins.PlayOneShot(clipUiClose);
    }
}
