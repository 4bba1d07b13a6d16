using UnityEngine;

/// <summary>
/// 씬이 바뀌어도 남는 루트 (PBackKey, PSoundManager, PUi ...)
/// Made on first use and kept across scene loads.
/// </summary>
public class PETC : MonoBehaviour
{
    private static PETC _ins;
    public static PETC ins
    {
        get
        {
            if (_ins != null)
            {
                return _ins;
            }

            GameObject go = new GameObject("PETC");
            DontDestroyOnLoad(go);
            _ins = go.AddComponent<PETC>();

            return _ins;
        }
    }

    void OnDestroy()
    {
        if ((object)_ins == (object)this)
        {
            _ins = null;
        }
    }
}
