using UnityEngine;
using GoogleMobileAds.Api;

public class initializeads : MonoBehaviour
{
   
    void Start()
    {
        // Starts the Mobile Ads SDK once, when this object starts.
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
