/*
 * Blinks a signal by switching a material colour and the first child's visibility while Work is
 * set; once Work is cleared it sets the closed state and disables itself.
 */
using UnityEngine;

public class TrafficSignal : MonoBehaviour {
    public Material SignalMat;
    public bool Work;
    private float signaltimer;
    public Color OpenColor;
    public Color CLoseColor;
    void OnEnable()
    {
        signaltimer = 0;
        SignalMat.color = OpenColor;
        transform.GetChild(0).gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update () {
        if (Work)
        {
            // PingPong runs 0→0.5→0 over one second of game time; above 0.45 shows open, below 0.1
            // shows closed, and values between keep the last state.
            signaltimer = Mathf.PingPong(Time.time, .5f);
            if (signaltimer > .45f)
            {
                SignalMat.color = OpenColor;
                transform.GetChild(0).gameObject.SetActive(true);
            }
            if (signaltimer < .1f)
            {
                SignalMat.color = CLoseColor;
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            if (SignalMat.color != CLoseColor)
            {
                transform.GetChild(0).gameObject.SetActive(false);
                SignalMat.color = CLoseColor;
            }
            else
            {
                this.enabled = false;
            }
        }
	}

    
}
