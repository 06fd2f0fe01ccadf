using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flashers : MonoBehaviour
{
    public bool Work, Lighting;
    public Material OpenMat;
    public Material CloseMat;
    public MeshRenderer[] FlashObjects;
    public float SlideTimer, WaitTimer;

    public void CloseThem()
    {
        // A sweep still lighting the objects stops, so none is lit after this.
        StopAllCoroutines();
        for (int a = 0; a < FlashObjects.Length; a++)
        {
            FlashObjects[a].material = CloseMat;
        }
    }
    public void LightThem()
    {                      
        StartCoroutine(Lighter());       
    }
    /// <summary>
    /// Lights the objects one at a time, SlideTimer seconds apart; nothing turns them off except
    /// CloseThem, which also ends the sweep.
    /// </summary>
    IEnumerator Lighter()
    {   
        for (int x = 0; x < FlashObjects.Length; x++)
        {
            yield return new WaitForSeconds(SlideTimer);
            FlashObjects[x].material = OpenMat;            
        }        
    }
}
