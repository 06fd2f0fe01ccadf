/*
 * Rotates the object about z at 500 degrees per unscaled second to 90 (Up), 180 (Reverse) or 0
 * (Open), then clears that flag and disables itself.
 */
using UnityEngine;

public class HudButtonRotator : MonoBehaviour {
    public bool Up;
    public bool Reverse;
    public bool Open;
    void Update()
    {
        // Each flag is checked on its own; reaching any target disables the component, so later
        // frames stop even if another flag is still set.
        if(Up)
        {
            if (this.transform.localEulerAngles.z != 90)
            {
                // MoveTowards caps each step, e.g. 500 × 0.016 s ≈ 8 degrees at 60 fps, and lands
                // exactly on the target.
                this.transform.localEulerAngles = Vector3.MoveTowards(this.transform.localEulerAngles, new Vector3(0, 0, 90), Time.unscaledDeltaTime * 500);
            }
            else
            {
                Up = false;
                this.enabled = false;
            }
        }
        if (Reverse)
        {
            if (this.transform.localEulerAngles.z != 180)
            {
                this.transform.localEulerAngles = Vector3.MoveTowards(this.transform.localEulerAngles, new Vector3(0, 0, 180), Time.unscaledDeltaTime * 500);
            }
            else
            {
                Reverse = false;
                this.enabled = false;
            }
        }
        if (Open)
        {
            if (this.transform.localEulerAngles.z != 0)
            {
                this.transform.localEulerAngles = Vector3.MoveTowards(this.transform.localEulerAngles, new Vector3(0, 0, 0), Time.unscaledDeltaTime * 500);
            }
            else
            {
                Open = false;
                this.enabled = false;
            }
        }
    }
}
