/*
 * Runs a fog transition between a daytime and a sunset skybox, driven by repeated FogPosiibilty
 * calls. Each call moves CurrentBlend by 0.2 and enables the component, and Update eases
 * lerpingFloat toward it at 0.2 per second, disabling itself on arrival. While changing is set, a
 * fogging phase thickens fog over the current skybox until the blend reaches 1 and then swaps
 * skyboxes. A clearing phase then thins the fog over the other skybox as the blend falls to 0,
 * after which sunset flips and changing ends.
 */
using UnityEngine;

public class FogChanger : MonoBehaviour {

public bool fogging;
public bool changing;
public bool sunset;
public Color daycolor;
public Color sunsetcolor;
public Color FogColor;
public float CurrentBlend;
public Material Sunset;
public Material Daytime;
	
public Color sunclear;
public Color sunsunset;
public Light sun;
private float lerpingFloat;

	void Start(){
		Daytime.SetFloat("_Blend", 0.0f);
		Sunset.SetFloat("_Blend", 0.0f);
		RenderSettings.fogColor = daycolor;
		RenderSettings.fogEndDistance = 350;
		sunset = true;
		this.enabled = false;
	}

	void Update(){
		// E.g. one call from 0 sets the target to 0.2, which is reached after one second.
		lerpingFloat = Mathf.MoveTowards(lerpingFloat,CurrentBlend,Time.deltaTime/5f);

		if(changing){
			if(sunset){
				if(fogging){
					Daytime.SetFloat("_Blend", lerpingFloat);
					RenderSettings.fogColor = Color.Lerp(daycolor, FogColor , lerpingFloat);
					RenderSettings.fogEndDistance = Mathf.Lerp(350,50,lerpingFloat);
					
					// Fully fogged: swap to the sunset skybox while the fog hides it, and begin
					// the clearing phase.
					if(lerpingFloat >= 1){				
						lerpingFloat = 1;	
						fogging = false;		
						Sunset.SetFloat("_Blend", lerpingFloat);
						RenderSettings.skybox = Sunset;
					}
				}
				else{
					Sunset.SetFloat("_Blend", lerpingFloat);
					RenderSettings.fogColor = Color.Lerp(sunsetcolor, FogColor , lerpingFloat);
					RenderSettings.fogEndDistance = Mathf.Lerp(350,50,lerpingFloat);		
					// As the fog clears, the sun moves to its sunset tint, reaching it at blend 0.
					sun.color = Color.Lerp(sunsunset,sunclear , lerpingFloat);
					if(lerpingFloat <= 0){
						lerpingFloat = 0;	
						Sunset.SetFloat("_Blend", lerpingFloat);
						sunset = false;
						changing = false;
					}

				}
			}	
			else{
				if(fogging){
					Sunset.SetFloat("_Blend", lerpingFloat);
					RenderSettings.fogColor = Color.Lerp(sunsetcolor, FogColor , lerpingFloat);
					RenderSettings.fogEndDistance = Mathf.Lerp(350,50,lerpingFloat);	
					// While fogging over the sunset sky, the sun moves to its clear tint, reaching
					// it at full fog.
					sun.color = Color.Lerp(sunsunset,sunclear , lerpingFloat);
					
					if(lerpingFloat >= 1){				
						lerpingFloat = 1;	
						fogging = false;		
						Daytime.SetFloat("_Blend", lerpingFloat);
						RenderSettings.skybox = Daytime;
					}	
				}
				else{
					Daytime.SetFloat("_Blend", lerpingFloat);
					RenderSettings.fogColor = Color.Lerp(daycolor, FogColor , lerpingFloat);
					RenderSettings.fogEndDistance = Mathf.Lerp(350,50,lerpingFloat);

					if(lerpingFloat <= 0){
						lerpingFloat = 0;	
						Daytime.SetFloat("_Blend", lerpingFloat);
						sunset = true;
						changing = false;
					}

				}
			}
		}
		
		// MoveTowards lands exactly on its target, so this equality is reached.
		if(lerpingFloat == CurrentBlend){
			this.enabled = false;
		}

	}

	public void FogPosiibilty(){

		if(changing){
			if(sunset){
				if(fogging){
					// Steps are clamped to 0..1, and their direction follows fogging, which Update
					// clears at full fog. When changing is false the target stays put, but the
					// component is still enabled.
					CurrentBlend += 0.2f;
					if(CurrentBlend >= 1){
						CurrentBlend = 1;
					}
				}
				else{
					CurrentBlend -= 0.2f;
					if(CurrentBlend <= 0){
						CurrentBlend = 0;
					}
				}
			}
			else{
				if(fogging){
					CurrentBlend += 0.2f;
					if(CurrentBlend >= 1){
						CurrentBlend = 1;
					}
				}
				else{
					CurrentBlend -= 0.2f;
					if(CurrentBlend <= 0){
						CurrentBlend = 0;
					}
				}
			}

		}
		this.enabled = true;
	}

}
