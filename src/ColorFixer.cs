/*
 * Fades fog colour, sun colour and skybox atmosphere thickness toward the set chosen by the
 * current city number, and disables itself once all three match exactly.
 */
using UnityEngine;

public class ColorFixer : MonoBehaviour {

	public RoadEngine myRoadEngine;

	public bool fogCheck;
	public bool SkyCheck;
	public bool SunCheck;
	
	public float[] skyvalues;
 	public Color[] FogColor;
	public Color[] SunColor;
	public Material SKyMat;
	public Light sun;
	
	public int ColorVal;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// City number modulo 5 picks the index, so each array needs at least five entries; while
		// disabled, this component does not follow later city changes.
		ColorVal = myRoadEngine.CityNumber % 5;
		
		if(RenderSettings.fogColor != FogColor[ColorVal]){
			fogCheck = false;
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, FogColor[ColorVal], Time.deltaTime);
		}
		else{
			fogCheck = true;
		}
		
		if(sun.color != SunColor[ColorVal]){
			SunCheck = false;
			sun.color = Color.Lerp(sun.color, SunColor[ColorVal], Time.deltaTime);
		}
		else{
			SunCheck = true;
		}
		
		if(SKyMat.GetFloat("_AtmosphereThickness") != skyvalues[ColorVal]){
			SkyCheck = false;
			float thickness = SKyMat.GetFloat("_AtmosphereThickness");
			// Thickness moves at one unit per second, while the colours lerp by deltaTime each
			// frame and close in gradually.
			thickness = Mathf.MoveTowards(thickness,skyvalues[ColorVal],Time.deltaTime);
			SKyMat.SetFloat("_AtmosphereThickness",thickness);
		}
		else{
			SkyCheck = true;
		}
		
		if(SkyCheck && fogCheck && SunCheck){
			enabled = false;
		}
		
	}
}
