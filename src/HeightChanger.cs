/*
 * Eases a RectTransform's height toward TargetVal in unscaled time, then snaps to it and disables
 * itself; OnEnable restarts from the current height.
 */
using UnityEngine;

public class HeightChanger : MonoBehaviour {
    public float TargetVal;
    public float currentVal;
    private RectTransform rt;
    // Use this for initialization
    void Start () {
		
	}
    void OnEnable()
    {
        rt = GetComponent<RectTransform>();
        currentVal = rt.sizeDelta.y;
    }
    // Update is called once per frame
    void Update () {
		if(Mathf.Abs(currentVal - TargetVal) > 3f)
        {
            // Lerp factor unscaledDeltaTime*20 closes about a third of the gap per 60 fps frame,
            // e.g. 0 toward 90 becomes 30.
            currentVal = Mathf.Lerp(currentVal, TargetVal, Time.unscaledDeltaTime * 20);
        }
        else
        {
            currentVal = TargetVal;
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, currentVal);
            this.enabled = false;
        }
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, currentVal);
    }
}
