/*
 * Holds a chapter background: a static handle points at the last instance to awake, and both
 * placement paths shift it down by the camera's orthographic size, putting its origin at the
 * bottom edge of the camera's view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundPack : MonoBehaviour
{
    internal static BackgroundPack ins { get; private set; }

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        // The handle is cleared only if it still refers to this instance, so a newer pack's
        // registration survives.
        if (ins == this)
        {
            ins = null;
        }
    }

    internal void Kill()
    {
        GameObject.DestroyImmediate(this.gameObject);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void ResetPosition()
    {
        var mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        this.transform.localPosition = new Vector3(0, -mainCamera.orthographicSize, 0);
    }

    internal static void Setting(int _chapter)
    {
        var bg = GameResources.InstantiateBackgroundPack(_chapter, PGameCam.Ins.transform);
        bg.transform.localPosition = new Vector3(0, -PGameCam.Ins.originalOrthographic, 0);
    }
}
