/*
 * Sways a renderer's texture offset. On each counted frame the phase on each axis advances by
 * Speed times deltaTime and wraps to 0 past Config.TwoPi, and the offset becomes cos(phase) times
 * Amplitude.
 */
using UnityEngine;

public class TextureAnimatorLac : MonoBehaviour 
{
	
	public Vector2 Speed;
	public Vector2 Amplitude;
	public int frameSkip;
	
	int frameCounter;
	Vector2 curPos=Vector2.zero;
	Vector2 curCount=Vector2.zero;	
	
	Material _material;
	
	
	void Start()
	{
		renderer.sharedMaterial.mainTextureOffset=Vector2.zero;
		_material=renderer.material;
	}

	void Update () 
	{
		frameCounter ++;

		if(frameSkip>0)
		{
			// With frameSkip N, only every Nth frame advances, using that frame's deltaTime alone.
			if(frameCounter<frameSkip)
				return;
			
			frameCounter=0;
		}

	
		curCount.x+=Time.deltaTime*Speed.x;
		
		if(curCount.x>Config.TwoPi)
			curCount.x=0;

		curCount.y+=Time.deltaTime*Speed.y;
		
		if(curCount.y>Config.TwoPi)
			curCount.y=0;
		
		curPos.x=Mathf.Cos(curCount.x)*Amplitude.x;
		curPos.y=Mathf.Cos(curCount.y)*Amplitude.y;		

		_material.mainTextureOffset=curPos;
	}
}
