using UnityEngine;

public class DMCSideDoor : MonoBehaviour {

    public Transform MenteseBaba;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

        // Copies the hinge's X rotation, negated, onto this door's Z axis every frame.
        transform.localEulerAngles = new Vector3(0,0,-MenteseBaba.localEulerAngles.x);
	}
}
