using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the endless road. Three segments from Roads, previous, current and next, are kept active,
/// with each new one placed 500 units ahead. Each ChangeRoad call counts one km, pays 100 Budget
/// and 100 points, saves the distance, switches road ranges at limit1 and limit2, and unlocks
/// cities. It also rolls a diamond, a sign-then-radar pair, fog and accidents. Start caps the frame
/// rate at 60 and runs GameLoader, which restores the distance and turns traffic cars on one per
/// frame.
/// </summary>
public class RoadEngine : MonoBehaviour {

	public GameObject[] TrafficCars;

	public Texture[] cityImg;

	public Transform[] Roads;
	public Transform PreviousRoad,CurrentRoad,NextRoad;


	public Transform Sewer,Zemin;
	/// <summary>
	/// CityPicker takes the first entry above mydistance, so these read as ascending km marks.
	/// Cities and cityImg share their indexes.
	/// </summary>
	public float[] Distances;
	public string[] Cities;
	public float mydistance;
	public TextMesh cityName,cityKM;

	public GameObject UnlockedObj;
	public Text unlockedcityname;
	public Text KM,PTS;

	public RawImage cityfoto;



	public GameObject TabelaObj,Daratl1,Daratl2;

	public GameObject Diamond,Tabela,Radar,RadarUI,HazardIcon;

	bool RadarReady=false;

	/// <summary>
	/// roadfloor and roadceil form an index range into Roads, with roadceil exclusive in
	/// Random.Range. It is 9–16 from limit1 and 16–22 from limit2, and the Inspector sets it before
	/// that.
	/// </summary>
	public int CityNumber,roadfloor,roadceil;
	public float limit1,limit2;
	 public int CarLimit;

	public FogChanger fogger;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		StartCoroutine (GameLoader());

	}

	public int totalPTS=0;

	/// <summary>
	/// Adds to this run's total and to the lifetime PointTotal pref.
	/// </summary>
	public void WriteStats(int x)
	{
		totalPTS+=x;
		PlayerPrefs.SetInt("PointTotal",PlayerPrefs.GetInt("PointTotal")+x);
		KM.text=mydistance.ToString();
		PTS.text=totalPTS.ToString();

	}

	IEnumerator GameLoader()
	{
		
		// drived is saved every km and by ContinueWithDia, and deleted by Crashed. Without it the
		// run starts at the chosen city: a CityStart of 2 gives Distances[1].
		if(PlayerPrefs.HasKey("drived"))
		{
			mydistance=PlayerPrefs.GetFloat("drived");

		}else{
			if(PlayerPrefs.GetInt("CityStart")==0)
				mydistance=0;
			else
				mydistance=Distances[PlayerPrefs.GetInt("CityStart")-1];

		}
		if(limit1<=mydistance)
		{
			roadfloor=9;
			roadceil=16;
		}
		// Both checks run, so a start past limit2 ends in the 16–22 range.
		if(limit2<=mydistance)
		{
			roadfloor=16;
			roadceil=22;
		}

		CurrentRoad=Roads[Random.Range(roadfloor,roadceil)];
		// This first call already adds 1 km, so a fresh run shows 1.
		ChangeRoad();
		CarLimit=9;
		// Quality level 0 gives 6 cars, level 1 gives 8 and other levels give 9. TrafficCars must
		// hold at least that many.
		if(QualitySettings.GetQualityLevel()==1)
		{
			CarLimit=8;
		}else if(QualitySettings.GetQualityLevel()==0)
		{
			CarLimit=6;
		}
		for (int i=0;i<CarLimit;i++) {
			yield return new WaitForEndOfFrame ();
			TrafficCars [i].gameObject.SetActive (true);
		}
	}	

	public void ChangeRoad()
	{	
		mydistance+=1;
		PlayerPrefs.SetInt("Budget",PlayerPrefs.GetInt("Budget")+100);
		PlayerPrefs.SetFloat("Driven",PlayerPrefs.GetFloat("Driven")+.5f);
		PlayerPrefs.SetFloat("drived",mydistance);
		WriteStats(100);
		// Exact equality works because the distance moves in whole km. The Daratl objects show for
		// that one km and are hidden on the next one.
		if(mydistance==limit1)
		{
			roadfloor=9;
			roadceil=16;
			Daratl1.SetActive(true);

		}else if(mydistance==limit2)
		{
			roadfloor=16;
			roadceil=22;
			Daratl2.SetActive(true);

		}else{
			if(Daratl1.activeInHierarchy)
				Daratl1.SetActive(false);
			if(Daratl2.activeInHierarchy)
				Daratl2.SetActive(false);

		}
		// LastFinished keeps the highest city index reached.
		if(mydistance==Distances[CityNumber])
		{
			if(PlayerPrefs.GetInt("LastFinished")<this.CityNumber)
				PlayerPrefs.SetInt("LastFinished",this.CityNumber);

			unlockedcityname.text=Cities[CityNumber];

			cityfoto.texture=cityImg[CityNumber];
			UnlockedObj.GetComponent<SleepwithAlpha>().Active=true;
			UnlockedObj.SetActive(true);

		}

		// On the first call NextRoad is still null, so no shift happens and pickNext only picks a
		// next road.
		if(CurrentRoad!=null && NextRoad!=null)
		{
			if(PreviousRoad!=CurrentRoad)
				PreviousRoad=CurrentRoad;


			if((PreviousRoad.gameObject.GetComponent<RoadEnv>()!=null && PreviousRoad.gameObject.GetComponent<RoadEnv>().Kaza && PreviousRoad.gameObject.GetComponent<RoadEnv>().Kaza.activeInHierarchy))
			{
				PreviousRoad.gameObject.GetComponent<RoadEnv>().Kaza.SetActive(false);
				HazardIcon.SetActive(false);
			}
			CurrentRoad=NextRoad;
		}
		pickNext();
		CityPicker();


		// From km 6 on: a diamond has a 3% chance. A 5% roll shows the Tabela sign and arms the
		// radar, and the next km shows Radar and RadarUI and disarms it. Fog starts on a 5% roll,
		// and FogPosiibilty is called every km while it is changing.
		if (mydistance>5) {
			
			int x = Random.Range (0, 100);
			if (x < 3) {
				Diamond.SetActive (true);
			} else {
				Diamond.SetActive (false);
			}
			int y = Random.Range (0, 100);
			if (!RadarReady) {
				if (y < 5) {
					Tabela.SetActive (true);
					Radar.SetActive (false);
					RadarReady = true;
				} else {
					RadarUI.SetActive (false);
					Tabela.SetActive (false);
					Radar.SetActive (false);

				}
			} else {
				Tabela.SetActive (false);
				RadarUI.SetActive (true);
				Radar.SetActive (true);
				RadarReady = false;
			}

			if (!fogger.changing) {
				int z = Random.Range (0, 100);
				if (z < 5) {
					fogger.fogging = true;
					fogger.changing = true;
					fogger.FogPosiibilty();
				}
			} else {
				fogger.FogPosiibilty ();
			
			}

		}

	}



	void CityPicker()
	{
		// When no entry exceeds mydistance, which happens past the last city, CityNumber keeps its
		// old value.
		for(int i=0;i<Distances.Length;i++)
		{
			if(mydistance<Distances[i])
			{
				CityNumber=i;
				break;
			}

		}
		CalculateRemaining();
	}


	void CalculateRemaining()
	{
		// Distance sign shows every 5 km from 10 km out, then every 2 km, e.g. 15, 10, 8, 6, 4, 2,
		// 0; none once the last city is behind.
		if (Distances [CityNumber] - mydistance >= 10 && ((Distances [CityNumber] - mydistance) % 5) == 0) {
			TabelaObj.SetActive (true);
			cityName.text = Cities [CityNumber];
			cityKM.text = Mathf.FloorToInt (Distances [CityNumber] - mydistance).ToString ();
		} else if (Distances [CityNumber] - mydistance < 10 && Distances [CityNumber] - mydistance >= 0 && ((Distances [CityNumber] - mydistance) % 2) == 0)
		{
			TabelaObj.SetActive (true);
			cityName.text = Cities [CityNumber];
			cityKM.text = Mathf.FloorToInt (Distances [CityNumber] - mydistance).ToString () + " KM";
		} else {
			TabelaObj.SetActive (false);
		}
	}

	void pickNext()
	{
		// Redraws until NextRoad is set and differs from both CurrentRoad and PreviousRoad. The
		// current range must therefore contain such a road.
		while(NextRoad==CurrentRoad || (NextRoad==null  || NextRoad==PreviousRoad))
		{
			NextRoad=Roads[Random.Range(roadfloor,roadceil)];

		}


		NextRoad.transform.position=CurrentRoad.position+Vector3.forward*500;
		// random env kurma
		if(NextRoad.gameObject.GetComponent<RoadEnv>())
		{
			RoadEnv myRoad=NextRoad.gameObject.GetComponent<RoadEnv>();
			// Exactly one Env is left active. A Kaza, when present, appears on 10% of roads;
			// ChangeRoad hides it again once that road becomes previous.
			int x=Random.Range(0,myRoad.Envs.Length);
			for(int i=0;i<myRoad.Envs.Length;i++)
			{
				if(i==x)
					myRoad.Envs[i].SetActive(true);
				else
					myRoad.Envs[i].SetActive(false);
			}

			if(myRoad.Kaza!=null)
			{
				int y=Random.Range(0,100);
				if(y<10)
				{
					myRoad.Kaza.SetActive(true);
					HazardIcon.SetActive(true);
				}
			}

		}

		// random env kurma bitti
		for(int i=0;i<Roads.Length;i++)
		{
			// Only the previous, current and next roads stay active.
			if(CurrentRoad==Roads[i] || NextRoad==Roads[i] || PreviousRoad==Roads[i])
				Roads[i].gameObject.SetActive(true);
			else
				Roads[i].gameObject.SetActive(false);

		}

	}

}
