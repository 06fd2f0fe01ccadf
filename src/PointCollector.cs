using UnityEngine;

/// <summary>
/// Counts a dangerous pass each time the player overtakes an active traffic car closer to it
/// sideways than PassDistance: "Pass" goes up by one and PassPoint points are earned. A car that
/// the player's car collides with is no pass.
/// </summary>
public class PointCollector : MonoBehaviour {

	public float PassDistance = 3;
	public int PassPoint = 10;
	public int totalPoint;
	RoadEngine rengine;
	Transform player;
	float[] lastAhead;
	GameObject hitCar;

	void Start () {
		rengine = GameObject.Find("RoadEngine").GetComponent<RoadEngine>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		lastAhead = new float[rengine.TrafficCars.Length];
	}

	void Update () {
		for (int i = 0; i < rengine.TrafficCars.Length; i++)
		{
			if (!rengine.TrafficCars[i].activeInHierarchy)
			{
				lastAhead[i] = 0;
				continue;
			}
			// The car's body (child 0) carries its lane offset.
			Vector3 rel = player.InverseTransformPoint(rengine.TrafficCars[i].transform.GetChild(0).position);
			// A pass is the car going from just ahead to behind; a jump of the road or a recycled
			// car moves it further than that in one frame.
			if (lastAhead[i] > 0 && lastAhead[i] < PassDistance && rel.z <= 0 && Mathf.Abs(rel.x) < PassDistance && rengine.TrafficCars[i] != hitCar)
			{
				PlayerPrefs.SetInt("Pass", PlayerPrefs.GetInt("Pass") + 1);
				totalPoint += PassPoint;
				PlayerPrefs.SetInt("PointTotal", PlayerPrefs.GetInt("PointTotal") + PassPoint);
				PlayerPrefs.SetInt("Budget", PlayerPrefs.GetInt("Budget") + PassPoint);
			}
			if (rel.z <= 0 && rengine.TrafficCars[i] == hitCar)
				hitCar = null;
			lastAhead[i] = rel.z;
		}
	}

	/// <summary>Told by the player's car what it has hit; that car's overtake is not counted.</summary>
	public void Collided(GameObject car)
	{
		hitCar = car;
	}
}
