/*
 * Drives a flashing light bar. Each frame, Update advances a phase and sets the red, white and
 * blue flare pairs to sine waves a quarter and a half cycle apart, each swinging between 0 and
 * MaxBright. SetActive switches the flares and the component itself on or off together, so a
 * switched-off bar also stops updating.
 */
using UnityEngine;

public class Gyrophare : MonoBehaviour {
	
	public LensFlare blue;
	public LensFlare red;
	public LensFlare white;
	
	public LensFlare blue2;
	public LensFlare red2;
	public LensFlare white2;	
	
	public bool isActive;
	
	private float time;
	public float MaxBright=6;
	
	// Use this for initialization
	void Awake () {
		time = 0f;
	}
	
	public void SetActive(bool yes)
	{
		if (this == null)
			return;
		isActive = yes;
		enabled =isActive;
		
		if (blue)
			blue.enabled = yes;
		if (red)
			red.enabled = yes;
		if (white)
			white.enabled = yes;
		
		
		if (blue2)
			blue2.enabled = yes;
		if (red2)
			red2.enabled = yes;
		if (white2)
			white2.enabled = yes;
	}
	
	// Update is called once per frame
	void Update () {
		
		float Freqx = 15f;
	
		time += Time.deltaTime*Freqx;
		
		
		// With MaxBright 6, range is 3, so each brightness is 3 + 3·sin(phase) and swings from 0
		// to 6.
		float range =  MaxBright/2f;
		float flareBrightness;	
	
		flareBrightness = range + range*Mathf.Sin(time);
		if (red)
			red.brightness = flareBrightness;
		if (red2)
			red2.brightness = flareBrightness;
		
	
		flareBrightness = range + range*Mathf.Sin(time + Mathf.PI/2f);
		if (white)
			white.brightness = flareBrightness;
		if (white2)
			white2.brightness = flareBrightness;
		
		flareBrightness = range + range*Mathf.Sin(time + Mathf.PI);
		if (blue)
			blue.brightness = flareBrightness;	
		if (blue2)
			blue2.brightness = flareBrightness;
	}
}
