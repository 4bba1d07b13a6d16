using UnityEngine;

/// <summary>
/// The scene's UI root. The shared screens built by Ready() (UiNetConnecting, UiAsk, the blinds ...)
/// are made under it, so they end with the scene.
/// </summary>
public class PUiRoot : MonoBehaviour
{
    public static PUiRoot Ins { get; private set; }

    public Transform Transform
    {
        get
        {
            return transform;
        }
    }

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }
}
