using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Added by CityPanel to each unlocked city: tapping the city's button picks it.
/// </summary>
public class LevelButton : MonoBehaviour {

	public CityPanel prt;
	public int no;

	void Start () {
		GetComponent<Button>().onClick.AddListener(Pick);
	}

	void Pick () {
		prt.CityPicker(no);
	}
}
