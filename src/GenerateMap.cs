/*
 * Builds a 512 by 512 transparent texture and marks each StartMission position with a red cross
 * when the on-screen button is pressed. It writes the result as Minimap.png in the folder above
 * Application.dataPath.
 */
using UnityEngine;
using System.IO;

public class GenerateMap : MonoBehaviour {

	StartMission [] allLevelPositions;
	private float ratioMap2D3D;
	private Texture2D myMiniMap;
	private int sizePNG = 512;

	void Awake () {
		allLevelPositions = GameObject.Find ("Missions").GetComponentsInChildren<StartMission> ();
		ratioMap2D3D = sizePNG/3000.0f;
		myMiniMap = new Texture2D (sizePNG , sizePNG , TextureFormat.ARGB32 , false);
		for (int i = 0; i < sizePNG; i++) {
			for (int j = 0; j < sizePNG; j++) {
				myMiniMap.SetPixel (i,j,Color.clear);
			}
		}
	}

	void OnGUI () {
		if (GUI.Button (new Rect (0, 0, 100, 50), "Generate Map")) {
			foreach (StartMission currentLevel in allLevelPositions) {
				DrawCross(ProjectionMap(currentLevel.transform.position.x),ProjectionMap(currentLevel.transform.position.z));
			}
			myMiniMap.Apply();
			File.WriteAllBytes(Application.dataPath + "/../Minimap.png", myMiniMap.EncodeToPNG());
		}
	}

	private int ProjectionMap(float worldCoord){
		// A 3000 world-unit span maps onto the 512 pixels, with the world origin at the centre: x
		// = 600 gives 600 * 0.1707 + 256 = 358.4, rounded to 358.
		return Mathf.RoundToInt(worldCoord*ratioMap2D3D+(sizePNG/2.0f));
	}

	private void DrawCross(int x, int y){
		myMiniMap.SetPixel (x,y,Color.red);
		// Each arm pixel is drawn only when it lies between 0 and sizePNG - 1.
		if(x>0)
			myMiniMap.SetPixel (x-1,y,Color.red);
		if(x<sizePNG-1)
			myMiniMap.SetPixel (x+1,y,Color.red);
		if(y>0)
			myMiniMap.SetPixel (x,y-1,Color.red);
		if(y<sizePNG-1)
			myMiniMap.SetPixel (x,y+1,Color.red);
	}
}
