/*
 * Slides the object to local (0,115,0) when Sleep is set or to the origin otherwise, at 500 units
 * per scaled second, then disables itself.
 */
using UnityEngine;

public class RadioButtonSlider : MonoBehaviour {
    public bool Sleep;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Sleep)
        {
            // Only y is compared, but the move is a straight line, so x and z are also pulled to 0
            // until y arrives.
            if (this.transform.localPosition.y != 115)
            {
                this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, new Vector3(0, 115, 0), Time.deltaTime * 500);
            }
            else
            {
                this.enabled = false;
            }
        }
        else
        {
            if (this.transform.localPosition.y != 0)
            {
                this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, new Vector3(0, 0, 0), Time.deltaTime * 500);
            }
            else
            {
                this.enabled = false;
            }
        }
	}
}
