/*
 * Runs the driving HUD. It covers a radio panel that expands, collapses after a 10-second timer or
 * shrinks to a strip while the radio plays, and also a pause menu, a crash screen, a seat-position
 * editor, cruise control and a quality-based lighting switch. Pause, crash and seat mode freeze
 * play by setting Time.timeScale to 0, so their timers run on unscaled time. Resuming from the
 * pause menu or continuing after a crash goes through a shared 3-second countdown in Update, which
 * restores the time scale. Stats come from RoadEngine, PointCollector and the PlayerPrefs keys
 * Dias, Budget and drived, which RoadEngine and RewardAd also write. Start must run first to find
 * the player's HudnRadio, which Update and the radio buttons use.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadioHudControls : MonoBehaviour {

	public HudButtonRotator ToggleButton;

	public GameObject ToggleItems,ToggleSleepers;

	public Transform SlidingButtons;
	/// <summary>
	/// Seconds left before the expanded panel collapses. Toggle sets it to 10, and Update counts it
	/// down in scaled time, so it stands still while the game is paused.
	/// </summary>
	public float Timer;

	/// <summary>
	/// Panel states: closed when open is false, expanded when open is true and Sleep is false, and
	/// a collapsed strip kept while the radio plays when both are true.
	/// </summary>
	public bool open,Sleep;
	HudnRadio myRadioController;
	public GameObject VolSlider;
	/// <summary>
	/// Camera seat offsets, each clamped to the range -0.05 to 0.05. seatyPos feeds the local y and
	/// seatxPos the local z.
	/// </summary>
	float seatxPos,seatyPos;
	bool MovingSeat,SeatToggle;
	/// <summary>
	/// Direction code set by MoveSeat: -1 and 1 move seatxPos, -2 and 2 move seatyPos, and 0 moves
	/// nothing.
	/// </summary>
	int yon;
	public GameObject SeatHud;
	public RawImage seatImage, RadioIcon;
	public HeightChanger BackGroundHeight;
	public WidthChanger BackGroundWidth;
	public RawImage CruiseMenuIcon,CruiseCarIcon;
	public GameObject PauseMenu;
	 [Space (20)]
	public GameObject CrashScreen,CountImage,Safeimg;
	public Image CountImg;
	public Button CountinueBut;
	public Text[] crashTexts;
	[Space (20)]
	public Text ctText;
	[Space (20)]
	public Text PlayerPoint,playerDias,nextcitykm,drivenkm,earnedPoints;
	public GameObject DiamondUI;


	public Image HudTimerUI;

	public BannerAd mybanner;

	[Space (20)]
	public Color efectColor, NonEfectColor;

	/// <summary>
	/// While set, Update counts pausetimer down from 3 and then unfreezes the game.
	/// </summary>
	bool pauseBreaking;
	float pausetimer;

	void Start()
	{
		// Without a scene object named AdObj, mybanner keeps its Inspector value.
		if(GameObject.Find("AdObj")!=null)
			mybanner=GameObject.Find("AdObj").GetComponent<BannerAd>();

		myRadioController=GameObject.FindGameObjectWithTag("Player").GetComponent<HudnRadio>();
		CruiseCarIcon=GameObject.Find("CarCruiseObject").GetComponent<RawImage>();

		// The same Mute check guards the unpause at the end of the resume countdown.
		if(PlayerPrefs.GetInt("Mute")!=1)
			AudioListener.pause=false;

		QualitySey();
	}

	public void QualitySey()
	{
		// A Qual pref above 1 turns on the camera's MobileColorGrading and puts efectColor on all
		// three ambient gradient colours. A value of 0 or 1, or a missing key, turns grading off
		// and uses NonEfectColor.
		if(PlayerPrefs.GetInt("Qual")>1)
		{

			Camera.main.GetComponent<MobileColorGrading>().enabled=true;
			RenderSettings.ambientEquatorColor=efectColor;
			RenderSettings.ambientGroundColor=efectColor;
			RenderSettings.ambientSkyColor=efectColor;

		}else{
			Camera.main.GetComponent<MobileColorGrading>().enabled=false;
			RenderSettings.ambientEquatorColor=NonEfectColor;
			RenderSettings.ambientGroundColor=NonEfectColor;
			RenderSettings.ambientSkyColor=NonEfectColor;

		}

	}


	/// <summary>
	/// Fills the pause-menu stats. It is called when pausing and also by RewardAd after a reward.
	/// The points shown are RoadEngine.totalPTS plus the PointCollector on this same object.
	/// </summary>
	public void WriteStats(){
		playerDias.text=PlayerPrefs.GetInt("Dias").ToString();
		PlayerPoint.text=PlayerPrefs.GetInt("Budget").ToString()+" points";
		RoadEngine mRoadEngine=GameObject.Find("RoadEngine").GetComponent<RoadEngine>();
		// Remaining km is the next city's distance minus whole km driven, e.g. 120 - floor(97.6) =
		// 23, and 0 once the last city is behind.
		nextcitykm.text=mRoadEngine.Cities[mRoadEngine.CityNumber]+" : "+Mathf.Max(0,mRoadEngine.Distances[mRoadEngine.CityNumber]-Mathf.FloorToInt(mRoadEngine.mydistance))+" km";
		drivenkm.text=Mathf.FloorToInt(mRoadEngine.mydistance).ToString();
		earnedPoints.text=(mRoadEngine.totalPTS+GetComponent<PointCollector>().totalPoint).ToString();
	}

	public void DiamondShow()
	{
		DiamondUI.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if(CrashScreen.activeInHierarchy)
		{
			if(CountImg.fillAmount > 0)
				CountImg.fillAmount-=Time.unscaledDeltaTime/5; // 5 sn ye indiriyorum
			else
			{
				CountImg.fillAmount=0;
				CountinueBut.interactable=false;
				CountinueBut.transform.GetChild(0).gameObject.GetComponent<Text>().color=Color.gray;
				CountinueBut.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().color=Color.gray;
			}
		}

		if (open) {
			if (Timer > 0) {
				Timer -= Time.deltaTime;
				// The fill runs about 0.2 behind the timer: Timer 10 gives 0.98 and Timer 5 gives
				// 0.48. Below 0.2 the value goes negative and the Image clamps it to 0.
				HudTimerUI.fillAmount=(Timer-.2f)/10;
			} else {
				// On expiry, the panel sleeps if the radio plays and closes otherwise. Sleeper
				// sets Sleep and the close path clears open, so this branch fires once per expiry.
				if(!Sleep)
				{
					if (myRadioController.RadioOpen) {
						Sleeper ();
					} else {
						Toggle ();
					}
				}
			}

			if (myRadioController.RadioOpen) {
				SlidingButtons.gameObject.SetActive (true);
			} else {
				SlidingButtons.gameObject.SetActive (false);
			}

		}

		// Runs on unscaled time because seat mode sets timeScale to 0. At 0.05 per second,
		// crossing the whole range from -0.05 to 0.05 takes 2 seconds. The offset is also written
		// to PathFollover.camstartp so the player keeps it.
		if (MovingSeat) {
			if (yon == -1) {
				seatxPos -= Time.unscaledDeltaTime *.05f;
			}
			if (yon == 1) {
				seatxPos += Time.unscaledDeltaTime *.05f;
			}
			if (yon == -2) {
				seatyPos -= Time.unscaledDeltaTime *.05f;
			}
			if (yon == 2) {
				seatyPos += Time.unscaledDeltaTime *.05f;
			}
			seatxPos=Mathf.Clamp (seatxPos, -.05f, .05f);
			seatyPos=Mathf.Clamp (seatyPos, -.05f, .05f);
			Camera.main.transform.localPosition = new Vector3 (0, seatyPos, seatxPos);
			GameObject.FindGameObjectWithTag ("Player").gameObject.GetComponent<PathFollover> ().camstartp = new Vector3 (0f, seatyPos, seatxPos);
		}
		if (pauseBreaking) {
			if (pausetimer > 0) {
				pausetimer -= Time.unscaledDeltaTime;
				// Shows the whole seconds rounded up: 2.5 left shows 3 and 0.4 shows 1.
				ctText.text = Mathf.FloorToInt (pausetimer + 1).ToString ();
				if (mybanner.HasAd) {
					mybanner.DestroyBanner ();
				}
			} else {
				// When the countdown ends, play resumes at normal speed and the timer is re-armed
				// at 3 for the next pause.
				CountImage.SetActive (false);
				pauseBreaking = false;
				Time.timeScale = 1;
				pausetimer = 3;
				if(PlayerPrefs.GetInt("Mute")!=1)
					AudioListener.pause=false;
			}
		}

	}

	public void pauseToggle()
	{
		// An open menu means this call resumes. It leaves seat mode without touching timeScale,
		// because the countdown restores it.
		if(PauseMenu.activeInHierarchy)
		{
			if(SeatToggle)
			{
				SeatToggle=false;
				SeatHud.SetActive(SeatToggle);
				seatImage.color=Color.white;
			}
			CountImage.SetActive(true);
			pauseBreaking=true;
			PauseMenu.SetActive(false);
			if(mybanner.HasAd)
			{
				mybanner.DestroyBanner();
				mybanner.OnMenu=false;
			}

		}
		else
		{
			// A banner is requested only when none is loaded or pending.
			if(!mybanner.HasAd && !mybanner.requesting)
				mybanner.LoadBannerAd();

			WriteStats();
			AudioListener.pause=true;
			// Pausing re-arms the countdown and clears any countdown in progress, so pausing
			// during a countdown freezes the game again.
			pausetimer=3;
			pauseBreaking=false;
			CountImage.SetActive(false);
			PauseMenu.SetActive(true);
			Time.timeScale=0;
		}
	}

	/// <summary>
	/// Spends one Dias to continue after a crash. It saves the distance again under drived, because
	/// Crashed deleted it.
	/// </summary>
	public void ContinueWithDia()
	{
		PlayerPrefs.SetFloat("drived",GameObject.Find("RoadEngine").GetComponent<RoadEngine>().mydistance);
		PlayerPrefs.SetInt("Dias",PlayerPrefs.GetInt("Dias")-1);


		RoadEngine myEngine=GameObject.Find("RoadEngine").GetComponent<RoadEngine>();
		// Loops over the first CarLimit cars, which are the ones GameLoader activated. Only cars
		// on the current road are moved.
		for(int i=0;i<myEngine.CarLimit;i++)
		{
			AIC trafficCar=myEngine.TrafficCars[i].GetComponent<AIC>();
			if(trafficCar.myRoad.transform==myEngine.CurrentRoad.transform)
			{
				trafficCar.JumpForward();
			}
		}

		if(myEngine.CurrentRoad.GetComponent<RoadEnv>()!=null && myEngine.CurrentRoad.GetComponent<RoadEnv>().Kaza!=null && myEngine.CurrentRoad.GetComponent<RoadEnv>().Kaza.activeInHierarchy)
		{
			myEngine.CurrentRoad.GetComponent<RoadEnv>().Kaza.SetActive(false);
		}


		// Resumes through the same 3-second countdown as the pause menu. That countdown restores
		// timeScale and audio.
		CrashScreen.SetActive(false);
		pausetimer=3;
		CountImage.SetActive(true);
		pauseBreaking=true;

	}

	/// <summary>
	/// Freezes time and audio and fills the crash texts the same way WriteStats fills the pause
	/// stats.
	/// </summary>
	public void Crashed()
	{
	
		AudioListener.pause=true;
		CrashScreen.SetActive(true);
		crashTexts[0].text=PlayerPrefs.GetInt("Dias").ToString();

		RoadEngine myRoadEngine=GameObject.Find("RoadEngine").GetComponent<RoadEngine>();
		crashTexts[1].text=myRoadEngine.Cities[myRoadEngine.CityNumber]+" : "+Mathf.Max(0,myRoadEngine.Distances[myRoadEngine.CityNumber]-Mathf.FloorToInt(myRoadEngine.mydistance))+" km";
		crashTexts[2].text=Mathf.FloorToInt(myRoadEngine.mydistance).ToString();
		crashTexts[3].text=(myRoadEngine.totalPTS+GetComponent<PointCollector>().totalPoint).ToString();
		// Without drived, RoadEngine.GameLoader starts a restarted run from the CityStart city
		// instead of the crash point.
		PlayerPrefs.DeleteKey("drived");
		// Continue is offered only while Dias is above 0, with a full 5-second fill for Update to
		// drain.
		if(PlayerPrefs.GetInt("Dias")>0)
		{
			CountinueBut.interactable=true;
			CountinueBut.transform.GetChild(0).gameObject.GetComponent<Text>().color=Color.white;
			CountinueBut.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().color=Color.white;
			CountImg.fillAmount=1;

		}else{
			CountinueBut.transform.GetChild(0).gameObject.GetComponent<Text>().color=Color.gray;
			CountinueBut.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().color=Color.gray;
			CountinueBut.interactable=false;
			CountImg.fillAmount=0;
		}
		Time.timeScale=0;

	}

	public void returntomenu()
	{
		if(mybanner.HasAd)
		{
			mybanner.DestroyBanner();
			mybanner.HasAd=false;
		}
		// Time.timeScale is static and survives scene loads, so it is reset before loading scene
		// 2. Restart does the same but leaves LName unset.
		Time.timeScale=1;
		PlayerPrefs.SetString("LName","MainMenu");
		Application.LoadLevel(2);
	}

	public void Restart()
	{
		Time.timeScale=1;
		Application.LoadLevel(2);
	}

	public void VolumeChanger()
	{
		if (myRadioController != null) {
			myRadioController.VolumeFixer ();
		}
	}

	/// <summary>
	/// Opening, from closed or from sleep, grows the background to 341 by 281 and restarts the
	/// 10-second timer. Closing while the radio plays only puts the panel to sleep. Otherwise the
	/// background shrinks to 104 by 67 and seat mode is left if it was on.
	/// </summary>
	public void Toggle()
	{

		if(!open || Sleep)
		{
			open=true;
			Sleep=false;
			Timer=10;
			ToggleButton.Reverse=true;
			ToggleButton.enabled=true;
			ToggleItems.SetActive(true);
			ToggleSleepers.SetActive(true);

			BackGroundWidth.TargetVal=341;
			BackGroundWidth.enabled=true;

			BackGroundHeight.TargetVal=281;
			BackGroundHeight.enabled=true;

		}else{
			if (myRadioController.RadioOpen) {
				Sleeper ();
			} else {
				ToggleButton.Open = true;
				ToggleButton.Up = false;
				ToggleButton.Reverse = false;
				ToggleButton.enabled = true;
				ToggleItems.SetActive (false);
				ToggleSleepers.SetActive (false);
				open = false;
				BackGroundHeight.TargetVal=67;
				BackGroundHeight.enabled=true;

				BackGroundWidth.TargetVal=104;
				BackGroundWidth.enabled=true;

				HudTimerUI.fillAmount=0;

				if(SeatToggle)
					SeatModeToggle();
			}
		}

	}

	/// <summary>
	/// Seat mode freezes time and audio while the seat HUD is shown. Leaving it sets timeScale back
	/// to 1 and unpauses audio.
	/// </summary>
	public void SeatModeToggle()
	{
		if (!SeatToggle) {
			SeatToggle = true;
			Time.timeScale = 0;
			SeatHud.SetActive (true);
			AudioListener.pause = true;
			seatImage.color = Color.green;
		} else {
			SeatToggle = false;
			Time.timeScale = 1;
			SeatHud.SetActive (false);
			AudioListener.pause = false;
			seatImage.color = Color.white;
		}
	}

	/// <summary>
	/// Movement continues every Update until ReleaseSeat clears it. x uses the same codes as yon.
	/// </summary>
	public void MoveSeat(int x)
	{
		yon = x;
		MovingSeat = true;
	}

	public void ReleaseSeat()
	{
		yon = 0;
		MovingSeat = false;
	}

	public void NextStation(int x)
	{
		myRadioController.NextStation (x);
	}

	public void RadioToggle()
	{
		if (!myRadioController.RadioOpen) {
			myRadioController.PlayRadio ();
			RadioIcon.color = Color.green;
			SlidingButtons.gameObject.SetActive (true);
		} else {
			myRadioController.StopRadio ();
			RadioIcon.color = Color.white;
			SlidingButtons.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Collapses the height to 67 but keeps the width at 341. ToggleSleepers is hidden while
	/// ToggleItems stays active.
	/// </summary>
	void Sleeper()
	{
		Timer = 0;
		Sleep = true;

		ToggleButton.Open = false;
		ToggleButton.Reverse = false;
		ToggleButton.Up = true;
		ToggleButton.enabled = true;
		ToggleSleepers.SetActive (false);
		BackGroundHeight.TargetVal=67;
		BackGroundHeight.enabled=true;

		BackGroundWidth.TargetVal=341;
		BackGroundWidth.enabled=true;
	}

	/// <summary>
	/// A MinSpeed of exactly 10 means cruise control is off. Turning it on copies the current Speed
	/// into MinSpeed, and turning it off puts back 10. At a Speed of exactly 10, turning it on
	/// leaves MinSpeed at 10, so the next press turns it on again.
	/// </summary>
	public void CruiseControl()
	{
		if(GameObject.FindGameObjectWithTag ("Player").GetComponent<PathFollover> ().MinSpeed==10)
		{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<PathFollover> ().MinSpeed = GameObject.FindGameObjectWithTag ("Player").GetComponent<PathFollover> ().Speed;
			CruiseCarIcon.enabled=true;
			CruiseMenuIcon.color=Color.green;
		}else{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<PathFollover> ().MinSpeed = 10;
			CruiseCarIcon.enabled=false;
			CruiseMenuIcon.color=Color.white;
		}
	}
}
