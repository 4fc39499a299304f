/*
 * Destroys every object in allGameObject on Awake. Its quality methods switch the main camera
 * between vertex-lit and forward rendering, and every method keeps the pixel light count at zero.
 */
using UnityEngine;

public class DetailShow : MonoBehaviour
{
	public GameObject[] allGameObject;

	private Terrain myTerrain;
	private Transform watterEffect;
	private GameObject myOmbre;
	private GameObject myTerrainObj;
	private Transform lightEffect;
	
	
	
	private Ombre myOmbreScript;

	
	void Awake()
	{
		QualitySettings.pixelLightCount = 0; 
		hideDetail();
	}
	
	public void hideDetail()
	{
		foreach(GameObject myobj in allGameObject)
		{
			Destroy(myobj);
		}
	}
	public void setLowQuality()
	{
		QualitySettings.pixelLightCount = 0; 
		Camera.main.renderingPath = RenderingPath.VertexLit;
	}
	
	public void setHighQuality()
	{
		QualitySettings.pixelLightCount = 0; 
		Camera.main.renderingPath = RenderingPath.Forward;
	}
}
