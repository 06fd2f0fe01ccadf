using UnityEngine;

public class ColorChanger : MonoBehaviour {

    public Material Araba, InGame;
    public Material myMat;
    public MenuEngine myengine;
	// Use this for initialization
	void Start () {

        myMat = GetComponent<MeshRenderer>().material;
	}
	
	/// <summary>
	/// Applies only when paintcover is false and corb.Work is true; the color is saved under
	/// carcol.
	/// </summary>
	void OnMouseUp () {
        if (!myengine.paintcover && myengine.corb.Work)
        {
            Araba.SetColor("_Color", myMat.color);
            PlayerPrefsX.SetColor("carcol", myMat.color);
        }
	}
}
