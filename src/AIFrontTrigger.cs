/*
 * Watches the zone in front of an AI car and brakes it for a car ahead, the player or an accident
 * zone, then accelerates back to its start speed once all three are gone. Start registers this
 * trigger as the parent's ug, which JumpForward uses to clear this state.
 */
using UnityEngine;

public class AIFrontTrigger : MonoBehaviour {


	AIC AiCar;
	AIC myPar;
	public PathFollover Player;

	public bool HaveAiInFront;
	public bool HavePlayerInFront;
	public bool HaveAccidentInFront;

	bool stoping;


	void Start () {
		myPar = transform.root.GetComponent<AIC>();
		myPar.ug = this;
	}

	void Update(){
	   	// Brakes at 56 units per second but recovers at only 3, clamping to zero or startSpeed on
	   	// the frame after crossing.
	   	if(stoping){
			if(myPar.speed > 0){
				myPar.speed -= Time.deltaTime * 56;
			}
			else{
				myPar.speed = 0;
			}
		}
		else{
			if(myPar.speed < myPar.startSpeed){
				myPar.speed += Time.deltaTime * 3;
			}
			else{
				myPar.speed = myPar.startSpeed;
			}
		}

	}


	public void CLR(){
		HaveAccidentInFront = false;
		HaveAiInFront = false;
		HavePlayerInFront = false;
		stoping = false;
	}

	void OnTriggerEnter(Collider other){
		// A solid collider of another AI car counts only if that car is further along the same
		// road or already on the next one; that car is then asked to pull aside.
		if(!other.isTrigger && other.transform.parent != null && other.transform.root.gameObject.GetComponent<AIC>()){
			AIC car = other.transform.root.gameObject.GetComponent<AIC>();
			if((car.myRoad == myPar.myRoad && car.percent > myPar.percent) || (car.myRoad == myPar.rengine.NextRoad)){
				AiCar = car;
				HaveAiInFront = true;
				stoping = true;
				AiCar.Cekil();
			}
		}
		if(other.gameObject.GetComponent<PathFollover>()){
			stoping = true;
			HavePlayerInFront = true;
		}
		
		if(other.gameObject.tag == "AccidentZone"){
			stoping = true;
			HaveAccidentInFront = true;
		}
	}
	void OnTriggerExit(Collider other){
		// Only the remembered car releases the brake, and only if no player or accident is still
		// ahead.
		if(!other.isTrigger && other.transform.parent != null && AiCar == other.transform.root.gameObject.GetComponent<AIC>()){
			AiCar = null;
			HaveAiInFront = false;	
			if(!HaveAccidentInFront && !HavePlayerInFront){
				stoping = false;
			}
		}
		if(other.gameObject.GetComponent<PathFollover>()){
			HavePlayerInFront = false;	
			if(!HaveAccidentInFront && !HaveAiInFront){
				stoping = false;
			}
		}
		if(other.gameObject.tag == "AccidentZone"){
			HaveAccidentInFront = false;
			if(!HavePlayerInFront && !HaveAiInFront){
				stoping = false;
			}
		}
	}


}
