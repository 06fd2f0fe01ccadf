using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colours the graphic on its object with the active or the greyed passive colour, then disables
/// itself; callers set active, then enabled.
/// </summary>
public class PickColor : MonoBehaviour {

	public bool active;
	public Color ActiveColor = Color.white, PassiveColor = Color.gray;

	void Update () {
		GetComponent<Graphic>().color = active ? ActiveColor : PassiveColor;
		enabled = false;
	}
}
