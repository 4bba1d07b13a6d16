/*
 * Gets the FCM token and passes a success result to the callback given to Intlize. OnTokenReceived
 * only stores the token and enables the component, so the callback runs from the next Update. A
 * token already held in the static tokenId ends the wait on the next frame.
 */
using System;
using Firebase.Messaging;
using UnityEngine;

/// <summary>
/// 푸시 메시지 (FCM). 기기의 토큰을 받아 tokenId 에 둔다. 서버에는 NetManager.Refresh_GoogleIdToken_Send 로 보낸다.
/// 토큰은 플러그인 쪽에서 오므로 결과는 다음 Update 에서 넘긴다.
/// </summary>
public class PFCM : MonoBehaviour
{
    public static PFCM ins { get; private set; }

    public static string tokenId = "";

    Action<PResult> mOnFinish;
    bool mHasResult = false;

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("PFCM");
            ins = go.AddComponent<PFCM>();
            DontDestroyOnLoad(go);
            // Kept disabled so Update runs only while a result is waiting.
            ins.enabled = false;
        }
    }

    void OnDestroy()
    {
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Intlize(Action<PResult> _onFinish)
    {
        mOnFinish = _onFinish;

        // 이미 받은 토큰이 있으면 바로 끝
        if (!string.IsNullOrEmpty(tokenId))
        {
            mHasResult = true;
            enabled = true;
            return;
        }

        // Removing before adding keeps a single subscription even if Intlize is called more than
        // once.
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
        FirebaseMessaging.TokenReceived += OnTokenReceived;
    }

    void OnTokenReceived(object _sender, TokenReceivedEventArgs _token)
    {
        tokenId = _token.Token;
        mHasResult = true;
        enabled = true;
    }

    void Update()
    {
        if (mHasResult)
        {
            mHasResult = false;
            enabled = false;

            PResult r = new PResult();
            r.SetSuccess();

            // Clearing the callback before calling it means each callback is answered at most
            // once.
            var onFinish = mOnFinish;
            mOnFinish = null;
            PResult.Toss(onFinish, r);
        }
    }
}
