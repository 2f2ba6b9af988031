// Stand-in for the Curvy spline plug-in's CurvySpline: a Catmull-Rom path through its control
// points, with an arc-length table so that a distance walked maps to the path's parameter (0..1).
using System.Collections.Generic;
using UnityEngine;

public class CurvySplineSegment
{
    public Vector3 Position;
}

public class CurvySpline : MonoBehaviour
{
    private const int SamplesPerSegment = 20;

    public List<CurvySplineSegment> ControlPoints = new List<CurvySplineSegment>();

    private float[] lengths;

    public CurvySplineSegment FirstVisibleControlPoint { get { return ControlPoints[0]; } }

    public CurvySplineSegment LastVisibleControlPoint { get { return ControlPoints[ControlPoints.Count - 1]; } }

    public void RefreshImmediately()
    {
        int samples = (ControlPoints.Count - 1) * SamplesPerSegment;
        lengths = new float[samples + 1];
        for (int i = 1; i <= samples; i++)
            lengths[i] = lengths[i - 1] + Vector3.Distance(Interpolate((i - 1f) / samples), Interpolate((float)i / samples));
    }

    public float DistanceToTF(float distance)
    {
        if (lengths == null) RefreshImmediately();
        int samples = lengths.Length - 1;
        if (distance >= lengths[samples]) return 1f;
        int i = 1;
        while (lengths[i] < distance) i++;
        float part = (distance - lengths[i - 1]) / (lengths[i] - lengths[i - 1]);
        return Mathf.Clamp01((i - 1 + part) / samples);
    }

    public Vector3 Interpolate(float tf)
    {
        int last = ControlPoints.Count - 1;
        float f = Mathf.Clamp01(tf) * last;
        int i = Mathf.FloorToInt(Mathf.Clamp(f, 0, last - 1));
        float t = f - i, t2 = t * t, t3 = t2 * t;
        Vector3 p0 = Point(i - 1), p1 = Point(i), p2 = Point(i + 1), p3 = Point(i + 2);
        return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }

    /// <summary>Faces along the path at tf.</summary>
    public Quaternion GetOrientationFast(float tf)
    {
        return Quaternion.LookRotation(Interpolate(Mathf.Clamp01(tf + 0.001f)) - Interpolate(Mathf.Clamp01(tf - 0.001f)));
    }

    private Vector3 Point(int index)
    {
        return ControlPoints[(int)Mathf.Clamp(index, 0, ControlPoints.Count - 1)].Position;
    }
}
