using UnityEngine;

/// <summary>
/// The scene's UI camera.
/// </summary>
public class PUiCam : MonoBehaviour
{
    public static PUiCam ins { get; private set; }

    public Camera cam { get; private set; }

    void Awake()
    {
        ins = this;
        cam = GetComponent<Camera>();
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// 화면 좌표 -> UI 월드 좌표
    /// </summary>
    public Vector3 ScreenToUi(Vector3 _screenPos)
    {
        _screenPos.z = 0;
        return cam.ScreenToWorldPoint(_screenPos);
    }
}
