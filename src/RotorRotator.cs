using UnityEngine;

public class RotorRotator : MonoBehaviour {
	public float rotateVal;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// rotateVal is measured in degrees per second.
		transform.Rotate(Vector3.up * rotateVal * Time.deltaTime);
	}
}
