/*
 * Switches two Gyrophare objects and an optional siren together, either toggling them or forcing a
 * given state; gyro2 and audioSiren may be left unset.
 */
using UnityEngine;

public class GyroManage : MonoBehaviour {

	public bool isActive;
	
	public Gyrophare gyro1;
	public Gyrophare gyro2;
	public Siren audioSiren;

	private ManageGUI myGui;
	
	void Awake() {
		if(GameObject.Find("GuiControl"))
		{
			myGui = (ManageGUI) GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		}
	}
	
	void Start (){
		// Applies the inspector value of isActive so the lights and siren match it from the start.
		SetForceGyro(isActive);
	}
	
	public bool SetGyro (){
		if(!isActive)
		{
			gyro1.SetActive(true);
			if(gyro2)
				gyro2.SetActive(true);
			if(audioSiren)
				audioSiren.Play();
		}
		else
		{
			gyro1.SetActive(false);
			if(gyro2)
				gyro2.SetActive(false);
			if(audioSiren)
				audioSiren.Stop();
		}
		isActive = !isActive;
		return isActive;
	}

	public void  SetForceGyro (bool onoff){
		if(gyro1==null)
			return;
		// The GUI break texture is refreshed with the opposite of the new state, and only when a
		// GuiControl object was found in Awake.
		if(myGui)
			myGui.RefreshBreakTexture(!onoff);
		gyro1.SetActive(onoff);
		if(gyro2)
			gyro2.SetActive(onoff);
		if(audioSiren)
		{
			if(onoff)
				audioSiren.Play();
			else
				audioSiren.Stop();
		}
		isActive = onoff;
	}
}
