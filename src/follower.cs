using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class follower : MonoBehaviour
{    
    public Transform[] path;
    public float percent = 0f;

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = iTween.PointOnPath(path, percent);
        // At 0.1 per second the full path takes ten seconds, then jumps back to the start.
        percent += Time.deltaTime * 0.1f;
        if (percent > 1)
        {
            percent = 0;
        }
    }

    void OnDrawGizmos()
    {
        iTween.DrawPath(path);
    }
}
