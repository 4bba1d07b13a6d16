using UnityEngine;

/// <summary>
/// The game camera's visible half sizes in world units: sizeY is the orthographic size, sizeX the
/// half width at the camera's aspect.
/// </summary>
public class CameraScissor
{
    public float sizeX;
    public float sizeY;

    public void Initlize(Camera _cam)
    {
        sizeY = _cam.orthographicSize;
        sizeX = sizeY * _cam.aspect;
    }
}
