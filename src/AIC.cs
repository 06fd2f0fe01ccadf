/*
 * Drives one AI traffic car along the road paths supplied by RoadEngine using iTween path
 * percentages: the root moves along the path while a child object carries the sideways lane
 * offset. Start snaps onto the current road and picks a speed and a lane. Each Update advances
 * along the path, hops to the next road at the end, and respawns ahead through JumpForward once
 * its road falls behind or is disabled. The sibling AIFrontTrigger brakes this car by lowering
 * speed and calls Cekil on the car ahead, which then moves one lane toward the positive offset
 * side if AiRightTrigger reports it clear, or turns on hazards.
 */
using UnityEngine;
using System.Collections;

public class AIC : MonoBehaviour {
	
	[HideInInspector]
	public GetPath myRoad;
	public Transform[] Path;

	public PathFollover pl;

	//Engine Variables
	public float percent;
	public float speed;
	public float startSpeed;
	/// <summary>
	/// Scales each path step: 1 moves normally, 0 holds the car at the end of the next road until
	/// the road engine advances.
	/// </summary>
	private float SpeedMtp;
	
	//Driving Stuff Variables
	public RoadEngine rengine;
	public float LaneOffset;
	/// <summary>
	/// Target sideways offset of the child; LaneOffset eases toward it only while changingLane is
	/// set and is copied directly otherwise.
	/// </summary>
	private float desiredSideOffset;
	private bool changingLane;
	public AiRightTrigger myRight;
	public TrafficSignal RightSignal;
	public TrafficSignal LeftSignal;
	/// <summary>
	/// Seconds of hazard lights left; while above zero, Cekil ignores new requests.
	/// </summary>
	private float hazardtimer;

	public Material bodyColor;
	public float[] SpeedLimits;
	public TextMesh myPlate;

	float pathLength;
	float percentsPerSecond;
	Transform CarChildObject;
	int currentLane;

	void Start () {
		CarChildObject = transform.GetChild(0).transform;
		rengine = GameObject.Find("RoadEngine").GetComponent<RoadEngine>();
		pl = GameObject.FindGameObjectWithTag("Player").GetComponent<PathFollover>();
		myRoad = rengine.CurrentRoad.GetComponent<GetPath>();
		Path = myRoad.Path;
	
		pathLength = iTween.PathLength(Path);

		// Starts from the nearest sampled point rather than from 0.
		FindClosestPercent();

		speed = Random.RandomRange(SpeedLimits[0],SpeedLimits[1]);
		startSpeed = speed;
		// Fixed from the starting speed and the first road's length, yet Engine rescales each step
		// by the measured ground speed, so later roads and speed changes still come out in world
		// units.
		percentsPerSecond = speed / pathLength;

		OffsetCalculate(myRoad.laner);
		SpeedMtp = 1;

	}

	/// <summary>
	/// Looks one step ahead, measures how far that point is from the car, and scales the step so
	/// the car covers about speed*deltaTime world units however unevenly percent maps to distance.
	/// E.g. speed 20 at deltaTime 0.05 wants 1 unit; if the lookahead point is 2 units away, the
	/// measured speed is 40, the ratio is 0.5 and half the step is taken. A speed of 0 gives no
	/// movement.
	/// </summary>
	void Engine(){
		float deltaPercent = percentsPerSecond * Time.deltaTime; 
		
		Vector3 nextPositionAtDesireSpeed = iTween.PointOnPath(Path, percent + deltaPercent);
		float differenceToSpeed = Vector3.Magnitude(nextPositionAtDesireSpeed - transform.position); 
		float currentSpeed = differenceToSpeed / Time.deltaTime;
		float speedRatio = speed / currentSpeed;
		
		percent += (deltaPercent * speedRatio * SpeedMtp);
		iTween.PutOnPath(gameObject, Path, percent);
		// Faces a point 0.01 further along the path.
		transform.LookAt( iTween.PointOnPath(Path,percent + 0.01f));   	
	}

	void Update(){
		// Engine divides by deltaTime, so it is skipped while time is paused.
		if(Time.deltaTime != 0){
			Engine();
		}

		//PathShifting

		if (percent >= 1) {
			// End of the current road reached: continue from the start of the next one.
			if(myRoad.transform == rengine.CurrentRoad){		
				myRoad = rengine.NextRoad.GetComponent<GetPath>();
				Path = myRoad.Path;
				pathLength = iTween.PathLength(Path);
				percent =0;
				SpeedMtp = 1;
			}
			else if(myRoad.transform == rengine.NextRoad){
				// Already at the end of the next road: wait until the road engine advances and
				// this road becomes the current one, which the branch above then handles.
				SpeedMtp = 0;
			}
		}
		else if(myRoad.transform == rengine.PreviousRoad || !myRoad.gameObject.activeInHierarchy){
			JumpForward();
		}

		//Lane Changing

		if(!changingLane){
			LaneOffset = desiredSideOffset;
		}
		else{
			if(LaneOffset != desiredSideOffset){
				// Slides 1.5 units per second toward the target lane.
				LaneOffset = Mathf.MoveTowards(LaneOffset,desiredSideOffset,Time.deltaTime * 1.5f);
			}
			else{
				// Lane reached: stop the signal and restore the child collider that Cekil turned
				// off.
				changingLane = false;
				RightSignal.Work = false;
				if(!transform.GetChild(0).GetComponent<SphereCollider>().enabled){
					transform.GetChild(0).GetComponent<SphereCollider>().enabled = true;
				}
			}
		}

		CarChildObject.transform.localPosition = new Vector3(LaneOffset,0,0);

	
		if(hazardtimer > 0){
			hazardtimer -= Time.deltaTime;
			// With the 4 seconds set by Hazards, the lights go off after about 3.5 seconds, while
			// Cekil stays blocked until the timer reaches zero.
			if(hazardtimer < 0.5f){
				RightSignal.Work = false;
				LeftSignal.Work = false;
				
				if(!transform.GetChild(0).GetComponent<SphereCollider>().enabled){
					transform.GetChild(0).GetComponent<SphereCollider>().enabled = true;
				}
				
			}
		}
	}


	//Jump at next road that at the front of this road
	public void JumpForward(){
		// Makes the recycled car look new: a plate of a code from 10 to 79, two letters and a
		// number from 100 to 998, since the upper bound of integer Random.Range is exclusive.
		if(myPlate){	
			int cityCode = Random.Range(10,80);
			string[] alphabet = new string[]{"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};
			string harfler = alphabet[Random.Range(0,alphabet.Length)] + alphabet[Random.Range(0,alphabet.Length)];
			int ozel = Random.Range(100,999);
			
			myPlate.text = cityCode.ToString() + " " + harfler + " "+ ozel.ToString();
		}
		myRoad = rengine.NextRoad.GetComponent<GetPath>();
		Path = myRoad.Path;
		pathLength = iTween.PathLength(Path);
		// Places the car partway along the next road, then gives it a random fully saturated
		// colour with brightness from 0.5 to 1.
		percent = Random.Range(0.25f,0.625f);
		if(bodyColor != null){
			bodyColor.color = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);	
		}
		// Clears the front trigger so braking state from the old position does not carry over.
		ug.CLR();
		StartCoroutine(seritDegis());		
	}

	IEnumerator seritDegis(){
		// Waits for the end of the frame, then picks a random lane for the new road's lane count.
		yield return new WaitForEndOfFrame();
		OffsetCalculate(myRoad.laner);
	}

	//When car in front of this Car----------------------

	public AIFrontTrigger ug;

	/// <summary>
	/// Called by the front trigger of a car behind. Turns off the child sphere collider, then moves
	/// up one lane index if the road has one, e.g. lane 1 of 3 moves to lane 2, while lane 2 of 3
	/// turns on hazards instead. Does nothing while a lane change or hazards are running.
	/// </summary>
	public void Cekil(){
		if(!changingLane && hazardtimer <= 0){
		
			if(transform.GetChild(0).GetComponent<SphereCollider>().enabled){
				transform.GetChild(0).GetComponent<SphereCollider>().enabled = false;
			}

			if(myRoad.laner == 4 && currentLane < 3){
				ChangeLane();
			}
			else if(myRoad.laner == 3 && currentLane < 2){
				ChangeLane();
			}
			else if(myRoad.laner == 2 && currentLane < 1){
				ChangeLane();
			}
			else{
				Hazards();
			}
		}

	}

	void Hazards(){
		hazardtimer = 4;
		RightSignal.Work = true;
		LeftSignal.Work = true;
		RightSignal.enabled = true;
		LeftSignal.enabled = true;
	}

	void ChangeLane(){
		// Moves over only when the right-side trigger counts no cars; otherwise it falls back to
		// hazards.
		if(myRight.carCount == 0){		
			changingLane = true;
			laneoffseter(currentLane + 1 , myRoad.laner);
			RightSignal.Work = true;
			RightSignal.enabled = true;		
		}
		else{
			Hazards();
		}
	}




	//Find closest point on the path
	public void FindClosestPercent(){
		// Checks 20 evenly spaced percents (0, 0.05, ... about 0.95) and keeps the closest, so the
		// start is accurate only to about 5% of the path.
		float minDistance = Mathf.Infinity; 
		float newPercent = 0; 
		for (float i = 0; i < 1; i += 0.05f){
			if (Vector3.Distance(transform.position, iTween.PointOnPath(Path, i)) < minDistance){
				minDistance = Vector3.Distance(transform.position, iTween.PointOnPath(Path, i));
				newPercent = i;
			} 
		}
		percent = newPercent;	
	}


	/// <summary>
	/// Maps lane index zar and lane count x to the child's sideways offset, with lane 0 the most
	/// negative; e.g. lane 2 of 3 gives 3.4. Pairs outside these tables leave the offset unchanged
	/// but still record the lane.
	/// </summary>
	void laneoffseter(int zar , int x){
		
		if(x == 4){
			if(zar == 0){
				desiredSideOffset = -5.15f;
			}		
			else if(zar == 1){
				desiredSideOffset = -1.6f;
			}
			else if(zar == 2){
				desiredSideOffset = 1.6f;
			}
			else if(zar == 3){
				desiredSideOffset = 5.15f;
			}
		}
		else if(x == 3){
			if(zar == 0){
				desiredSideOffset = -3.4f;
			}
			else if(zar == 1){
				desiredSideOffset = 0;
			}
			else if(zar == 2){
				desiredSideOffset = 3.4f;
			}
		}
		else if(x == 2){
			if(zar == 0){
				desiredSideOffset = -1.7f;
			}	
			else if(zar == 1){
				desiredSideOffset = 1.7f;
			}
		}
		currentLane = zar;
  }


	//On Jump Offset Calculate

	public void OffsetCalculate(int x){
	   
		// Picks a random lane from 0 to x-1 for a road of 2, 3 or 4 lanes; any other count changes
		// nothing.
		if(x == 4){
			int zar = Random.Range(0,4);
			laneoffseter(zar,x);
		}
		else if(x==3){
			int zar = Random.Range(0,3);
			laneoffseter(zar,x);
		}
		else if(x==2){
			int zar = Random.Range(0,2);
			laneoffseter(zar,x);
		}

	}
}
