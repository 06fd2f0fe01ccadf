using UnityEngine;

/// <summary>
/// The sunroof icon's button: opens or closes the roof of the car on show, a SunRoof or a BMWRoof.
/// </summary>
public class SunroofControl : MonoBehaviour {

	public SunRoof mySunRoof;
	public BMWRoof bmwroofer;

	public void ToggleRoof () {
		// ChangeCar sets only the one the car on show has, so the other may belong to a hidden car.
		if (mySunRoof && mySunRoof.gameObject.activeInHierarchy)
		{
			mySunRoof.ToggleRoof();
		}
		else if (bmwroofer && bmwroofer.gameObject.activeInHierarchy)
		{
			bmwroofer.ToggleRoof();
		}
	}
}
