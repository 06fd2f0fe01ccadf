/*
 * Holds a road segment's alternative environment objects and optional Kaza, which RoadEngine
 * toggles.
 */
using UnityEngine;


public class RoadEnv : MonoBehaviour {
	
	public GameObject[] Envs;
	public GameObject Kaza;

}
