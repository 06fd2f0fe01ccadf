/*
 * Tilts the object about its local x axis toward 40 degrees at 100 degrees per second, then
 * disables itself.
 */
using UnityEngine;
public class ButtonPress : MonoBehaviour
{

    void Update()
    {
        if (this.transform.localEulerAngles.x != 40)
        {
            this.transform.localEulerAngles = Vector3.MoveTowards(this.transform.localEulerAngles, new Vector3(40, 0, 0), Time.deltaTime * 100);
        }
        else
        {
            this.enabled = false;
        }
    }

}
