/*
 * Converts a 1-based mission level into its scaled XP reward and an "XP"-suffixed string, looking
 * up ManageMission on the object named Missions and caching it statically.
 */
using UnityEngine;

public class XPManager : MonoBehaviour {
	
	public static ManageMission cachedManageMission;
	
	public static int defaultXPMultiplier = 10;
	
	public static string getFormattedXPStringForValue(int inValue)
	{
		return inValue + getXPUnits(inValue);
	}
	
	public static string getFormattedXPStringForLevel(int inLevel)
	{
		return getFormattedXPStringForValue(getXPForLevel(inLevel));
	}

	public static string getXPUnits(int inQuantity)
	{
		return (inQuantity == 1 ? "XP" : "XP");
	}
	
	public static int getXPForLevel(int inLevel)
	{
		// get index reference
		if(cachedManageMission == null)
		{
			// Without a Missions object, 0 is returned and nothing is cached, so later calls
			// search again.
			GameObject missionsObject = GameObject.Find("Missions");
			if(missionsObject == null)
			{
				// we're on a menu level
				return 0;
			}
			cachedManageMission = missionsObject.GetComponent<ManageMission>();
			if(cachedManageMission == null)
			{
				Debug.LogError("There was a problem finding the ManageMission object");
			}
		}
		
		// Level 1 reads allMission[0]; levels below 1 or past the array length give 0.
		if(inLevel >= 1 && inLevel <= cachedManageMission.allMission.Length)
		{
			return cachedManageMission.allMission[inLevel - 1].getScaledXP();
		}
		return 0;
	}
}
