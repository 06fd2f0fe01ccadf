/*
 * Drives the cockpit display and in-car radio from the PathFollover on the root object. Update
 * scales needles and fill bars by speed and engine RPM, smooths the steering wheel and handles the
 * radio. While a station plays, it totals downloaded megabytes and updates the song title. While
 * the station is silent, it plays static and moves to the next station every 15 seconds.
 * NextStation leaves only the selected station under InGameStations active.
 */
using UnityEngine;
using Crosstales.Radio;
using UnityEngine.UI;

public class HudnRadio : MonoBehaviour
{

    public PathFollover myCar;
    public RadioPlayer myRadio;
    public Transform RadioParent;

    public Text SpeedText, RadioOnOffText, RadioName, SongName, RadioSpendedMB;
    public Transform Steering, RPMMeter, SpeedoMeter;
    public Image RPMFill, SpeedFill;
    public float MaxSteerAngle, MaxSpeedAngle, MaxRPMAngle;
    float RpmAngle, SpeedAngle;
    float AllSpend;
    float TotalSpendedMB;
    float wheelAngle;
    int radioPicker;
    public bool RadioOpen;
    Slider volSlider;
    public AudioSource radioParaSound;

    // Use this for initialization
    void Start()
    {
        myCar = transform.root.gameObject.GetComponent<PathFollover>();
        RadioParent = GameObject.Find("InGameStations").transform;

        RadioParent.GetChild(radioPicker).gameObject.SetActive(true);


        volSlider = GameObject.Find("Canvas").GetComponent<RadioHudControls>().VolSlider.GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        SpeedText.text = Mathf.FloorToInt(myCar.Speed).ToString();


        // Needles turn in proportion to the value: 3000 of 6000 RPM with MaxRPMAngle 240 gives 120
        // degrees.
        RpmAngle = myCar.EngineRpm / myCar.MaxEngineRpm * MaxRPMAngle;
        SpeedAngle = myCar.Speed / myCar.MaxSpeed * MaxSpeedAngle;
        if (RPMMeter != null)
        {
            RPMMeter.localEulerAngles = new Vector3(0, RpmAngle, 0);
        }
        if (SpeedoMeter != null)
        {
            SpeedoMeter.localEulerAngles = new Vector3(0, SpeedAngle, 0);
        }

        if (RPMFill != null)
        {
            RPMFill.fillAmount = myCar.EngineRpm / myCar.MaxEngineRpm;
        }
        if (SpeedFill != null)
        {
            SpeedFill.fillAmount = myCar.Speed / myCar.MaxSpeed;
        }


        // Eases toward the target angle each frame instead of jumping, so the wheel follows
        // steerInput smoothly.
        wheelAngle = Mathf.Lerp(wheelAngle, MaxSteerAngle * myCar.steerInput, Time.deltaTime * 10);
        Steering.localEulerAngles = new Vector3(0, 0, wheelAngle);



        if (Input.GetKeyDown("r"))
        {
            if (RadioOpen)
            {
                StopRadio();
            }
            else
            {
                PlayRadio();
            }
        }

        if (RadioOpen)
        {
            if (myRadio.isAudioPlaying)
            {
                // The size is scaled by 0.000001 and shown as megabytes. AllSpend adds data from
                // stations left earlier, and the ".0" format prints 12.34 as 12.3.
                TotalSpendedMB = (int)myRadio.Station.TotalDataSize * 0.000001f;
                RadioSpendedMB.text = (AllSpend + TotalSpendedMB).ToString(".0") + " MB";

                // Adds the seconds of actual playback to RHour in PlayerPrefs.
                PlayerPrefs.SetFloat("RHour", PlayerPrefs.GetFloat("RHour") + Time.deltaTime);


                if (myRadio.Station.PlayedRecords.Count > 0 && myRadio.Station.PlayedRecords[myRadio.Station.PlayedRecords.Count - 1] != null
                    && SongName.text != myRadio.Station.PlayedRecords[myRadio.Station.PlayedRecords.Count - 1].Title)
                {
                    SongName.text = myRadio.Station.PlayedRecords[myRadio.Station.PlayedRecords.Count - 1].Title;
                }

                // Once audio arrives, the static fades out at one volume unit per second and stops
                // when it is silent.
                if (radioParaSound.isPlaying && radioParaSound.volume <= 0)
                {
                    radioParaSound.Stop();
                }
                radioParaSound.volume -= Time.deltaTime;
            }
            else
            {
                if (!radioParaSound.isPlaying)
                {
                    radioParaSound.Play();
                }

                radioParaSound.volume += Time.deltaTime;


                // With no audio, a 15 second countdown shows Searching... above 5, No Signal! from
                // 5 down to 2 and Next >> below that, then tries the next station.
                if (SearchTime <= 0)
                {
                    NextStation(1);
                    SearchTime = 15;
                }
                else
                {
                    SearchTime -= Time.deltaTime;

                    if (SearchTime > 5)
                    {
                        SongName.text = "Searching...";
                    }
                    else if (SearchTime > 2)
                    {
                        SongName.text = "No Signal!";
                    }
                    else
                    {
                        SongName.text = "Next >>";
                    }
                }
            }

        }
        else
        {
            if (radioParaSound.isPlaying)
            {
                radioParaSound.Stop();
            }
        }
    }



    public void VolumeFixer()
    {

        if (myRadio != null)
        {
            // Copies the shared volume slider onto the current station's AudioSource; this is
            // skipped until a station exists.
            myRadio.GetComponent<AudioSource>().volume = volSlider.value;
        }
    }


    float SearchTime;
    public void PlayRadio()
    {
        SearchTime = 15;
        if (myRadio == null)
        {
            // The first time, the station comes from the object tagged Radios rather than from
            // RadioParent.
            myRadio = GameObject.FindGameObjectWithTag("Radios").transform.GetChild(0).GetComponent<RadioPlayer>();
            myRadio.gameObject.SetActive(true);
            print("asda");
        }
        VolumeFixer();

        myRadio.Play();
        RadioOnOffText.text = myRadio.Station.Name;
        RadioOnOffText.color = Color.white;
        RadioOpen = true;

    }
    public void StopRadio()
    {
        myRadio.Stop();
        RadioOnOffText.text = "Radio Off";
        RadioOnOffText.color = Color.gray;
        SongName.text = string.Empty;
        RadioOpen = false;
    }

    public void NextStation(int pl)
    {
        SearchTime = 15;
        // Folds the current station's data into AllSpend before switching, since the next station
        // reports its own total.
        AllSpend += TotalSpendedMB;
        TotalSpendedMB = 0;
        
        RadioOpen = false;
        myRadio.Stop();

        radioPicker += pl;
        // Wraps the index: with 5 stations, 4 + 1 becomes 0 and 0 - 1 becomes 4.
        if (radioPicker == RadioParent.transform.childCount)
        {
            radioPicker = 0;
        }

        if (radioPicker < 0)
        {
            radioPicker = RadioParent.transform.childCount - 1;
        }

        // The child is activated before its RadioPlayer is fetched and played.
        RadioParent.GetChild(radioPicker).gameObject.SetActive(true);
        myRadio = RadioParent.GetChild(radioPicker).gameObject.GetComponent<RadioPlayer>();
        VolumeFixer();

        RadioOnOffText.text = myRadio.Station.Name;
        myRadio.Play();
        RadioOpen = true;
        SongName.text = string.Empty;



        // Deactivates every other station, so only the picked one stays active.
        for (int a = 0; a < RadioParent.childCount; a++)
        {
            if (a != radioPicker)
            {
                RadioParent.GetChild(a).gameObject.SetActive(false);
            }
        }
    }
}
