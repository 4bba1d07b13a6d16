/*
 * Evaluates a cubic Bézier curve and its first derivative from four control points, clamping t to
 * 0..1 first.
 */
using UnityEngine;

public static class Bezier
{
    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float OneMinusT = 1.0f - t;
        // At t = 0.5 the weights are 0.125, 0.375, 0.375 and 0.125, which sum to 1.
        return
            OneMinusT * OneMinusT * OneMinusT * p0 +
            3.0f * OneMinusT * OneMinusT * t * p1 +
            3.0f * OneMinusT * t * t * p2 +
            t * t * t * p3;
    }
    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float OneMinusT = 1.0f - t;
        return
            3.0f * OneMinusT * OneMinusT * (p1 - p0) +
            6.0f * OneMinusT * t * (p2 - p1) +
            3.0f * t * t * (p3 - p2);
    }
}
