/*
 * Draws the Path transforms as an iTween path among the editor gizmos.
 */
using UnityEngine;

public class GetPath : MonoBehaviour {

    public Transform[] Path;
    public int laner;
    void Start()
    {
    }

        void OnDrawGizmos()
    {
        iTween.DrawPath(Path);
    }
    public MotionPath mypath;


}
