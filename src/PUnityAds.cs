/*
 * Shows Unity Ads video placements through a single persistent instance and reports each outcome
 * as a PResult. Ready creates the instance once, keeps it across scene loads and initializes
 * Monetization. The component stays disabled, so Update does nothing until ShowAd starts a show.
 * AdFinished only records the result and sets WAITING; the next Update disables the component
 * again and invokes the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.Monetization;

public class PUnityAds : MonoBehaviour
{
    public static PUnityAds ins { get; private set; }
    public static void Ready()
    {
        if (ins == null)
        {
            GameObject go = new GameObject("PUnityAds");
            ins = go.AddComponent<PUnityAds>();
            DontDestroyOnLoad(go);
            ins.Initlize();
        }
    }

    void Initlize()
    {

        WaitResult_End();

        Monetization.Initialize(gameId, testMode);
    }
    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    string placementId = "video";

    bool testMode = false;

    Action<PResult> mOnFinish;

    public void ShowAd(Action<PResult> _onFinish)
    {
        // When no ad is ready, the callback runs synchronously, inside this call, with an
        // ADS_NOT_READY failure.
        if (IsReady() == false)
        {
            PResult fail = new PResult();
            fail.SetFail(ResultType.UnityAds, Msg.ADS_NOT_READY);
            _onFinish(fail);
            return;
        }

        var ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            mOnFinish = _onFinish;
            WaitResult_Start();

            ad.Show(AdFinished);
        }
        else
        {
            PResult fail = new PResult();
            fail.SetFail(ResultType.UnityAds, Msg.ADS_NOT_READY);
            _onFinish(fail);
        }
    }

    void WaitResult_Start()
    {
        enabled = true;
        mState = State.PLAY;
    }
    void WaitResult_End()
    {
        enabled = false;
        mState = State.NULL;
    }

    public bool IsReady()
    {
        return Monetization.IsReady(placementId);
    }

    /// <summary>
    /// NULL when idle, PLAY while an ad shows, and WAITING once a result is ready for Update.
    /// </summary>
    State mState;

    PResult mResult;

    void AdFinished(ShowResult result)
    {
        mResult = new PResult();
        if (result == ShowResult.Finished)
        {
            mResult.SetSuccess();
        }
        else if (result == ShowResult.Skipped)
        {
            mResult.SetFail(ResultType.UnityAds, Msg.ADS_SKIPPED);
        }
        else if (result == ShowResult.Failed)
        {
            mResult.SetFail(ResultType.UnityAds, Msg.Err_Unknown);
        }
        mState = State.WAITING; // 다음 프레임비동기에서 처리
    }

    void Update()
    {
        if (mState == State.WAITING)
        {
            // Resetting first lets the callback start another ShowAd, which re-enables the
            // component and sets PLAY without that being overwritten.
            WaitResult_End();
            mOnFinish(mResult);
        }
    }
}
