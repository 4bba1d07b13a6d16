/*
 * Starts the owner's domino chain: Play waits delay seconds, shakes the camera, then manually hits
 * the first pack of the first pipe.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 기본 시작 장치 : 잠깐 뒤 첫 팩을 밀어 도미노를 쓰러뜨린다.
/// </summary>
public class DominoStarter_Basic : DominoStarter
{
    public PlayerType onwer;
    public float delay = 0.5f;

    public override void Initlize(PlayerType onwer)
    {
        this.onwer = onwer;
    }

    public override void Play()
    {
        // Cancels any pending start, so repeated Play calls produce only one hit.
        StopAllCoroutines();
        StartCoroutine(Co_Play());
    }

    IEnumerator Co_Play()
    {
        yield return new WaitForSeconds(delay);

        PGameCam.Ins.ShakeCamera();

        DominoPack pack = PlayManager.GetInstance(onwer).pipeRoot.GetFirstDominoPackInFirstPipe();
        pack.HitManual();
    }
}
