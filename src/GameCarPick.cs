/*
 * Activates the car whose index was saved as CurrentCar, or the first car when nothing is saved.
 */
using UnityEngine;

public class GameCarPick : MonoBehaviour {

	public GameObject[] Cars;

	void Start () {
		Cars[PlayerPrefs.GetInt("CurrentCar")].SetActive(true);
	}	
}
