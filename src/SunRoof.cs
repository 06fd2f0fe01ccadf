using UnityEngine;

/// <summary>
/// Sliding sunroof: the glass moves between its closed and open positions a quarter unit per
/// second. A toggle while it moves is ignored.
/// </summary>
public class SunRoof : MonoBehaviour {

	public bool Open;
	public bool Opening, Closing;
	public Transform Glass;
	public Transform GlassOpenPos, GlassClosedPos;

	public void ToggleRoof () {
		if (!Opening && !Closing)
		{
			if (Open)
			{
				Closing = true;
			}
			else
			{
				Opening = true;
			}
		}
	}

	void Update () {
		if (Opening || Closing)
		{
			Transform target = Opening ? GlassOpenPos : GlassClosedPos;
			if (Glass.localPosition != target.localPosition)
			{
				Glass.localPosition = Vector3.MoveTowards(Glass.localPosition, target.localPosition, Time.deltaTime / 4);
			}
			else
			{
				Open = Opening;
				Opening = false;
				Closing = false;
			}
		}
	}
}
