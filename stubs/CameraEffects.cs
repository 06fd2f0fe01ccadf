// Stand-ins for the renderer's camera effects (post-processing and mobile colour grading):
// behaviours that hold their settings and draw nothing.
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }
}

public class MobileColorGrading : MonoBehaviour
{
    public float vignetteIntensity;
}
