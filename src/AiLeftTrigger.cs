/*
 * Counts solid colliders of AI cars or the player inside this side zone; a car with several
 * colliders adds one per collider and removes one as each leaves.
 */
using UnityEngine;

public class AiLeftTrigger : MonoBehaviour {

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
