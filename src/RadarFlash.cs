/*
 * Acts as a speed-camera flash. When the Player car drives faster than 32 within 80 units,
 * activeFlash plays the sound and ramps the white flare up and back down. A new flash is allowed
 * only 6 seconds after the last one, and never while Config.refreshObjectQuality is set.
 */
using UnityEngine;

public class RadarFlash : MonoBehaviour {
	
	public LensFlare white;
	

	
	private CarPhysics myCar;
	private Transform thisTransform;
	private Transform myPlayer;
	
	

	
	
	
	private float timeFlash = 0;
	
	
	public float maxBright = 15;
	
	public bool enableFlash = false;
	
	
	private float lastTimeFlash = 6;
	
	private int sensFlash = 1;
	
	// Use this for initialization
	void Start () {
		
		myCar = GameObject.Find("Player").GetComponent<CarPhysics>();
		myPlayer = myCar.transform;
		thisTransform = transform;
		
	
		// Starting at -1000 lets the very first pass get through the 6-second cooldown.
		lastTimeFlash = -1000f;
	}
	
	

	
	// Update is called once per frame
	void Update () {
		
		if(enableFlash)
		{
			
			// timeFlash climbs at 10 per second until it passes 1.5, about 0.15 s, then falls
			// back. Clamp01 holds the brightness at maxBright while timeFlash is above 1. The
			// flash ends once the value drops below 0.
			timeFlash += Time.deltaTime*10f*sensFlash;
			
			if(timeFlash > 1.5f){
				sensFlash = -1;
			}else if(timeFlash < 0)
			{
				enableFlash = false;
			}
			
		
			float brightness = maxBright*Mathf.Clamp01(timeFlash);
			white.brightness = brightness;
			
			
			
			
		}
		
		
		if(Time.time-lastTimeFlash < 6)return;
		
		if(Config.refreshObjectQuality)return;
		
		// flash here?
		if(myCar.Speed > 32)
		{
			float distance = Utils.DistanceFast ( myPlayer.position, thisTransform.position);
			if(distance < 80)
			{
				activeFlash();	
			}
		}
	}
	
	public void activeFlash()
	{
		
		lastTimeFlash = Time.time;
		
		enableFlash  =true;
		sensFlash = 1;
		timeFlash = 0;
		
		audio.Play();
		
	}
}
