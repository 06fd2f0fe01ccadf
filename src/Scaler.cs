/*
 * Sets the CanvasScaler's width-or-height match from the screen shape at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scaler : MonoBehaviour {
	public CanvasScaler mysc;
	// Use this for initialization
	void Start () {
		
		mysc=GetComponent<CanvasScaler>();
		// Both sizes are ints, so the ratio is truncated: 1080/1920 gives 0 and 1920/1080 gives 1,
		// and both match width. A width of at least twice the height gives 2 and matches height.
		if((Screen.width/Screen.height)<=1)
		{
			mysc.matchWidthOrHeight=0f;
		}else
		{
			mysc.matchWidthOrHeight=1f;
		}
		
	}
}
