/*
 * Each frame, moves a UI element over a world object's on-screen spot on the root canvas.
 */
using UnityEngine;

public class Targetter : MonoBehaviour {

	public GameObject WorldObject;
	public RectTransform UI_Element;
	RectTransform CanvasRect;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CanvasRect = transform.root.GetComponent<RectTransform>();
		Vector2 viewportPositione = Camera.main.WorldToViewportPoint(WorldObject.transform.position);
		// Viewport 0..1 is scaled to canvas size and shifted to a centre origin: x 0.75 on an
		// 800-wide canvas gives 600 - 400 = 200.
		Vector2 worldObject_ScreenPosition = new Vector2(
			((viewportPositione.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)),
			((viewportPositione.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));
		UI_Element.anchoredPosition = worldObject_ScreenPosition;
	}
}
