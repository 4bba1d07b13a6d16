using UnityEngine;

/// <summary>
/// 메인 화면 연출 순서용. MainScene 이 초기화 때 Ready 로 한 번 만든다.
/// </summary>
public class UiSequence : MonoBehaviour
{
    public static UiSequence ins { get; private set; }

    /// <summary>
    /// Builds the instance once under PUiRoot, the way the other P* helpers do.
    /// </summary>
    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("UiSequence");
            go.transform.SetParent(PUiRoot.Ins.transform);
            ins = go.AddComponent<UiSequence>();
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
}
