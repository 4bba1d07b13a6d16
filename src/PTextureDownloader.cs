/*
 * Fetches an image from a URL on a temporary GameObject. Get creates the object, and Download
 * starts a coroutine that waits on WWW and hands onFinish a PResult with either the texture or the
 * error text.
 */
using System.Collections;
using UnityEngine;

public class PTextureDownloader : MonoBehaviour {
    public static PTextureDownloader Get() {
        return new GameObject("PTextureDownloader").AddComponent<PTextureDownloader>();
    }

    public void Download(string url, System.Action<PResult> onFinish) {
        StartCoroutine(GetTexutre(url, onFinish));
    }

    IEnumerator GetTexutre(string url, System.Action<PResult> onFinish) {
        PResult result = new PResult();

        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error)) {
            result.SetSuccess(www.texture);
        } else {
            result.SetFail(ResultType.Fail, www.error);
        }
        if (onFinish != null) {
            onFinish(result);
        }

        www.Dispose();
        // The host object is destroyed after the callback and the disposal, so further downloads
        // need a fresh Get.
        DestroyImmediate(gameObject);
    }
}
