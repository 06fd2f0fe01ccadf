/*
 * Plays a one-shot headlight animation each time the component is enabled, because OnEnable flips
 * open every time. When open becomes true, the two Beams are shown and the Mercek material turns
 * white. Update then runs four stages in order, with the ac, topla, indir and kaldir flags marking
 * each finished stage, and disables itself after the last one. When open becomes false, the beams
 * are hidden, the material goes gray and the component switches off at once.
 */
using UnityEngine;

public class Farlar : MonoBehaviour
{
    /// <summary>
    /// Flipped on each enable, so it alternates true and false across successive enables.
    /// </summary>
    public bool open;
    public Transform[] Beams;
    public Transform[] Mercekler;
    /// <summary>
    /// Stage flags, set in order ac, topla, indir, kaldir; each is set only after its stage reaches
    /// its target, and OnEnable clears all four.
    /// </summary>
    private bool indir, kaldir,ac, topla = false;
    private float acilma = 0, indirme = 0;
    /// <summary>
    /// Targets in degrees; with acilmaacisi 45 the swing out takes 1.5 s at 30°/s and the swing
    /// back 3 s at 15°/s.
    /// </summary>
    public float acilmaacisi, indirmeacisi;
    public Color[] colors;
    private Color beamColor;
    public Material BeamColor;
    public Material Mercek;

    // Update is called once per frame
    void Update()
    {

        // The animation runs only while open is true; a disabled component gets no Update calls,
        // so this also guards the closing enable.
        if (open)
        {
            beamColor = Color.Lerp(beamColor, colors[1], Time.deltaTime / 3);
            if (ac==false)
            {
                // MoveTowards lands exactly on its target, so this exact float comparison does end
                // the stage.
                if (acilma != acilmaacisi)
                {
                    acilma = Mathf.MoveTowards(acilma, acilmaacisi, Time.deltaTime * 30);
                    Beams[0].localEulerAngles = new Vector3(0, acilma, 0);
                    // The second beam mirrors the first with a negated angle.
                    Beams[1].localEulerAngles = new Vector3(0, -acilma, 0);
                }
                else
                {
                    ac = true;
                }                                              
            }
            else if(ac == true && topla == false)
            {
                // Swings back at half the outward speed.
                if (acilma != 0)
                {
                    acilma = Mathf.MoveTowards(acilma, 0, Time.deltaTime * 15);
                    Beams[0].localEulerAngles = new Vector3(0, acilma, 0);
                    Beams[1].localEulerAngles = new Vector3(0, -acilma, 0);
                }
                else
                {
                    topla = true;
                }
            }else if(ac ==true && topla == true && indir == false)
            {
                if (indirme != indirmeacisi)
                {
                    // Both Mercekler turn to the same angle, not mirrored.
                    indirme = Mathf.MoveTowards(indirme, indirmeacisi, Time.deltaTime * 30);                    
                    Mercekler[0].localEulerAngles = new Vector3(0, indirme, 0);
                    Mercekler[1].localEulerAngles = new Vector3(0, indirme, 0);
                }
                else
                {
                    indir = true;
                }
            } else if (ac == true && topla == true && indir == true && kaldir == false)
            {
                if (indirme != 0)
                {
                    indirme = Mathf.MoveTowards(indirme, 0, Time.deltaTime * 30);
                    Mercekler[0].localEulerAngles = new Vector3(0, indirme, 0);
                    Mercekler[1].localEulerAngles = new Vector3(0, indirme, 0);
                }
                else
                {                    
                    kaldir = true;
                }
            }else
            {
                // Every stage is finished, so the component stops; the next enable flips open and
                // starts over.
                this.enabled = false;
            }
        }       
    }
    /// <summary>
    /// Unity calls this only when the component goes from disabled to enabled, which is what makes
    /// each enable a toggle.
    /// </summary>
    private void OnEnable()
    {
        open = !open;
        if (open)
        {
            Beams[0].gameObject.SetActive(true);
            Beams[1].gameObject.SetActive(true);
            Mercek.color = Color.white;
        }else
        {                      
            Beams[0].gameObject.SetActive(false);
            Beams[1].gameObject.SetActive(false);
            Mercek.color = Color.gray;
            // Closing needs no animation; the reset lines below still run after this call.
            this.enabled = false;
        }
        beamColor = colors[0];
        // Clearing the flags and angles makes the next opening run from its first stage.
        ac = false;
        topla = false;
        indir = false;
        kaldir = false;
        indirme = 0;
        acilma = 0;
    }
}
