/*
 * Pulses a highlight: for one second the object grows toward 1.3 scale while the image's alpha
 * fades toward 0, then it snaps back to scale 1 and alpha 0.8 and repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityVurgu : MonoBehaviour {

    public Image m;
    float vurgu,a;
	// Use this for initialization
	void Start () {
        vurgu = 1;
    }
	
	// Update is called once per frame
	void Update () {
	    if (vurgu>0)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.3f, 1.3f, 1.3f), Time.deltaTime * 2);
            a = Mathf.Lerp(a, 0, Time.deltaTime * 2);
            vurgu -= Time.deltaTime;
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            a = 0.8f;
            vurgu = 1;
        }
        m.color = new Color(m.color.r, m.color.g, m.color.b, a);
        
    }
}
