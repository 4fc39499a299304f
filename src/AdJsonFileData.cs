using System;
using System.Collections.Generic;

/// <summary>
/// Ad data, grouped by slot number.
/// </summary>
[Serializable]
public class AdJsonFileData
{
	public List<AdSlotData> slotInts = new List<AdSlotData>();
		
	/// <summary>
	/// A null argument gives an empty list, so slotInts is not null after this constructor.
	/// </summary>
	public AdJsonFileData(List<AdSlotData> newSlotIntsData = null)
	{
		slotInts = (newSlotIntsData == null) ? new List<AdSlotData>() : newSlotIntsData; 
	}
}

[Serializable]
public class AdSlotData
{
	public int slotInt;
	public int lastSlotId;
	public List<AdData> advert = new List<AdData>();
	
	/// <summary>
	/// Defaults to slotInt -1 and an empty advert list, replacing a null argument.
	/// </summary>
	public AdSlotData(int newSlotInt = -1, List<AdData> newAdvert = null)
	{
		slotInt = newSlotInt;
		advert = (newAdvert == null) ? new List<AdData>() : newAdvert;
	}
}		

[Serializable]
public class AdData
{		
	public char slotChar;
	
	/// <summary>
	/// Starts at -1 until a texture id is set.
	/// </summary>
	public int adTextureId = -1;
	
	public string fileName;	
	// stores whether the actual image file for a specific advert
	// is cached locally
	public bool isTextureFileCached; 
	// stores whether the image file has been loaded into a
	// Texture2D and is ready to be applied to materials etc
	public bool isTextureReady; 
	// stores whether the app is installed
	public bool isInstalled;
	// stores whether the advert is an internal project
	public bool isSelf;
	// stores whether the advert is active or not
	public bool isActive;
	// stores whether advert is downloading
	public bool isDownloading;
	// stores the date/time the file was last updated
	public long lastUpdated;  
	// stores the newly downloaded advert's updated time
	public long newUpdateTime;
	// path to the image for the advert
	public string imgUrl;
	// either the url for the app's marketplace page or the website the advert is an advertisement for
	public string adUrl;
	// the app's bundle/package name
	public string packageName;	
	
	/// <summary>
	/// slotChar defaults to '\0'.
	/// </summary>
	public AdData(char inSlotChar = '\0')
	{		
		slotChar = inSlotChar;
	}
}
