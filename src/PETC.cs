using UnityEngine;

/// <summary>
/// 씬마다 하나 있는 루트 (PBackKey, PSoundManager, PUi ...)
/// Made on first use, like PCore; a scene load ends it, and each scene's Ready() calls build its parts again,
/// so the back key's close list and quit action belong to the scene that set them.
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
