/*
 * Holds a car's display stats, colour material and unlock requirements. getCarDetails loads the
 * prefab at carModel/Car plus the number given and returns its CarInfo.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {

	//INFO CAR
	public string ID = string.Empty;
	[Header("INFO")]
	public string Name = string.Empty;
	public float Acc100 = 50;//from 0-100
	public float Speed100 = 50;//from 0-100
	public float Hand100 = 50;//from 0-100
	
	public Material MainTexture;
	public bool canColor;
	public Color defaultColor = Color.white;
	
	
	//IAP PURCHASE INFO
	[Header("IAP")]
	public int StarToUnlock;
	public int expToUnlock;
	public int unlockedByLevel;
	public float Price;
	
	public bool TimeToUnlock;
	public bool DateToUnlock;

	public bool isUnlocked() 
	{ 
		// Unlocking depends only on the PlayerPrefs flag for unlockedByLevel: with unlockedByLevel
		// 3, key finishedLevel_3 is read, and any value above 0 counts as unlocked.
		bool levelCompleted = PlayerPrefs.GetInt("finishedLevel_" + unlockedByLevel, 0) > 0;	
		return levelCompleted; 
	}

	public static CarInfo getCarDetails(int inID)
	{		
		GameObject prefab = (GameObject)Resources.Load("carModel/Car"+inID);	
		
		return prefab.GetComponent<CarInfo>();
	}
}
