/*
 * Each time the object is enabled, shows each texture of textureForAnimation in turn on a
 * UITexture, waiting intervalTime real seconds per frame, and then deactivates the GameObject.
 */
using UnityEngine;
using System.Collections;

public class PNGUI_Texture_Animation : MonoBehaviour
{
    public float intervalTime;
    public Texture2D[] textureForAnimation;
    public UITexture uiTexture;

    void Awake()
    {
        if (uiTexture == null)
            uiTexture = GetComponent<UITexture>();
    }

    void OnEnable()
    {
        Play();
    }

    public void Play()
    {
        if (uiTexture != null)
        {
            StartCoroutine(Routine_PlayTextureAnimation());
        }
    }

    IEnumerator Routine_PlayTextureAnimation()
    {
        var _index = 0;
        // The do-while shows index 0 before it checks the length. The wait also follows the last
        // texture, so N textures take N intervals.
        do
        {
            uiTexture.mainTexture = textureForAnimation[_index];
            yield return new WaitForSecondsRealtime(intervalTime);
        } while (++_index < textureForAnimation.Length);

        // Deactivating stops this coroutine, and the next OnEnable starts again from the first
        // texture.
        gameObject.SetActive(false);
    }
}
