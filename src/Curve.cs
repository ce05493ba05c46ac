using UnityEngine;

public static class Curve
{
    // Points along the curve from p0 to p2, about step apart.
    public static Vector3[] GetQuadraticBezierCurve(float step, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        int count = Mathf.Max(2, (int)System.Math.Ceiling((Vector3.Distance(p0, p1) + Vector3.Distance(p1, p2)) / step));
        Vector3[] points = new Vector3[count + 1];
        for (int i = 0; i <= count; i++)
        {
            float t = (float)i / count, u = 1f - t;
            points[i] = u * u * p0 + 2f * u * t * p1 + t * t * p2;
        }
        return points;
    }
}
