// Replacement for the MotionPath plug-in: a path through its control points, walked at an even
// speed, built on the iTween replacement.
using UnityEngine;

public class MotionPath : MonoBehaviour
{
    public Transform[] controlPoints;

    const int samples = 100;

    // The curve's length from its start to each of its sample points, so that the length and
    // the even-speed walk come from the same measure.
    float[] Run()
    {
        float[] run = new float[samples + 1];
        Vector3 prev = iTween.PointOnPath(controlPoints, 0);
        for (int i = 1; i <= samples; i++)
        {
            Vector3 p = iTween.PointOnPath(controlPoints, (float)i / samples);
            run[i] = run[i - 1] + Vector3.Distance(prev, p);
            prev = p;
        }
        return run;
    }

    public float length { get { return Run()[samples]; } }

    // The curve's percent at which the given fraction of its length is reached.
    float PercentAt(float uv)
    {
        float[] run = Run();
        float goal = Mathf.Clamp01(uv) * run[samples];
        for (int i = 1; i <= samples; i++)
            if (run[i] >= goal)
            {
                float part = run[i] > run[i - 1] ? (goal - run[i - 1]) / (run[i] - run[i - 1]) : 0;
                return (i - 1 + part) / samples;
            }
        return 1;
    }

    public Vector3 PointOnNormalizedPath(float uv)
    {
        return iTween.PointOnPath(controlPoints, PercentAt(uv));
    }

    public Vector3 NormalOnNormalizedPath(float uv)
    {
        float t = PercentAt(uv);
        Vector3 a = iTween.PointOnPath(controlPoints, Mathf.Min(t, .99f)), b = iTween.PointOnPath(controlPoints, Mathf.Min(t, .99f) + .01f);
        return (b - a).normalized;
    }
}
