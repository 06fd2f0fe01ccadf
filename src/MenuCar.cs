using UnityEngine;

/// <summary>
/// Per-car data read by MenuEngine.ChangeCar; a price of 0 is shown as "NA".
/// </summary>
public class MenuCar : MonoBehaviour
{
    public int Price,diamondprice;
    public string Name;
    public float TS, Acc;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
