using UnityEngine;

public class CamCast : MonoBehaviour {
    public Transform[] Path;
    public float speed;
    public float percent = 0;
    public Transform LookAtTarget;
    public bool lookLine;
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        // percent is a fraction of the whole path, so speed is path-lengths per second.
        percent += Time.deltaTime * speed;
        transform.position = iTween.PointOnPath(Path, percent);
        if (LookAtTarget) {
            transform.LookAt(LookAtTarget.position);
        } else if(lookLine==true){
            // Looks slightly ahead on the path so the camera faces its direction of travel;
            // LookAtTarget takes priority when set.
            transform.LookAt(iTween.PointOnPath(Path,percent+0.01f));
        }
        
    }
    private void OnDrawGizmos() {
        iTween.DrawLine(Path);
    }
}
