using UnityEngine;

/// <summary>
/// The scene's UI root. The shared screens built by Ready() (UiNetConnecting, UiAsk, the blinds ...)
/// are made under it, so they end with the scene.
/// </summary>
public class PUiRoot : MonoBehaviour
{
    public static PUiRoot Ins { get; private set; }

    private Transform mTransform;

    public Transform Transform
    {
        get
        {
            if (mTransform == null)
            {
                mTransform = transform;
            }
            return mTransform;
        }
    }

    void Awake()
    {
        Ins = this;
        mTransform = transform;
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }
}
