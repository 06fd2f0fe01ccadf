using UnityEngine;
public class ButtonRelease : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        // Returns to zero tilt at the same rate, then switches itself off.
        if (this.transform.localEulerAngles.x != 0)
        {
            this.transform.localEulerAngles = Vector3.MoveTowards(this.transform.localEulerAngles, new Vector3(0, 0, 0), Time.deltaTime * 100);
        }
        else
        {
            this.enabled = false;
        }
    }
}
