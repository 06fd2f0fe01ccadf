/*
 * Shows the first child only when the saved Hands preference is 1; Hands can apply it again later.
 */
using UnityEngine;

public class HandToggle : MonoBehaviour {

    // Use this for initialization
    void Start () {

        Hands(PlayerPrefs.GetInt("Hands"));
	}
	
	public void Hands(int x) {
		if (x == 1) {

            transform.GetChild(0).gameObject.SetActive(true);

        } else {

            transform.GetChild(0).gameObject.SetActive(false);
        }
	}
}
