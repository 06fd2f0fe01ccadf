/*
 * Fades a black RawImage toward 0.8 alpha while Active; after about three seconds it fades back to
 * zero and deactivates its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SleepwithAlpha : MonoBehaviour {
    public bool Active;
    private float showtimer;
    public RawImage myelement;
    // Use this for initialization
    void Start()
    {
        showtimer = 3f;
    }
    private float a;
    // Update is called once per frame
    void Update () {
        // The colour is set before a changes, so each frame shows the previous frame's alpha.
        myelement.color = new Color(0, 0, 0, a);
        if (Active)
        {
            if (showtimer > 0)
            {
                showtimer -= Time.deltaTime;
            }
            else
            {
                Active = false;
            }
            a = Mathf.MoveTowards(a, .8f, Time.deltaTime);
        }
        else
        {
            showtimer = 3f;
            a = Mathf.MoveTowards(a, 0f, Time.deltaTime);
            if(a == 0)
            {
                gameObject.SetActive(false);
            }
        }
	}
}
