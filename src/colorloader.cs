/*
 * At start, applies the saved carcol colour to the in-car material.
 */
using UnityEngine;

public class colorloader : MonoBehaviour {

	public Material InCarColor;

	void Start () {
		InCarColor.color = PlayerPrefsX.GetColor("carcol");
	}


}
