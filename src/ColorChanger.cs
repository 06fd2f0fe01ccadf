using UnityEngine;

public class ColorChanger : MonoBehaviour {

    public Material Araba, InGame;
    public Material myMat;
    public MenuEngine myengine;
	// Use this for initialization
	void Start () {

        myMat = GetComponent<MeshRenderer>().material;
        // The swatch's name is its colour's key; the lock shows until that colour is owned.
        transform.GetChild(0).gameObject.SetActive(PlayerPrefs.GetInt(name) != 1);
	}
	
	/// <summary>
	/// Applies only when paintcover is false and corb.Work is true; an owned color is saved under
	/// carcol, one not owned is offered for sale.
	/// </summary>
	void OnMouseUp () {
        if (!myengine.paintcover && myengine.corb.Work)
        {
            if (PlayerPrefs.GetInt(name) == 1)
            {
                Araba.SetColor("_Color", myMat.color);
                PlayerPrefsX.SetColor("carcol", myMat.color);
            }
            else
            {
                myengine.ColorBuy(Araba, myMat, this, name);
            }
        }
	}
}
