// Replacement for the iTween plug-in's path helpers: a Catmull-Rom curve through a path's points.
using UnityEngine;

public class iTween
{
    static Vector3[] Padded(Transform[] path)
    {
        // The first and last sections are continued one step so that the curve starts and ends
        // on the end points and goes on past them.
        Vector3[] pts = new Vector3[path.Length + 2];
        for (int i = 0; i < path.Length; i++) pts[i + 1] = path[i].position;
        pts[0] = 2f * pts[1] - pts[2];
        pts[pts.Length - 1] = 2f * pts[pts.Length - 2] - pts[pts.Length - 3];
        return pts;
    }

    static Vector3 Interpolate(Vector3[] pts, float t)
    {
        int sections = pts.Length - 3;
        if (sections < 1) return pts[1];
        // Below 0 or above 1 the first or last section goes on past the path's ends.
        int i = Mathf.Clamp(Mathf.FloorToInt(t * sections), 0, sections - 1);
        float u = t * sections - i;
        Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
        return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }

    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        return Interpolate(Padded(path), percent);
    }

    public static float PathLength(Transform[] path)
    {
        Vector3[] pts = Padded(path);
        int samples = path.Length * 20;
        float length = 0;
        Vector3 prev = Interpolate(pts, 0);
        for (int i = 1; i <= samples; i++)
        {
            Vector3 p = Interpolate(pts, (float)i / samples);
            length += Vector3.Distance(prev, p);
            prev = p;
        }
        return length;
    }

    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }

    // Editor gizmos: nothing is drawn here.
    public static void DrawPath(Transform[] path) { }
    public static void DrawLine(Transform[] line) { }
}
