using UnityEngine;

public class FollowMotionPath : MonoBehaviour {
	public MotionPath motionPath;
	public float startPosition;
	public float speed;
	public bool loop;
	float pos;
	
	void Start(){
		pos = startPosition;
		if (motionPath == null){
			enabled = false;
		}
	}
	
	void FixedUpdate(){
		// Dividing speed by path length gives normalized progress, e.g. speed 5 on a 100-unit path
		// adds 0.05 per second.
		pos = pos + speed/motionPath.length*Time.fixedDeltaTime;
		if (loop){
			// if the position is less than zero, add one to it to loop around
			pos = (pos < 0 ? 1 + pos : pos) % 1;
		}else{
			// otherwise stop at the end
			if (pos > 1){
				enabled = false;
			}
			
		}
		Vector3 normal = motionPath.NormalOnNormalizedPath(pos);
		transform.position = motionPath.PointOnNormalizedPath(pos);
		transform.forward = speed > 0 ? normal : -normal;
	}
}
