/*
 * Runs the main menu. Start reads PlayerPrefs progress to grant the reward cars and post
 * achievements through playservicemenu, and seeds defaults on first run, including a
 * hardware-based quality tier. It also restores the saved car and colour and starts statuswriter
 * to fill in the stats labels and leaderboards. ChangeCar shows one entry of Cars at a time and
 * rewires its prices, lock state and Targetter icons. BuyCar, ColorBuy and buycancelcolor spend
 * the Budget and Dias prefs. The three panel toggles let corb.Work run only while none of Options,
 * CityPanel or ShopMenu is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

using GoogleMobileAds;
using GoogleMobileAds.Api;
public class MenuEngine : MonoBehaviour
{
	/// <summary>
	/// PlayerBudget and Playerdiamond hold copies of the Budget and Dias prefs, reloaded by
	/// printbudget; purchases check against these copies.
	/// </summary>
	public int PlayerBudget, Playerdiamond, CarPrice,cardiaprice;
	public string CarName;
	/// <summary>
	/// Index into Cars; ChangeCar adds its offset to it and saves it as CurrentCar only when that
	/// car is owned.
	/// </summary>
	public int currentCar;
	public GameObject[] Cars;
	public  Text CarNameUI, CarPriceUI, carDiaPriceUI, PlayerBudgetUI,PlayerDiaUI,raceunlocktext,dangerpass,pointearned, radiolisten, driven;
	public Text diapricebuy, ptspricebuy, DrivenKm, UnlockMsg;
	public RawImage PlayUnlock;
	public Texture playtexture, unlocktexture;
	public bool hascar;
	public GameObject buypop, colorPop,insfunds,Options, CityPanel, ContinueButton, UnlockBand, ShopMenu,Ad;
	/// <summary>
	/// Seconds left before Update closes the insufficient funds notice.
	/// </summary>
	private float redtimer;
	/// <summary>
	/// popped means the notice is showing; coloring means an unaffordable colour preview is applied
	/// and must be reverted.
	/// </summary>
	private bool popped,coloring;
	public Targetter sunr, hazar, ligh;
	public OrbitCamera corb;
	public bool paintcover;
	/// <summary>
	/// Countdown for paintcover, refilled to 0.5 s each time it runs out.
	/// </summary>
	private float painttime;
	[Space(10)]
	public Shader Example, StandartGlass;
	public Material CarMenu, CarGame;
	[Space(10)]
	public MenuBar TS, Ac;
	private float Value;
    [Space(20)]
    public PickColor leftarrow, rightArrow;    
	public Button LButton, RButton;
	public GameObject hazarders;
	/// <summary>
	/// orjMat, OrjinColor, Cchanger and colkey carry a colour purchase from ColorBuy to
	/// buycancelcolor.
	/// </summary>
	private Material orjMat;
	public Color OrjinColor;
	private ColorChanger Cchanger;
	private string colkey;
    

    void Start()
	{
		Application.targetFrameRate = 60;
		painttime = 0.5f;

		// Each reward car is granted once its stat crosses a threshold; the achievement call is
		// skipped when a pref with the achievement's name already exists.
		if (PlayerPrefs.GetInt("Pass") >= 1000)
		{
			PlayerPrefs.SetInt("Car6", 1);
            if (!PlayerPrefs.HasKey("ACHIEVEMENT_PASS_1000_ID"))
            {
                GetComponent<playservicemenu>().UnlockAchievement("ACHIEVEMENT_PASS_1000_ID");
            }
           
        }
		if (PlayerPrefs.GetFloat("Driven") >= 500)
		{
			PlayerPrefs.SetInt("Car7", 1);
            if (!PlayerPrefs.HasKey("ACHIEVEMENT_DRIVEN_500_ID"))
            {                
                GetComponent<playservicemenu>().UnlockAchievement("ACHIEVEMENT_DRIVEN_500_ID");
            }
                
        }
        if(PlayerPrefs.GetInt("LastFinished") > 0)
        {
            if (!PlayerPrefs.HasKey("ACHIEVEMENT_FIRST_FINISH_ID"))
            {
                GetComponent<playservicemenu>().UnlockAchievement("ACHIEVEMENT_FIRST_FINISH_ID");
            }           
        }		
		if (PlayerPrefs.GetInt("LastFinished") >= 10)
		{
			PlayerPrefs.SetInt("Car8", 1);
            if (!PlayerPrefs.HasKey("ACHIEVEMENT_FINISH_10_ID"))
            {
                GetComponent<playservicemenu>().UnlockAchievement("ACHIEVEMENT_FINISH_10_ID");
            }                
        }
		StartCoroutine(statuswriter());
		// A missing Car0 key marks a first run, which grants two colours, Car0 and a default
		// sensitivity and picks a quality tier; later runs only reapply the saved Bloom setting.
		if (!PlayerPrefs.HasKey("Car0"))
		{
			PlayerPrefs.SetInt("White", 1);
			PlayerPrefs.SetInt("Black", 1);
			PlayerPrefs.SetInt("Car0", 1);
			PlayerPrefs.SetFloat("Sens", 0.5f);
			QualityOptimizer();
		}
		else
		{
			MaterialQualities();
		}
		printbudget();
		// The saved index is restored, then ChangeCar(0) refreshes the display without stepping.
		if (PlayerPrefs.HasKey("CurrentCar"))
		{
			currentCar = PlayerPrefs.GetInt("CurrentCar");
		}
		ChangeCar(0);

		// A stored drived value means a run can be continued; StartGame deletes it.
		if (PlayerPrefs.HasKey("drived"))
		{
			ContinueButton.SetActive(true);
			DrivenKm.text = "(" + PlayerPrefs.GetFloat("drived") + " km)";
		}
		else
		{
			ContinueButton.SetActive(false);
		}
		Time.timeScale = 1;
		// Without an AdObj in the scene the local Ad object is shown; otherwise the banner on
		// AdObj is destroyed.
		if (GameObject.Find("AdObj") == null)
		{
			Ad.SetActive(true);
		}
		else
		{
			GameObject.Find("AdObj").GetComponent<BannerAd>().DestroyBanner();
		}
		// On the first visit black is stored as carcol; after that the saved colour is put on both
		// the menu and game materials.
		if (!PlayerPrefs.HasKey("Colored"))
		{
			PlayerPrefs.SetInt("Colored", 1);
			PlayerPrefsX.SetColor("carcol", Color.black);
		}
		else
		{
			CarMenu.color = PlayerPrefsX.GetColor("carcol");
			CarGame.color = PlayerPrefsX.GetColor("carcol");
		}
	}
	private void QualityOptimizer()
	{       
		print("işlemciCnt:" + SystemInfo.processorCount);
		print("iRam:" + SystemInfo.systemMemorySize);
		print("iRam:" + SystemInfo.graphicsMemorySize);

		// Total memory in megabytes, for example 2048 system plus 1024 graphics gives 3072, which
		// lands in the top tier.
		Value = SystemInfo.systemMemorySize + SystemInfo.graphicsMemorySize;
		if (Value > 3000)
		{
			PlayerPrefs.SetInt("Qual", 2);
			QualitySettings.SetQualityLevel(2);
			PlayerPrefs.SetInt("Bloom", 1);
			PlayerPrefs.SetInt("Mirror", 1);
			PlayerPrefs.SetInt("Hands", 1);
			print(1);
		}
		else if (Value > 2000 && SystemInfo.processorCount >3)
		{
			PlayerPrefs.SetInt("Qual", 1);
			QualitySettings.SetQualityLevel(1);
			PlayerPrefs.SetInt("Bloom", 0);
			PlayerPrefs.SetInt("Mirror", 1);
			PlayerPrefs.SetInt("Hands", 1);
			print(2);
		}
		else if (Value > 2000)
		{
			PlayerPrefs.SetInt("Qual", 1);
			QualitySettings.SetQualityLevel(1);
			PlayerPrefs.SetInt("Bloom", 0);
			PlayerPrefs.SetInt("Mirror", 0);
			PlayerPrefs.SetInt("Hands", 1);
			print(3);
		}
		else if (Value > 1000 && SystemInfo.processorCount > 2)
        {
			PlayerPrefs.SetInt("Qual", 1);
			QualitySettings.SetQualityLevel(1);
			PlayerPrefs.SetInt("Bloom", 0);
			PlayerPrefs.SetInt("Mirror", 0);
			PlayerPrefs.SetInt("Hands", 1);
			print(4);
		}
		else
		{
			PlayerPrefs.SetInt("Qual", 0);
			QualitySettings.SetQualityLevel(0);
			PlayerPrefs.SetInt("Bloom", 0);
			PlayerPrefs.SetInt("Mirror", 0);
			PlayerPrefs.SetInt("Hands", 0);
			print(5);
		}
		// Compares the enum's name; Turkish systems unlock only Radio29 to Radio34, others unlock
		// Radio0 to Radio34.
		if (Application.systemLanguage.ToString() == "Turkish")
		{
			PlayerPrefs.SetInt("Radio29", 1);
			PlayerPrefs.SetInt("Radio30", 1);
			PlayerPrefs.SetInt("Radio31", 1);
			PlayerPrefs.SetInt("Radio32", 1);
			PlayerPrefs.SetInt("Radio33", 1);
			PlayerPrefs.SetInt("Radio34", 1);
		}
		else
		{
			for (int a = 0; a < 35; a++)
			{
				PlayerPrefs.SetInt("Radio" + a.ToString(), 1);
			}
		}
		// Applies the Bloom choice just saved.
		MaterialQualities();
	}
	public void printbudget()
	{
		PlayerBudget = PlayerPrefs.GetInt("Budget");
		Playerdiamond = PlayerPrefs.GetInt("Dias");
		PlayerBudgetUI.text = PlayerBudget.ToString();
		PlayerDiaUI.text = PlayerPrefs.GetInt("Dias").ToString();
	}

	public void MaterialQualities()
	{
		if (PlayerPrefs.GetInt("Bloom") == 1)
		{			
			// Camera.main must carry a PostProcessingBehaviour, since GetComponent is used without
			// a check.
			Camera.main.gameObject.GetComponent<PostProcessingBehaviour>().enabled = true;
		}
		else
		{
			Camera.main.gameObject.GetComponent<PostProcessingBehaviour>().enabled = false;
		}
	}
    public void PaintCovering()
    {
        paintcover = true;
    }
    public void ToggleOptions() {
		// Closing the panel restarts the orbit camera only if neither other panel is open; opening
		// it always stops the camera.
		if (Options.activeInHierarchy) {
			Options.SetActive(false);
			if (CityPanel.activeInHierarchy==false && ShopMenu.activeInHierarchy == false)
            {
				corb.Work = true;
			}else
            {
				corb.Work = false;
			}
		} else {
			Options.SetActive(true);
			corb.Work = false;
			
		}
	}
    public void continueGame()
    {
        // LName is the scene name loadinng reads when it starts loading.
        PlayerPrefs.SetString("LName", "PlayScene");        
        Application.LoadLevel(2);
    }
	public void StartGame()
	{       
		// Removing drived starts a fresh run and hides ContinueButton on the next menu visit.
		PlayerPrefs.DeleteKey("drived");
        PlayerPrefs.SetString("LName", "PlayScene");       
        Application.LoadLevel(2);
	}
	public void ToggleCityPanel()
	{
		if (CityPanel.activeInHierarchy)
		{
			CityPanel.SetActive(false);
			if (Options.activeInHierarchy == false && ShopMenu.activeInHierarchy == false)
			{
				corb.Work = true;
			}
			else
			{
				corb.Work = false;
			}
		}
		else
		{
			CityPanel.SetActive(true);
			corb.Work = false;
		}
	}
	private IEnumerator statuswriter()
	{
		yield return new WaitForSeconds(1);
		// Each stat is prefixed or suffixed onto the label's existing text, one second apart.
		dangerpass.text = PlayerPrefs.GetInt("Pass").ToString() + " " + dangerpass.text;
		GetComponent<playservicemenu>().AddScoreToLeaderboard("LEADERBOARD_PASS_ID", PlayerPrefs.GetInt("Pass"));
		yield return new WaitForSeconds(1);
		pointearned.text = PlayerPrefs.GetInt("PointTotal").ToString() + " " + pointearned.text;
		GetComponent<playservicemenu>().AddScoreToLeaderboard("LEADERBOARD_POINTS_ID", PlayerPrefs.GetInt("PointTotal"));
		yield return new WaitForSeconds(1);
		// RHour divided by 60 and floored, so 150 shows as 2.
		radiolisten.text = radiolisten.text + " " + Mathf.FloorToInt(PlayerPrefs.GetFloat("RHour") / 60).ToString()+" MINUTES";
		yield return new WaitForSeconds(1);
		driven.text = driven.text + " " + PlayerPrefs.GetFloat("Driven").ToString() + " KM";
		GetComponent<playservicemenu>().AddScoreToLeaderboard("LEADERBOARD_DRIVEN_ID", Mathf.FloorToInt(PlayerPrefs.GetFloat("Driven")));
	}
	void Update()
	{
		// Pressing J erases every saved pref.
		if (Input.GetKeyDown("j"))
		{
			PlayerPrefs.DeleteAll();
		}
		if (paintcover == true)
		{
			if (painttime > 0)
			{
				painttime -= Time.deltaTime;

			}
			else
			{
				paintcover = false;
				painttime = 0.5f;
			}
		}
		// The notice stays up for redtimer seconds: 2 after a failed car purchase, 1 after an
		// unaffordable colour preview.
		if (popped == true)
		{
			if (redtimer > 0)
			{
				redtimer -= Time.deltaTime;
			}
			else
			{
				// Puts back the preview color that ColorBuy applied when funds were short, and closes
				// the insufficient funds notice.
				if (coloring == true)
				{
					orjMat.color = OrjinColor;
					coloring = false;
				}				
				insfunds.SetActive(false);
				popped = false;
			}
		}

	}
	public void ChangeCar(int pick)
	{
        corb.mouseX = 315.1291f;
        corb.mouseY = 20;
        // Old listeners are removed before new ones are added at the end, so each press fires only
        // one handler.
        hazar.UI_Element.GetComponent<Button>().onClick.RemoveAllListeners();
        ligh.UI_Element.GetComponent<Button>().onClick.RemoveAllListeners();
        currentCar += pick;
		// At the last car the right button and its PickColor are turned off; the enabled check
		// keeps this from repeating every call.
		if (currentCar == Cars.Length - 1)
		{
			if (RButton.enabled)
			{
				RButton.enabled = false;
				rightArrow.active = false;
				rightArrow.enabled = true;
			}
		}
		else
		{
			if (!RButton.enabled)
			{
				RButton.enabled = true;
				rightArrow.active = true;
				rightArrow.enabled = true;
			}
		}
		// The same rule applies to the left button at index 0.
		if (currentCar == 0)
		{
			if (LButton.enabled)
			{
				LButton.enabled = false;
				leftarrow.active = false;
				leftarrow.enabled = true;
				
			}
		}
		else
		{
			if (!LButton.enabled)
			{
				LButton.enabled = true;
				leftarrow.active = true;
				leftarrow.enabled = true;
			}
		}
		for (int a = 0; a < Cars.Length; a++)
		{
			if (a == currentCar)
			{
				Cars[a].SetActive(true);
				MenuCar mc = Cars[a].GetComponent<MenuCar>();
				CarPrice = mc.Price;
				CarName = mc.Name;
				cardiaprice = mc.diamondprice;
				CarNameUI.text = CarName;
				TS.Val = mc.TS;
				TS.enabled = true;
				Ac.Val = mc.Acc;
				Ac.enabled = true;
				// A price of 0 is shown as NA.
				if (CarPrice != 0)
				{
					CarPriceUI.text = CarPrice.ToString();
				}
				else
				{
					CarPriceUI.text = "NA";
				}
				if (cardiaprice != 0)
				{
					carDiaPriceUI.text = cardiaprice.ToString();
				}
				else
				{
					carDiaPriceUI.text = "NA";
				}
				// A Car{index} key marks the car as owned; only owned cars get saved as
				// CurrentCar.
				if (PlayerPrefs.HasKey("Car" + currentCar.ToString()))
				{
					hascar = true;
					PlayUnlock.texture = playtexture;
					raceunlocktext.text = "RACE";
					PlayerPrefs.SetInt("CurrentCar", currentCar);
					UnlockBand.SetActive(false);
					GameObject.Find("SpecialCheck").GetComponent<Image>().raycastTarget = true;
				}
				else
				{
					hascar = false;
					PlayUnlock.texture = unlocktexture;
					raceunlocktext.text = "UNLOCK";
					// Cars 6 to 8 have unlock goals instead of being bought, and the band shows
					// what is left; for example a Pass of 640 shows 360 LEFT.
					if (currentCar == 6)
					{
						GameObject.Find("SpecialCheck").GetComponent<Image>().raycastTarget = false;
						UnlockBand.SetActive(true);
						UnlockMsg.text = "MAKE 1000 (" + (1000 - PlayerPrefs.GetInt("Pass")).ToString() + " LEFT) DANGEROUS PASS TO UNLOCK THIS OLD GERMAN CAR!";
					}
					else if (currentCar == 7)
					{
						GameObject.Find("SpecialCheck").GetComponent<Image>().raycastTarget = false;
						UnlockBand.SetActive(true);
						UnlockMsg.text = "DRIVE 500 (" + (500 - PlayerPrefs.GetFloat("Driven")).ToString() + "km LEFT) KM TO UNLOCK THIS OLD AMERICAN CAR!";
					}
					else if (currentCar == 8)
					{
						GameObject.Find("SpecialCheck").GetComponent<Image>().raycastTarget = false;
						UnlockBand.SetActive(true);
						UnlockMsg.text = "REACH BOZKIR TO UNLOCK THIS TIME SHIFTER!";
					}
					else
					{
						GameObject.Find("SpecialCheck").GetComponent<Image>().raycastTarget = true;
						UnlockBand.SetActive(false);
					}
				}
			}
			else
			{
				Cars[a].SetActive(false);
			}
		}
		// GameObject.Find returns only active objects, so these names resolve to points on the car
		// that was just activated.
		hazar.WorldObject = GameObject.Find("HazarIconPoint");
		hazar.UI_Element.GetComponent<Button>().onClick.AddListener(Hazardous);
		ligh.WorldObject = GameObject.Find("LightsIcon");
		ligh.UI_Element.GetComponent<Button>().onClick.AddListener(Lighters);
		sunr.WorldObject = GameObject.Find("SunRoofPoint");
		// The Player-tagged car gets either a SunRoof or a BMWRoof handed to SunroofControl.
		if(GameObject.FindGameObjectWithTag("Player").GetComponent<SunRoof>())
        {
			GetComponent<SunroofControl>().mySunRoof = GameObject.FindGameObjectWithTag("Player").GetComponent<SunRoof>();
		}
        else
        {
			GetComponent<SunroofControl>().bmwroofer= GameObject.FindGameObjectWithTag("Player").GetComponent<BMWRoof>();

		}
	}
	private void Hazardous()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<FlashMain>().ToggleFlashes();
	}
	private void Lighters()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<FlashMain>().ToggleLights();
		// When the lights are now on, the camera turns to face them.
		if (GameObject.FindGameObjectWithTag("Player").GetComponent<Farlar>().open)
		{
			corb.mouseX = 270f;
			corb.mouseY = 6;
		}
	}
	public void UnlockPlay()
	{
		// An owned car opens the city panel; otherwise the buy popup is filled with both prices.
		if (hascar)
		{
			CityPanel.SetActive(true);
		}
		else
		{
			buypop.SetActive(true);
			ptspricebuy.text = CarPrice.ToString();
			diapricebuy.text = cardiaprice.ToString();
		}
	}
	public void BuyCar(int method)
	{
		// Method 0 pays with diamonds, any other value pays with points.
		if (method == 0)
		{
			if (Playerdiamond >= cardiaprice)
			{
				PlayerPrefs.SetInt("Dias", Playerdiamond - cardiaprice);
				PlayerDiaUI.text = PlayerPrefs.GetInt("Dias").ToString();
				PlayerPrefs.SetInt("Car" + currentCar.ToString(), 1);
				// Refreshes the display so the car now shows as owned.
				ChangeCar(0);
				buypop.SetActive(false);
			}
			else
			{
				redtimer = 2;
				popped = true;
				insfunds.SetActive(true);
			}
		}
		else
		{
			if (PlayerBudget >= CarPrice)
			{
				PlayerPrefs.SetInt("Budget", PlayerBudget - CarPrice);
				PlayerBudgetUI.text = PlayerPrefs.GetInt("Budget").ToString();
				PlayerPrefs.SetInt("Car" + currentCar.ToString(), 1);
				ChangeCar(0);
				buypop.SetActive(false);
			}
			else
			{
				redtimer = 2;
				popped = true;
				insfunds.SetActive(true);
			}
		}

		// Reloads the cached amounts from prefs after either result.
		printbudget();
	}
	public void CloseInfFund()
	{
		insfunds.SetActive(false);
	}
	public void ToggleHaarders()
	{
		if (hazarders.activeInHierarchy)
		{
			hazarders.SetActive(false);
		}
		else
		{
			hazarders.SetActive(true);
		}
	}
	public void CloseBuyPop()
	{
		buypop.SetActive(false);
	}
	public void ColorBuy(Material orj,Material sell,ColorChanger who,string colorkey)
	{			
		// A colour costs 2000 points; in both branches the chosen colour is previewed on the
		// material.
		if (2000 <= PlayerBudget)
		{			
			orjMat = orj;
			OrjinColor = orj.color;
			colorPop.GetComponent<Image>().color = sell.color;			
			colorPop.SetActive(true);
			orj.color = sell.color;
			Cchanger = who;
			colkey = colorkey;
		}
		else
		{            
			// While an unaffordable preview is pending, further calls are ignored so OrjinColor is
			// not overwritten by the preview colour.
			if (coloring == false)
			{
				orjMat = orj;
				OrjinColor = orj.color;
				orj.color = sell.color;
				insfunds.SetActive(true);
				popped = true;
				redtimer = 1;
				coloring = true;
			}			
		}		
	}
	/// <summary>
	/// A value of 1 confirms the purchase, taking 2000 points and saving colkey and the color as carcol; anything else puts
	/// back the color from before the preview.
	/// </summary>
	public void buycancelcolor(int st)
	{
		if (st == 1)
		{
			PlayerBudget = PlayerBudget - 2000;
			PlayerPrefs.SetInt("Budget", PlayerBudget);
			PlayerBudgetUI.text = PlayerBudget.ToString();
			Cchanger.transform.GetChild(0).gameObject.SetActive(false);
			PlayerPrefs.SetInt(colkey, 1);
			// At this point orjMat holds the previewed colour, which is the one saved.
			PlayerPrefsX.SetColor("carcol", orjMat.color);
		}
		else
		{
			orjMat.color = OrjinColor;
		}
		colorPop.SetActive(false);
	}
	public void facebook()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio/");
	}
	public void Youtube()
	{
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}
	public void Market()
	{
		Application.OpenURL("market://dev?id=EXAMPLE_DEVELOPER_ID");
	}
	public void ShopToggle()
    {
		// Same camera rule as ToggleOptions, with the shop as the panel being toggled.
		if (ShopMenu.activeInHierarchy)
		{
			ShopMenu.SetActive(false);
			if (Options.activeInHierarchy == false && CityPanel.activeInHierarchy == false)
			{
				corb.Work = true;
			}
			else
			{
				corb.Work = false;
			}
		}
		else
		{
			ShopMenu.SetActive(true);
			corb.Work = false;
		}
	}


}
