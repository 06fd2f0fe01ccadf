/*
 * Counts solid colliders of AI cars or the player in the zone to the car's right, one per
 * collider; AIC.ChangeLane moves over only while this count is zero.
 */
using UnityEngine;

public class AiRightTrigger : MonoBehaviour {

	public int carCount;

	void OnTriggerEnter(Collider other){
		if(!other.isTrigger){
			if(other.transform.root.gameObject.GetComponent<AIC>() || other.transform.root.gameObject.GetComponent<PathFollover>()){
				carCount++;
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if(!other.isTrigger){
			if(other.transform.root.gameObject.GetComponent<AIC>() || other.transform.root.gameObject.GetComponent<PathFollover>()){
				carCount--;
			}
		}
		
	}
}
