using UnityEngine;

public static class Curve
{
    public static Vector3[] GetQuadraticBezierCurve(float step, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        throw new System.NotImplementedException();
    }
}
