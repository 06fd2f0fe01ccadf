/*
 * Lets a touch drag outside the three on-screen controls swing the main camera's yaw, then eases
 * it back to straight ahead.
 */
using UnityEngine;

public class ChamRotator : MonoBehaviour {

	public bool Rotating;
	public Transform MyCam;

	public GUITexture gaspos;
	public GUITexture strpos;
	public GUITexture rdpos;

	public float Angle;
	float bakici;
	float timer;

	void Start () {
		MyCam = Camera.main.transform;
		Angle = 10;
		MyCam.transform.localEulerAngles = new Vector3(0,Angle,0);
		timer = 0.8f;
	}

	void Update () {
		foreach (Touch touch in Input.touches) {
		
			if(!gaspos.HitTest(touch.position) && !strpos.HitTest(touch.position) && !rdpos.HitTest(touch.position)){
				
				// Dragging moves the target angle, clamped to ±60 degrees, and the camera follows
				// it smoothly; each drag holds the view for one more second.
				Angle -= touch.deltaPosition.x * Time.deltaTime * 10;
				Angle = Mathf.Clamp(Angle,-60,60);
				bakici = Mathf.Lerp(bakici,Angle,Time.deltaTime * 10);
				MyCam.transform.localEulerAngles = new Vector3(0,bakici,0);
				timer = 1;

			}
		}

		// Once idle, the angle lerps back to 0; it starts at 10 with a 0.8 second delay.
		if(timer > 0){
			timer -= Time.deltaTime;
		}
		else{
			if(Angle != 0){
				Angle = Mathf.Lerp(Angle,0,Time.deltaTime * 10);
				bakici = Angle;
				MyCam.transform.localEulerAngles = new Vector3(0,Angle,0);
			}

		}

	}
}
