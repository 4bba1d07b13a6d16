/*
 * Holds two points and two tangents as inspector data, with no behaviour of its own.
 */
using UnityEngine;

public class SceneGUIBezier : MonoBehaviour
{

    public Vector3 PointA;
    public Vector3 PointB;
    public Vector3 TangentA;
    public Vector3 TangentB;
}
