/*
 * Every speedChangeTime seconds, sets the sibling CarControl's maxSpeed to the value read at Start
 * times a fresh random factor.
 */
using UnityEngine;

public class MaxSpeedModifier : MonoBehaviour
{

	[Header("Public Members")]

	public float speedChangeTime=4;

	public float randomRange=0.2f;


	[Header("Debug (Readonly)")]

	public CarControl myCarControl;

	public float speedChangeTimer;
	public float originalSpeed;



	void Start ()
	{
		myCarControl=GetComponent<CarControl>();

		speedChangeTimer=speedChangeTime;

		originalSpeed=myCarControl.maxSpeed;

		Debug.Log("setting original speed "+originalSpeed);

	}

	void Update ()
	{
		speedChangeTimer-=Time.deltaTime;

		if(speedChangeTimer<=0)
		{
			speedChangeTimer=speedChangeTime;

			// With randomRange 0.2 the factor lies in 0.8 to 1.2, so an original 100 becomes 80 to
			// 120; scaling always starts from originalSpeed, so changes never compound.
			float speedMaxMod=Random.Range(1-randomRange,1+randomRange);

			myCarControl.maxSpeed=originalSpeed*speedMaxMod;
		}



	}
}
