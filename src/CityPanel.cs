/*
 * Unlocks city buttons up to the saved progress and shows the selected city. Start derives
 * LastFinished, then a coroutine activates one button per frame and attaches a LevelButton
 * carrying its index. Finally CityPicker selects the newest unlocked city.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CityPanel : MonoBehaviour {

    public PickColor[] CityUIs;
    public Texture[] Cities;
    public RawImage CityImg;
    public int LastFinished;
    public Transform VurguArac;
   
    // Use this for initialization
    void Start () {
        if (PlayerPrefs.HasKey("LastFinished"))
        {
            // The stored value is the last city completed, so the next city is unlocked too: a
            // saved 2 unlocks cities 0 to 3 and selects 3.
            LastFinished = PlayerPrefs.GetInt("LastFinished") + 1;
        }
        else {
            LastFinished = 0;
        }
        StartCoroutine(startfunc());
    }

    IEnumerator startfunc() {
        for (int x = 0; x < CityUIs.Length; x++)
        {
            if (x <= LastFinished)
            {
                CityUIs[x].gameObject.name = x.ToString();

                CityUIs[x].active = true;

                CityUIs[x].enabled = true;


                LevelButton levelButton = CityUIs[x].gameObject.AddComponent<LevelButton>();
                levelButton.prt = this;
                levelButton.no = x;
            }
            yield return new WaitForEndOfFrame();
        }

        CityPicker(LastFinished);
    
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void CityPicker( int x)
    {
        if (x >= 0)
        {
            PlayerPrefs.SetInt("CityStart", x);
            VurguArac.transform.position = CityUIs[x].transform.position;
            CityImg.texture = Cities[x];
        }
    }
}
