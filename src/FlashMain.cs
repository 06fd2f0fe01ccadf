/*
 * While Work is true, switches every Flashers in myflashers between LightThem and CloseThem,
 * waiting WaitTimer seconds between switches. ToggleFlashes starts and stops the cycle, and
 * ToggleLights enables the Farlar in myheads.
 */
using UnityEngine;

public class FlashMain : MonoBehaviour
{
    public float WaitTimer;
    private float timer;
    public Flashers[] myflashers;
    public bool Work;
    private bool Lighting;
    public Farlar myheads;
    private void Update()
    {
        if (Work)
        {
            // timer starts at 0, so the first switch happens on the first frame Work is true.
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }else
            {
                if(Lighting == false)
                {
                    LightThem();
                }else
                {
                    CloseThem();
                }
                
                timer = WaitTimer;
            }
        }
    }

    private void LightThem()
    {
        for(int a=0; a<myflashers.Length;a++)
        {
            myflashers[a].LightThem();
        }
        Lighting = true;
    }
    private void CloseThem()
    {
        for (int a = 0; a < myflashers.Length; a++)
        {
            myflashers[a].CloseThem();
        }
        Lighting = false;
    }
    public void ToggleFlashes()
    {
        if (Work)
        {           
            Work = false;
            // This also resets Lighting, so the next start lights first.
            CloseThem();
        }
        else
        {
            Work = true;
        }
    }
    public void ToggleLights()
    {
        // This triggers Farlar.OnEnable only if myheads was disabled; a call made while its
        // animation is still running changes nothing.
        myheads.enabled = true;
        print("yakti");
    }
}
