/*
 * Drives a player car along a road path of iTween points. Each frame it reads the throttle, brake
 * and steer axes, picks a gear, eases engine RPM and sound, and updates a scalar Speed. It then
 * places the car by finding the nearest sampled fraction along the path and moving it forward and
 * sideways. Road hand-off goes through RoadEngine: the path comes from the current road's GetPath,
 * switches to the next road near the end, and both roads are shifted back 500 units along z.
 * RoadLimiter, collisions and the headlight raycast feed impact sound, speed loss, SteerCover
 * recovery and calls into Canvas components, while CamEffecter adds FOV, shake and vignette by the
 * saved quality level.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PathFollover : MonoBehaviour {

	public Transform[] myPath;
	/// <summary>
	/// Fraction 0..1 along myPath, as taken by iTween.PointOnPath; it is recomputed every frame by
	/// FindClosestPercent rather than advanced by speed.
	/// </summary>
	public float percent;

    // ARABA DONDUGU ZAMAN DONEN KISIMLAR
    [Space(30)]
    public Transform VerticalRotator;
    public float VerticalRotatorLimit;
    float VerticalRotatorVal;

    public Transform HorRotator;
    public float HorRotatorLimit;
    private float HorRotatorVal;
    
    Rigidbody mybody;

    [Space(30)]
    public Transform des;

    /// <summary>
    /// Rebuilt in Start by CalculateGearLimits, so values set in the inspector are replaced; it
    /// holds GearCount - 1 entries, because the top gear runs up to MaxSpeed.
    /// </summary>
    public float[] GearSpeedTopLimits;
    public int GearCount;
    public int currentGear;
    public float MaxSpeed;
    public float EngineTorq;
    public float BrakeForce;
    public float Yigilma;
    /// <summary>
    /// Treated as km/h: Update converts it to SpeedMS in m/s, so 90 becomes 25.
    /// </summary>
    public float Speed;
    public float SpeedMS;
    public float MinEngineRpm;
    public float MaxEngineRpm;
    public float EngineRpm;

    public float maxWindSound;
    public float CabinSoundStartSpeed;

    public AudioSource engineSoundTurbo;
    public AudioSource engineSoundCabin;
    public AudioSource WindSound;
    public AudioSource GearSound;
    public AudioSource ImpactSound;

    bool changinggear;
    public float GearShiftTime;

    float soundPitcher;
    float CabinSoundPithcer;
    float soundVol;
    float CabinSoundLevel;
    float WindSoundLevel;
    

    
    
    Vector3 RoadCenter;

    int laner;

    public float YOffset;

    public RoadEngine rengine;


    public float MotorInput;
    public float brakeInput;
    public float steerInput;
    public bool SteerCover;
    public float KacmaYonu;

    public float pathlength;
    public float distance;

    /// <summary>
    /// Set to 10 in Start; a value other than 10 is what makes impacts call CruiseControl on the
    /// Canvas's RadioHudControls.
    /// </summary>
    public float MinSpeed;

    public GameObject Farlar;

    /// <summary>
    /// Child of the car, so its localPosition expresses the road centre in the car's own frame;
    /// RoadLimiter reads the lateral offset from it.
    /// </summary>
    GameObject DistanceCalculator;

    /// <summary>
    /// Read from PlayerPrefs "Qual": 0 skips CamEffecter, 1 gives FOV changes only, and above 1
    /// adds shake and vignette.
    /// </summary>
    public int qual;
    MobileColorGrading colorGrader;

    float roadlimit;

    float CrashTimer;
    int CrashCount;

    bool flash;

	// Use this for initialization
	void Start () {
        DistanceCalculator = new GameObject("Distancer");
        DistanceCalculator.transform.parent = this.transform;

        rengine = GameObject.Find("RoadEngine").GetComponent<RoadEngine>();

        Farlar = GameObject.Find("Farlar");
        // The Light is enabled while the object is inactive, so it shines whenever Update later
        // activates Farlar.
        Farlar.SetActive(false);
        Farlar.GetComponent<Light>().enabled = true;

        mybody = GetComponent<Rigidbody>();

        MinSpeed = 10;

        qual = PlayerPrefs.GetInt("Qual");
        colorGrader = Camera.main.GetComponent<MobileColorGrading>();

        CalculateGearLimits();
	}

    

    void Engine() {
        float motorPercent;
        
        // Maps Speed to 0..1 inside the current gear's band. With GearCount 5 and MaxSpeed 150 the
        // limits are [10, 30, 60, 100]; in gear 2 at Speed 45 this gives (45-30)/(60-30) = 0.5.
        if (currentGear > 0 && currentGear < GearCount - 1) {
            motorPercent = (Speed - GearSpeedTopLimits[currentGear - 1]) / (GearSpeedTopLimits[currentGear] - GearSpeedTopLimits[currentGear - 1]);
        } else if (currentGear == GearCount - 1) {
            // The top gear has no entry of its own, so its band runs from the last limit up to
            // MaxSpeed.
            motorPercent = (Speed - GearSpeedTopLimits[currentGear - 1]) / (MaxSpeed - GearSpeedTopLimits[currentGear - 1]);
        } else {
            motorPercent = Speed / GearSpeedTopLimits[currentGear];
        }

        // During a shift the RPM falls toward MinEngineRpm, and otherwise it eases toward the
        // point in the Min..Max range that matches motorPercent.
        if (!changinggear) {
            EngineRpm = Mathf.Lerp(EngineRpm, MinEngineRpm + (MaxEngineRpm - MinEngineRpm) * motorPercent, Time.deltaTime * 10);
        }else
        {
            EngineRpm = Mathf.Lerp(EngineRpm, MinEngineRpm, Time.deltaTime * 10);
        }

        // Pitch rises from 0.8 to 1.15 with RPM alone, and up to 1.5 at full RPM with full
        // throttle; the cabin pitch spans 0.8 to 1.5 on RPM only.
        soundPitcher = 0.8f + 0.35f * EngineRpm / MaxEngineRpm + 0.35f * EngineRpm / MaxEngineRpm * MotorInput;
        CabinSoundPithcer = 0.8f + 0.7f * EngineRpm/MaxEngineRpm;
 
        
        soundVol = Speed >= MaxSpeed ? Mathf.Lerp(soundVol, 0.2f, Time.deltaTime * 10) : changinggear ? Mathf.Lerp(soundVol, 0.2f, Time.deltaTime * 10) : Mathf.Lerp(soundVol, 0.2f + 0.8f * MotorInput, Time.deltaTime * 2);
        CabinSoundLevel = 0.6f + 0.4f * Speed / MaxSpeed;
        // Wind is silent up to CabinSoundStartSpeed and then rises linearly. With start 100 and
        // MaxSpeed 200, Speed 150 gives half of maxWindSound.
        WindSoundLevel = Speed > CabinSoundStartSpeed ? maxWindSound * (Speed - CabinSoundStartSpeed) / (MaxSpeed - CabinSoundStartSpeed) : 0;

        WindSound.volume = WindSoundLevel;
        engineSoundTurbo.pitch = soundPitcher;
        engineSoundTurbo.volume = soundVol;
        engineSoundCabin.pitch = CabinSoundPithcer;
        engineSoundCabin.volume = CabinSoundLevel;
        
    }

    void SpeedCalculator() {

            if (!changinggear && Speed <= MaxSpeed)
            {
                // Both the push and the drag below are divided by currentGear + 1, so gear 0 gains
                // EngineTorq per second at full throttle and gear 4 gains a fifth of that. Neither
                // applies while a shift is under way.
                Speed += Time.deltaTime * MotorInput * EngineTorq / (currentGear + 1);
            }


            if (Speed > MinSpeed)
            {
                if (!changinggear)
                    Speed -= Time.deltaTime * Yigilma / (currentGear + 1);
            }
            else
            {
                // Speed is floored at MinSpeed, which also undoes any braking that went below it
                // earlier in the same frame.
                Speed = MinSpeed;
            }
        
    }

    void InputCalculator() {
        // "Vertical" above 0 is throttle, below 0 brakes; "Horizontal" steers unless SteerCover
        // is pushing the car back onto the road.
        float vertical = Input.GetAxis("Vertical");
        MotorInput = Mathf.Clamp01(vertical);
        brakeInput = Mathf.Clamp(vertical, -1, 0);
        if (!SteerCover)
            steerInput = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
    }

    void CalculateGearLimits() {
        GearSpeedTopLimits = new float[GearCount - 1];
        // Triangular sum 1+2+...+GearCount, so each gear's band is step × (gear index + 1) with
        // step = MaxSpeed / circle. For 5 gears and MaxSpeed 150 the step is 10, giving limits 10,
        // 30, 60, 100 and a top band up to 150.
        float circle = GearCount * (GearCount + 1) / 2f;

        for (int i = 0; i < GearSpeedTopLimits.Length; i++) {
            if (i > 0) {
                GearSpeedTopLimits[i] = GearSpeedTopLimits[i - 1] + (MaxSpeed / circle) * (i + 1);
            }else {
                GearSpeedTopLimits[i] = (MaxSpeed / circle) * (i + 1);
            }
        }
    }

    void ChangeGear(int gearDirection) {

        // changinggear holds throttle, drag and RPM until GearTimer clears it after GearShiftTime
        // seconds.
        changinggear = true;
        currentGear += gearDirection;
        StartCoroutine(GearTimer());
    }

    IEnumerator GearTimer() {
        GearSound.Play();
        yield return new WaitForSeconds(GearShiftTime);
        changinggear = false;
    }

    void GearBox() {
        // Both checks can pass in the same frame only if the bands overlap; with the ascending
        // limits from CalculateGearLimits, at most one shift of one gear starts per frame.
        if (currentGear < GearCount - 1 && Speed > GearSpeedTopLimits[currentGear]) {
            ChangeGear(1);
        }

        if (currentGear > 0 && Speed < GearSpeedTopLimits[currentGear - 1]) {
            ChangeGear(-1);
        }
    }

    void BrakeSystem() {
        // brakeInput lies in -1..0, so this only ever subtracts, at up to BrakeForce per second.
        Speed += Time.deltaTime * brakeInput * BrakeForce;
    }

    

    // Update is called once per frame
    void Update() {
        // Until a path exists, the car only copies it from RoadEngine's current road; the driving
        // block is skipped.
        if (myPath.Length == 0) {

            if (rengine.CurrentRoad != null) {
                
                myPath = rengine.CurrentRoad.GetComponent<GetPath>().Path;
                laner = rengine.CurrentRoad.GetComponent<GetPath>().laner;
            }

        }else {

        SpeedMS = Speed * 1000 / 3600;
        InputCalculator();
        GearBox();
        Engine();

        BrakeSystem();

        if (transform.position.y - iTween.PointOnPath(myPath, percent).y > YOffset)
        {
            // This only pulls the car down to path height + YOffset; it does not lift a car that
            // sits lower.
            transform.position = new Vector3(transform.position.x, iTween.PointOnPath(myPath, percent).y + YOffset, transform.position.z);
        }

        // Near the path's end, the next road's path and lane count are taken before ChangeRoad
        // runs, so FindClosestPercent below works against the new path.
        if (percent > .99f) {

            myPath = rengine.NextRoad.gameObject.GetComponent<GetPath>().Path;
            laner = rengine.NextRoad.gameObject.GetComponent<GetPath>().laner;
            rengine.ChangeRoad();
        }
            else if (percent > .5f) {
                if (transform.position.z > 0)
                {
                    AudioListener.pause = true;
                    if (rengine.PreviousRoad != null)
                    {
                        rengine.PreviousRoad.gameObject.SetActive(false);
                    }

                    // The car is parented to CurrentRoad so it moves back the same 500 units along
                    // with the roads, keeping its place on the path; audio is paused across the
                    // jump.
                    transform.parent = rengine.CurrentRoad;
                    rengine.CurrentRoad.position -= 500 * Vector3.forward;
                    rengine.NextRoad.position -= 500 * Vector3.forward;
                    transform.parent = null;
                    AudioListener.pause = false;
                }
            }
            percent = FindClosestPercent();
            

        SpeedCalculator();


        // The heading runs from the current sample toward one 0.01 further on, and forward is
        // eased toward it instead of snapped.
        Vector3 heading = (iTween.PointOnPath(myPath, percent + .01f) - iTween.PointOnPath(myPath, percent)).normalized;

        transform.forward = Vector3.Lerp(transform.forward, heading, Time.deltaTime * 5);

        if (!SteerCover)
        {
            // Sideways speed scales with forward speed: at SpeedMS 27 and full steer the car
            // drifts 6 units per second.
            transform.position += (transform.right * steerInput * SpeedMS / 4.5f * Time.deltaTime) + (transform.forward * SpeedMS * Time.deltaTime);
        }else
        {

            

            // While SteerCover is set, the player's steer is ignored and steerInput eases toward
            // KacmaYonu. Once its magnitude reaches 0.75, control returns; sideways speed is a
            // fixed 7 per unit of steer here.
            if (Mathf.Abs(steerInput) < .75f)
            {
                steerInput = Mathf.Lerp(steerInput, KacmaYonu, Time.deltaTime * 10);
            }
            else
            {
                SteerCover = false;
            }
            transform.position += (transform.right * steerInput * 7 * Time.deltaTime) + (transform.forward * SpeedMS * Time.deltaTime);
        }
        

        VerticalRotatorVal = Mathf.Lerp(VerticalRotatorVal, VerticalRotatorLimit * steerInput, Time.deltaTime * 10);
        VerticalRotator.localEulerAngles = new Vector3(0, VerticalRotatorVal, 0);

        // The roll scales with both steer and Speed / MaxSpeed, so at low speed HorRotator barely
        // tilts.
        HorRotatorVal = Mathf.Lerp(HorRotatorVal, HorRotatorLimit * steerInput * Speed / MaxSpeed, Time.deltaTime * 10);
        HorRotator.localEulerAngles = new Vector3(0, 0, HorRotatorVal);

        RoadLimiter();

        if (qual != 0)
        {
            CamEffecter();
        }
        }

        // Runs even before a path is loaded. The ray is cast along world forward, not the car's
        // forward.
        if (Input.GetKey("f") || flash) {
            RaycastHit hit;
            Farlar.SetActive(true);
            if (Physics.Raycast(transform.position, Vector3.forward, out hit))
            {

                if (hit.transform.root.GetComponent<AIC>())
                {
                    hit.transform.root.GetComponent<AIC>().Cekil();
                }
            }
        }
        else
        {
            Farlar.SetActive(false);
        }

        // Crashed is reported once, after the impact sound set off in OnCollisionEnter has
        // finished.
        if (crashing && !ImpactSound.isPlaying)
        {
            crashing = false;
            GameObject.Find("Canvas").GetComponent<RadioHudControls>().Crashed();
        }
    }

    void RoadLimiter()
    {
        RoadCenter = iTween.PointOnPath(myPath, percent);
        DistanceCalculator.transform.position = RoadCenter;
        DistanceCalculator.transform.rotation = transform.rotation;


         // The sign is negated so a positive value means the car lies right of the road centre in
         // its own frame.
         float distance = -DistanceCalculator.transform.localPosition.x;


        // The half-width allowed comes from the lane count: 4 gives 6.75, 3 gives 5, and any other
        // value gives 3.
        if (laner == 4) {
          roadlimit = 6.75f;
        }
        else if (laner == 3)
        {
                roadlimit = 5;
        }else
        {
            roadlimit = 3;
        }
        // The !SteerCover check means a crossing counts once; while recovery pushes the car back,
        // further frames beyond the limit do nothing here.
        if (distance > roadlimit && !SteerCover)
        {
            ImpactSound.pitch = UnityEngine.Random.Range(.8f, 1.2f);

                // Past the right edge, the car is steered left (KacmaYonu -1) and loses 5 to 14
                // speed once, since Random.Range on ints excludes the upper bound.
                KacmaYonu = -1;
                steerInput = 0;
                SteerCover = true;


            
                Speed -= Random.Range(5, 15);

                if (!ImpactSound.isPlaying)
                     ImpactSound.Play();


                if (MinSpeed != 10)
                    GameObject.Find("Canvas").GetComponent<RadioHudControls>().CruiseControl();


                CrashCount++;
                CrashTimer = 5;


            }
        else if (distance < -roadlimit && !SteerCover)
        {
            ImpactSound.pitch = UnityEngine.Random.Range(.8f, 1.2f);

                // Past the left edge the push is to the right.
                KacmaYonu = 1;
                steerInput = 0;
                SteerCover = true;

            Speed -= Random.Range(5, 15);
            
                if(!ImpactSound.isPlaying)
                    ImpactSound.Play();

                if (MinSpeed != 10)
                    GameObject.Find("Canvas").GetComponent<RadioHudControls>().CruiseControl();
        }
    }

    
    public void Flashing()
    {
        // Holds the flag for 0.2 s through flashKapat, so Update shows Farlar and casts the ray
        // during that time.
        flash = true;
        StartCoroutine(flashKapat());
    }

    IEnumerator flashKapat()
    {
        yield return new WaitForSeconds(.2f);
        flash = false;
    }

    public float FindClosestPercent()
    {
        float ClosestPercent = 0;
       
        float distanceSqr = Mathf.Infinity;
        Vector3 position = transform.position;
        // Samples about 100 points at 0.01 steps and keeps the nearest by squared distance. The
        // result therefore moves in 0.01 steps and stays below 1.
        for (float i = 0; i < 1; i += 0.01f)
        {
            float curDistanceSqr = Vector3.SqrMagnitude(position - iTween.PointOnPath(myPath, i));
            if (curDistanceSqr < distanceSqr)
            {
                ClosestPercent = i;
                distanceSqr = curDistanceSqr;
            }
            
        }

        return ClosestPercent;
    }

    Camera Cam;

    [HideInInspector]
    public Vector3 camstartp;

    float camFOV;

    Vector3 CamRandomp;

    float shakeAmount;

    void CamEffecter()
    {
        // The first call only caches Camera.main and its local position as the shake centre;
        // effects start on the next frame.
        if (!Cam)
        {
            Cam = Camera.main;
            camstartp = Cam.transform.localPosition;
        }
        else
        {
        if (MotorInput != 0 && Speed < MaxSpeed)
        {
            camFOV = 60 + 5 * EngineRpm/MaxEngineRpm;
            Cam.fieldOfView = Mathf.Lerp(Cam.fieldOfView, camFOV, Time.deltaTime * 10);
        }
        else if (brakeInput != 0)
        {
            // brakeInput is negative, so full brake narrows the view toward 55, while throttle
            // widens it toward 60 to 65 with RPM.
            camFOV = 60 + 5 * brakeInput;
            Cam.fieldOfView = Mathf.Lerp(Cam.fieldOfView, camFOV, Time.deltaTime);
                if (qual > 1)
                {
                    colorGrader.vignetteIntensity = Mathf.MoveTowards(colorGrader.vignetteIntensity, 0, Time.deltaTime);
                }
            }
        else
        {
            Cam.fieldOfView = Mathf.Lerp(Cam.fieldOfView, 60, Time.deltaTime);
                if (qual > 1)
                {
                    colorGrader.vignetteIntensity = Mathf.MoveTowards(colorGrader.vignetteIntensity, 0, Time.deltaTime);
                }
            }

            if (qual > 1)
            {
                if (Speed > CabinSoundStartSpeed)
                {

                    // Shake radius grows with the square of speed: at Speed 200 with MaxSpeed 200
                    // the offset radius is 0.06.
                    shakeAmount = 3 * Speed / 10000;
                    CamRandomp = camstartp + UnityEngine.Random.insideUnitSphere * shakeAmount * Speed / MaxSpeed;
                    Cam.transform.localPosition = Vector3.Lerp(Cam.transform.localPosition, CamRandomp, Time.deltaTime);
                }
                if (!changinggear && MotorInput > 0)
                {
                    // The vignette follows RPM up to 0.5 while accelerating outside a shift, and
                    // fades back to 0 otherwise.
                    colorGrader.vignetteIntensity = Mathf.MoveTowards(colorGrader.vignetteIntensity, EngineRpm / MaxEngineRpm / 2, Time.deltaTime);
                }
                else
                {
                    colorGrader.vignetteIntensity = Mathf.MoveTowards(colorGrader.vignetteIntensity, 0, Time.deltaTime);
                }
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only objects with an AIC component or the "AccidentZone" tag count; these halve Speed
        // and score through PointCollector.
        if (collision.gameObject.GetComponent<AIC>() || collision.gameObject.tag == "AccidentZone")
        {
            print(collision.gameObject.name);
            GameObject.Find("Canvas").GetComponent<PointCollector>().Collided(collision.gameObject);

            ImpactSound.Play();
            if (MinSpeed != 10)
                GameObject.Find("Canvas").GetComponent<RadioHudControls>().CruiseControl();

            Speed /= 2;

            crashing = true;
        }
    }


    bool crashing;
    
}
