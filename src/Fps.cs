/*
 * Counts frames per wall-clock second and uses the counts to switch the Config.LOW_FPS flags.
 * Once, after triggerTime seconds, it lowers the quality setting if the average is under 30. A
 * debug overlay shows the flags and the last count.
 */
using UnityEngine;

public class Fps : MonoBehaviour {
	
	private float lastTime;
	public static int nbFPS;
	public static int currentFPS;
	
	public static float triggerTime = 2;
	private bool setLowQuality;
	private int countLowFps;

	public static float totalUpTime;
	public static float totalFrames;
	
	void  Start (){
		countLowFps = 0;
		lastTime = Time.time;
		nbFPS = 0;
	}

	void  Update (){
		// currentFPS is incremented only on frames where the second has not yet elapsed, so the
		// frame that closes a second is not counted.
		if(Time.time-lastTime>=1.0)
		{
			if(Config.LOW_FPS && currentFPS>=Config.constLowFps1 && !Config.forceLOWFPS)
			{
				// countLowFps is not reset when neither branch applies, so the four qualifying
				// seconds needed to flip LOW_FPS need not be consecutive.
				countLowFps ++;
				if(countLowFps>3)
				{
					countLowFps = 0;
					Config.LOW_FPS = false;
				}
			}
			else if(!Config.LOW_FPS && currentFPS<Config.constLowFps1)
			{
				countLowFps ++;
				if(countLowFps>3)
				{
					countLowFps = 0;
					if(currentFPS<=Config.constLowFps2)
						Config.VERY_LOW_FPS = true;
					Config.LOW_FPS = true;
				}
			}
			
			lastTime = Time.time;
			nbFPS = currentFPS;
			currentFPS = 0;
			
			totalFrames += nbFPS;
			totalUpTime ++;
			if(totalUpTime>=triggerTime  && !setLowQuality)
			{
				setLowQuality = true;
				// With the default triggerTime of 2, seconds of 50 and 20 frames average 35 and
				// quality stays; 40 and 15 average 27.5, so quality drops to -1 and is saved to
				// PlayerPrefs.
				float averageFramerate = (totalFrames / totalUpTime);
				if(averageFramerate<30)
				{
					Debug.Log ("Average framerate is low (" + averageFramerate + ")... Dropping Quality");
					Config.Quality = -1;
					ManageQuality.lastInstance.SetQuality(-1);
					PlayerPrefs.SetInt("quality", Config.Quality);
					PlayerPrefs.Save();
				}
				else
				{
					Debug.Log ("Average framerate is " + averageFramerate + "... rock on!");
				}
			}
		}
		else
			currentFPS++;
	}

	void  OnGUI (){
		if(!Config.DEBUG)
			return;
		GUI.skin = Config.guiskin;
		GUI.skin.GetStyle("Label").fontSize = Mathf.RoundToInt(10 * Config.WidthRatio);
		GUI.Box(new Rect(Screen.width-160*Config.WidthRatio,Screen.height-25*Config.HeightRatio,160*Config.WidthRatio,25*Config.HeightRatio),string.Empty);
		GUI.Label(new Rect(Screen.width-160*Config.WidthRatio,Screen.height-25*Config.HeightRatio,160*Config.WidthRatio,25*Config.HeightRatio),"LowFps : " + Config.LOW_FPS + " - " + nbFPS,"Label");
		GUI.Label(new Rect(Screen.width-160*Config.WidthRatio,Screen.height-45*Config.HeightRatio,160*Config.WidthRatio,25*Config.HeightRatio),"Step : " + Config.Step + " - MStep : " + Config.MissionStep,"Label");
	}
}
