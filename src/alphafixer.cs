/*
 * Each frame, copies alpharef's alpha onto whichever of the text, image and raw image are
 * assigned, keeping their own RGB, so they fade together with the reference.
 */
using UnityEngine;
using UnityEngine.UI;
public class alphafixer : MonoBehaviour {

    public Text myt;
    public Image myImage;
    public RawImage myraw;
    public RawImage alpharef;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (myt)
        {
            myt.color = new Color(myt.color.r, myt.color.g, myt.color.b, alpharef.color.a);
        }
        if (myImage)
        {
            myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, alpharef.color.a);
        }

        if (myraw)
        {
            myraw.color = new Color(myraw.color.r, myraw.color.g, myraw.color.b, alpharef.color.a);
        }
	}
}
