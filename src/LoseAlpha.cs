/*
 * Keeps image m opaque black for two seconds, then fades its alpha toward zero and disables
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoseAlpha : MonoBehaviour
{
    public Image m;
    private float t;
    // Use this for initialization
    void Start()
    {
        m.color = new Color(0, 0, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (t >= 2)
        {
            if (m.color.a != 0)
            {
                // Each frame removes a deltaTime share of the remaining alpha, so the fade slows
                // as it goes.
                m.color = new Color(0, 0, 0, Mathf.Lerp(m.color.a, 0, Time.deltaTime));
            }
            else
            {
                this.enabled = false;
            }
        }
        else
        {
            t += Time.deltaTime;
        }
    }
}
