/*
 * On touch by the Player-tagged object, adds one to the saved Dias count, shows the HUD diamond
 * notice and hides itself.
 */
using UnityEngine;

public class Diamond : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			PlayerPrefs.SetInt("Dias",PlayerPrefs.GetInt("Dias") + 1);
			GameObject.Find("Canvas").GetComponent<RadioHudControls>().DiamondShow();
			gameObject.SetActive(false);
		}
	}
}
