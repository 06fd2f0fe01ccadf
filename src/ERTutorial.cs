/*
 * Holds two string arrays, empty by default, that are filled in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ERTutorial : MonoBehaviour {

	public string[] linkText = new string[]{};
	public string[] links = new string[]{};
}
