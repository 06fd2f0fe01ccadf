using UnityEngine;

/// <summary>
/// Menu camera that orbits the car on show. Dragging turns it while Work is true; every frame it
/// sits at its distance from the target, rotated by (mouseY, mouseX), looking at the target.
/// </summary>
public class OrbitCamera : MonoBehaviour {

	public Transform target;
	public float distance = 6;
	public float xSpeed = 5, ySpeed = 3;
	public float mouseX, mouseY;
	public bool Work = true;

	void LateUpdate () {
		if (Work && Input.GetMouseButton(0))
		{
			mouseX += Input.GetAxis("Mouse X") * xSpeed;
			mouseY -= Input.GetAxis("Mouse Y") * ySpeed;
		}
		transform.position = target.position + Quaternion.Euler(mouseY, mouseX, 0) * new Vector3(0, 0, -distance);
		transform.LookAt(target);
	}
}
