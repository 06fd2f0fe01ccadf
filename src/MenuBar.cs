/*
 * Eases the fill toward Val/RefVal at a third of RefVal per second, so a full bar takes 3 seconds,
 * then stops updating.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBar : MonoBehaviour {


	public float RefVal, Val;
	float RealVal;
	public Image m;

	// Update is called once per frame
	void Update () {

		if (RealVal != Val) {
			RealVal = Mathf.MoveTowards (RealVal, Val, Time.deltaTime * RefVal / 3);
			m.fillAmount = RealVal / RefVal;
		} else
			enabled = false;
	}
}
