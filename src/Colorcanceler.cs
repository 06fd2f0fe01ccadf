/*
 * Pressing this object sets paintcover, which makes ColorChanger ignore colour clicks.
 */
using UnityEngine;

public class Colorcanceler : MonoBehaviour {

    public MenuEngine myengine;
  

    void OnMouseDown()
    {
        myengine.paintcover = true;
    }
}
