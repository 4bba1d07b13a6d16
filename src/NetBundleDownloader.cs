/*
 * Downloads an asset bundle on a persistent object made on first use. It reports downloadProgress
 * every frame until the request is done, then calls the finish callback once with a PResult and
 * the bundle, which is null on failure. Each StartDownload starts its own coroutine, so downloads
 * can overlap.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 에셋 번들 받기. 받는 동안 매 프레임 진행(0~1)을 알리고, 끝나면 결과와 번들을 넘긴다.
/// </summary>
public class NetBundleDownloader : MonoBehaviour
{
    static NetBundleDownloader mIns;

    public static NetBundleDownloader Get()
    {
        if (mIns == null)
        {
            var go = new GameObject("NetBundleDownloader");
            DontDestroyOnLoad(go);
            mIns = go.AddComponent<NetBundleDownloader>();
        }
        return mIns;
    }

    void OnDestroy()
    {
        if (mIns == this)
        {
            mIns = null;
        }
    }

    public void StartDownload(string _url, int _version, Action<float> _onProgress, Action<PResult, AssetBundle> _onFinish)
    {
        StartCoroutine(Co_Download(_url, _version, _onProgress, _onFinish));
    }

    IEnumerator Co_Download(string _url, int _version, Action<float> _onProgress, Action<PResult, AssetBundle> _onFinish)
    {
        // The version goes to Unity as the cache version, so a bundle already cached at that
        // version can be loaded without downloading it again; the 0 CRC turns off the checksum
        // check.
        var www = UnityWebRequestAssetBundle.GetAssetBundle(_url, (uint)_version, 0);
        www.SendWebRequest();

        while (!www.isDone)
        {
            if (_onProgress != null) _onProgress(www.downloadProgress);
            yield return null;
        }

        PResult result = new PResult();
        AssetBundle bundle = null;
        // Network errors and HTTP errors both become InternetNotReady with the connection-check
        // message.
        if (www.isNetworkError || www.isHttpError)
        {
            result.SetFail(ResultType.InternetNotReady, Msg.Server_CheckConnection);
        }
        else
        {
            bundle = DownloadHandlerAssetBundle.GetContent(www);
            // A bundle that cannot be read after a successful request gives Fail, and the callback
            // gets a null bundle.
            if (bundle == null) result.SetFail(ResultType.Fail, Msg.Err_Unknown);
            else result.SetSuccess(bundle);
        }
        // The request is disposed before the callback runs; the bundle itself stays loaded.
        www.Dispose();

        if (_onFinish != null) _onFinish(result, bundle);
    }
}
