/*
 * Draws a minimap in the top-right corner that can grow into a whole-map view, with mission icons
 * and star ratings stamped into a copy of the map texture. StartMe finds the terrain and missions,
 * sizes everything from the button rect, and hooks OnGUI_delegated into ManageGUI. Update animates
 * the square between the mini and whole widths and, at the end of each transition, sets the static
 * mustUpdateMap flag. The next read of updatedMap then rebuilds the texture through
 * computePositionsMK2 and blit. The mini view crops the map around the player; the whole view
 * shows all of it, with the player placed by ProjectionMap.
 */
using UnityEngine;

public class MapGui : MonoBehaviour {
	public Texture2D txtMap;
	public Texture2D txtPlayer;
	public Texture2D txtLevel;
	public Texture2D txtSpecialLevel;
	public Texture2D texStarOn,texStarOff;
	public Texture texSingleStarOn, texSingleStarOff;
	public Texture txt_iconMissions;
	public float Speed = 10; // transition speed
	public float ZoomMiniMap = 0.3f; // Map used zoom factor for mini map
	float ZoomMiniMapDIV2;
	public Texture2D[] levelPics;
	public Texture2D[] levelStars;
	public float mapWidthForLargeProjection = 3000;
	
	Rect rectMap;
	Rect rectMiniLevel;
	Rect rectMiniPlayer;
	Rect rectMiniMap;
	
	float wMiniMap;
	float wWholeMap;
	float wFrom;
	float currentW;
	float wMiniPlayer;
	float wWholePlayer;
	float wWholeLevel;
	float wStar;
	float wholeCollectStar;
	
	Vector2 centerPlayer;
	
	int Step;
	/// <summary>
	/// The state machine is MINI, then SHOW while growing, then WHOLE, then HIDE while shrinking,
	/// then back to MINI. wholemapShow and wholemapHide start the transitions, and Update finishes
	/// them.
	/// </summary>
	static int STEP_MINI = 0, STEP_SHOW = 1, STEP_HIDE = 2, STEP_WHOLE = 3;
	float timeStep;
	
	float ratioMap2D3D;
	float ratioMap2D3D_Mini;
	bool initFont;
	
	public bool isActive = true;
	
	Transform _playerPosition;//cache for the player car transform
	Transform playerPosition
	{
		get
		{
			if (_playerPosition == null)
			{
				_playerPosition = CarCache.cachedCar.transform;
			}
			return _playerPosition;
		}
	}
	
	StartMission[] allLevelPositions;
	ManageMission manageMission;
	GuiButtonRect myButton;
	
	public float cutoffDistance = 10f;
	public static bool mustUpdateMap = true;
	public Texture2D _updatedMap;
	public Texture2D updatedMap
	{
		get
		{	
			// The flag is static and starts true, so the first read builds the texture, and later
			// reads reuse it until something sets the flag again. The previous texture is
			// destroyed first so each rebuild does not leave an unused texture behind.
			if (mustUpdateMap)
			{
				mustUpdateMap = false;
				if (_updatedMap != null)
					Destroy(_updatedMap);
				// The base map is copied into a fresh texture so that stamping icons never alters
				// txtMap. The second Apply uploads the pixels written by the stamping pass.
				_updatedMap = new Texture2D(txtMap.width, txtMap.height, TextureFormat.RGBA32, false);
				_updatedMap.wrapMode = TextureWrapMode.Clamp;
				Color[] buffer = txtMap.GetPixels(0, 0, txtMap.width, txtMap.height);
				_updatedMap.SetPixels(0, 0, txtMap.width, txtMap.height, buffer);
				_updatedMap.Apply();
				drawPositionPairsMK2(_updatedMap);
				_updatedMap.Apply();
			}
			return _updatedMap;
		}
	}
	
	//Each new game, reset
	public void StartMe() {
		initFont = false;
		isActive = true;
		
		// Looks up the terrain by two fixed object names, in order, and only when none was
		// assigned in the Inspector. Without a terrain, the mini view in OnGUI_delegated cannot
		// compute the player position.
		if (myTerrain == null)
		{
			GameObject terrainObject = GameObject.Find("Terrain_Imported");
			if (terrainObject != null)
			{
				myTerrain = terrainObject.GetComponent<Terrain>();
			}
			if (myTerrain == null)
			{
				terrainObject = GameObject.Find("Terrain_x0_y0");
				if (terrainObject != null)
				{
					myTerrain = terrainObject.GetComponent<Terrain>();
				}
			}
			if (myTerrain == null)
			{
				Debug.Log("Need to set an active terrain for minimap on " + gameObject);	
			}
		}
		
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		allLevelPositions = GameObject.Find("Missions").GetComponentsInChildren<StartMission>();
		
		myButton = GetComponent<GuiButtonRect>();
				
		wMiniMap = myButton.myRect.width;
		// Sizes derive from the mini width. For example, with a 200-pixel button on a
		// 600-pixel-high screen, the whole map is min(600, 660) = 600. The mini arrow is 20, the
		// whole-map arrow and level icon are 30, and the stars are 18.
		wWholeMap = Mathf.Min(Screen.height,wMiniMap*3.3f);
		wMiniPlayer = wMiniMap*0.1f;
		wWholePlayer = wWholeMap*0.05f;
		wWholeLevel = wWholeMap*0.05f;
		wStar = wWholeLevel*0.6f;
		// Screen pixels per world unit on the whole map. For example, 600 / 3000 = 0.2.
		ratioMap2D3D = wWholeMap / mapWidthForLargeProjection;
		ratioMap2D3D_Mini = wMiniMap / wWholeMap * ratioMap2D3D;
		ZoomMiniMapDIV2 = ZoomMiniMap/2f;
		wholeCollectStar = wWholeMap*0.02f;
		
		currentW = wMiniMap;
		Step = STEP_MINI;
		rectMap =  new Rect(Screen.width - wMiniMap, 0, wMiniMap, wMiniMap);
		rectMiniPlayer = new Rect(rectMap.x + rectMap.width/2 - wMiniPlayer/2, rectMap.y + rectMap.height/2 - wMiniPlayer/2, wMiniPlayer, wMiniPlayer);
		centerPlayer = new Vector2(rectMiniPlayer.x + wMiniPlayer/2, rectMiniPlayer.y + wMiniPlayer/2);
		rectMiniMap = new Rect(0, 0, ZoomMiniMap, ZoomMiniMap);
		
		// Drawing happens through ManageGUI's delegate rather than OnGUI, and OnDestroy removes
		// the handler. StartMe must run before the first draw, since every size and rect comes
		// from here.
		ManageGUI.delegatedGUIFunction += this.OnGUI_delegated;
	}
	
	void OnDestroy ()
	{
		ManageGUI.delegatedGUIFunction -= this.OnGUI_delegated;
	}
	
	public int tickerCounter = 0;
	public int updateFrequency = 4;
	public Terrain myTerrain;
	
	void OnGUI_delegated() {
		if (!isActive)
			return;
    	if (!initFont) {
			initFont = true;
			GUI.skin.GetStyle("GameLabelMission").fontSize = Mathf.RoundToInt(10f*Config.WidthRatio);
		}
    		ratioMap2D3D = wWholeMap / mapWidthForLargeProjection;
    	
    	if (Step == STEP_MINI || Step == STEP_HIDE) {
    		// The player position relative to the terrain origin, divided by the terrain size,
    		// gives a 0-to-1 texture coordinate. The viewport is the rect width over the texture
    		// width, so one texture pixel covers one screen pixel. For example, with a 1000-unit
    		// terrain, the player at x 250, a 1024-pixel texture and a 200-pixel rect, the view
    		// starts at 0.25 - 0.098 = 0.152.
    		Vector3 playerPositionCurrent = playerPosition.position - myTerrain.transform.position;
    		Vector2 worldTextureSize = new Vector2(updatedMap.width, updatedMap.height);
    		Vector2 worldTerrainSize = new Vector2(myTerrain.terrainData.size.x, myTerrain.terrainData.size.z);
    		Vector2 sizeRatio = new Vector2(
						playerPositionCurrent.x * (worldTextureSize.x / worldTerrainSize.x),
						playerPositionCurrent.z * (worldTextureSize.y / worldTerrainSize.y) );
			float offsetX = rectMap.x + rectMap.width / 2f - sizeRatio.x;
			float offsetY = rectMap.y + rectMap.height / 2f - (worldTextureSize.y - sizeRatio.y);

    		float bigSize = 1f;
    		Vector2 viewportSize = new Vector2((rectMap.width / worldTextureSize.x) * bigSize, (rectMap.height / worldTextureSize.y) * bigSize);
    		
    		Vector2 percentToTexture = new Vector2(
						playerPositionCurrent.x / myTerrain.terrainData.size.x,
						playerPositionCurrent.z / myTerrain.terrainData.size.z);
			Vector2 center = new Vector2(percentToTexture.x - viewportSize.x * 0.5f,
						percentToTexture.y - viewportSize.y * 0.5f);
		
			Rect mapViewSize = new Rect(center.x, center.y, viewportSize.x, viewportSize.y);
    		GUI.DrawTextureWithTexCoords (rectMap, updatedMap, mapViewSize);
    		
    		// The GUI matrix is rotated by the car's heading only for the arrow and then rotated
    		// back, so the map and later GUI calls stay upright.
    		GUIUtility.RotateAroundPivot(playerPosition.eulerAngles.y, centerPlayer);
    		GUI.DrawTexture(rectMiniPlayer,txtPlayer);
    		GUIUtility.RotateAroundPivot(-playerPosition.eulerAngles.y, centerPlayer);
    	}
    	if (Step == STEP_WHOLE || Step == STEP_SHOW) {
    		GUI.DrawTexture (rectMap,updatedMap);
    		Rect rectMissionLevel = new Rect(0,0,wWholeLevel,wWholeLevel);
    		Rect rectMissionLevelCollected = new Rect(0,0,wholeCollectStar*1.8f,wholeCollectStar*1.24f);
    		Rect rectMissionLevelStarCollected = new Rect(0,0,wholeCollectStar,wholeCollectStar);
    		Rect rectMissionLevelStar = new Rect(0,0,wStar,wStar);
    		
			foreach (StartMission startMission in allLevelPositions) {
				int positionInList = Utils.MissionGetPosFromId(startMission.ID);
			}
			
			Rect rectCircle = new Rect(0,0,wWholePlayer,wWholePlayer);
			// ProjectionMap treats world (0,0) as the map centre. Z is negated because GUI y grows
			// downward. For example, x 500 at ratio 0.2 on a 600-pixel map gives 100 + 300 = 400
			// pixels from the rect's left edge.
			rectCircle.x = rectMap.x + ProjectionMap(playerPosition.position.x) - wWholePlayer/2;
			rectCircle.y = rectMap.y + ProjectionMap(-playerPosition.position.z) - wWholePlayer/2;
			GUIUtility.RotateAroundPivot(playerPosition.eulerAngles.y, new Vector2(rectCircle.x + wWholePlayer/2, rectCircle.y + wWholePlayer/2));
    		GUI.DrawTexture(rectCircle,txtPlayer);
    		GUIUtility.RotateAroundPivot(-playerPosition.eulerAngles.y, new Vector2(rectCircle.x + wWholePlayer/2, rectCircle.y + wWholePlayer/2));
    	}
    }
    
	void Update ()
	{
		if (Step == STEP_SHOW) {
			// A transition lasts 1/Speed seconds, which is 0.1 s at Speed 10. The rect keeps its
			// right edge on the screen edge while its width changes.
			timeStep += Time.deltaTime*Speed;
			if (timeStep < 1) {
				currentW = Mathf.Lerp(wFrom, wWholeMap, timeStep);
			} else {
				currentW = wWholeMap;
				Step = STEP_WHOLE;
				// Icons are re-stamped once the transition ends.
				mustUpdateMap = true;
			}
			rectMap =  new Rect(Screen.width - currentW, 0, currentW, currentW);
		} else if (Step == STEP_HIDE) {
			timeStep += Time.deltaTime*Speed;
			if (timeStep < 1) {
				currentW = Mathf.Lerp(wFrom, wMiniMap, timeStep);
			} else {
				currentW = wMiniMap;
				Step = STEP_MINI;
				mustUpdateMap = true;
			}
			rectMap =  new Rect(Screen.width - currentW, 0, currentW, currentW);
		}
	}
	
	public void wholemapShow()
	{
		if (!isActive)
			return;
	    Step = STEP_SHOW;
		// Starting from the current width lets a transition that reverses mid-way continue
		// smoothly from wherever the square is.
		wFrom = currentW;
		timeStep = 0;
		audio.Play();
	}
	
	public void wholemapHide()
	{
		if (!isActive) 
			return;
		Step = STEP_HIDE;
		wFrom = currentW;
		timeStep = 0;
		audio.Play();
	}
	
	//Draws texture from startMission positions
	public void drawPositionPairsMK2(Texture2D inTexture)
	{
		//Gather position info for all StartMission objects
		computePositionsMK2(inTexture);
		
		//Render info
		foreach (StartMission mission in allLevelPositions)
		{
			// Only missions that computePositionsMK2 prepared are drawn. Each stamp puts the
			// background icon first and then the star image, at the same lower-left pixel.
			if (mission.myMinimapData.doDraw)
			{
				int x = (int)mission.myMinimapData.textureRect.x;
				int y = (int)mission.myMinimapData.textureRect.y;
				
				//Choose between drawing just the mission icon, or both the mission icon and stars ranking
				if (Step == STEP_WHOLE) {
					
					//Draw icon
					blit(mission.myMinimapData.bgTexture, inTexture, x, y);
					
					//Draw stars
					blit(mission.myMinimapData.labelTexture, inTexture, x, y);
					
				} else {
					
					//Draw icon
					blit(mission.myMinimapData.bgTexture, inTexture, x, y);
					
					//Draw stars
					blit(mission.myMinimapData.labelTexture, inTexture, x, y);
				}
				
			}
		}
	}
	
	//Generic edition to "blit" one image(src) over another (dest)
	public void blit(Texture2D srcTexture, Texture2D destTexture, int xOffset, int yOffset)
	{
		// Reads the block of destTexture under the source, blends the source over it by the source
		// alpha, and writes the block back. The block must lie inside destTexture, and the change
		// only shows after the caller runs Apply. For example, red at alpha 0.5 over white gives
		// (1, 0.5, 0.5) in the colour channels.
		Color[] srcPixels = srcTexture.GetPixels(0, 0, srcTexture.width, srcTexture.height);
		Color[] destPixels = destTexture.GetPixels(xOffset, yOffset, srcTexture.width, srcTexture.height);
		for (int j = 0; j < srcPixels.Length; j++)
		{
			srcPixels[j] = srcPixels[j] * srcPixels[j].a + destPixels[j] * (1 - srcPixels[j].a);
		}
		
		destTexture.SetPixels(xOffset, yOffset, srcTexture.width, srcTexture.height, srcPixels);
	}
	
	public void manualDraw(Texture2D srcTexture, Texture2D destTexture, int xOffset, int yOffset)
	{
		// Uses the same blend as blit, one pixel at a time through GetPixel and SetPixel.
		for (int j = 0; j < srcTexture.height; j++)
		{
			for(int i = 0; i < srcTexture.width; i++)
			{
				Color src = srcTexture.GetPixel(i, j);
				Color dest = destTexture.GetPixel(i + xOffset, j + yOffset);
				destTexture.SetPixel(i + xOffset, j + yOffset, src * src.a + dest * (1-src.a));
			}
		}
	}
	
	public void manualDrawScaled(Texture2D srcTexture, Texture2D destTexture, int xOffset, int yOffset)
	{
		for (int j = 0; j < srcTexture.height; j++)
		{
			for(int i = 0; i < srcTexture.width; i++)
			{
				//Assuming source texture twice as small as destination
				Color src = srcTexture.GetPixel(i, j);
				// Each source pixel covers a 2×2 block of the destination. In the right-hand
				// column, the source term is multiplied by 1.05.
				Color destBottomLeft = destTexture.GetPixel(i * 2 + xOffset, j * 2 + yOffset);
				Color destBottomRight = destTexture.GetPixel(i * 2 + 1 + xOffset, j * 2 + yOffset);
				Color destTopLeft = destTexture.GetPixel(i * 2 + xOffset, j * 2 + 1 + yOffset);
				Color destTopRight = destTexture.GetPixel(i * 2 + 1 + xOffset, j * 2 + 1 + yOffset);
				destTexture.SetPixel(i * 2 + xOffset, j * 2 + yOffset, src * src.a + destBottomLeft * (1-src.a));
				destTexture.SetPixel(i * 2 + 1 + xOffset, j * 2 + yOffset, src * src.a * 1.05f + destBottomRight * (1-src.a));
				destTexture.SetPixel(i * 2 + xOffset, j * 2 + 1 + yOffset, src * src.a + destTopLeft * (1-src.a));
				destTexture.SetPixel(i * 2 + 1 + xOffset, j * 2 + 1 + yOffset, src * src.a * 1.05f + destTopRight * (1-src.a));
			}
		}
	}
	
	//Lazy timer ticker
	public bool tick()
	{
		// Returns true on every updateFrequency-th call. With the default of 4, that is calls 4,
		// 8, 12 and so on.
		tickerCounter++;
		if (tickerCounter >= updateFrequency)
		{
			tickerCounter = 0;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Fills texture pixel offsets for StartMission prefabs
	/// </summary>
	/// <param name="inTexture">
	/// A <see cref="Texture2D"/>
	/// </param>
	public void computePositionsMK2(Texture2D inTexture) 
    {
		Rect rectMissionLevelCollected = new Rect(0,0,wholeCollectStar*1.8f,wholeCollectStar*1.24f);
		Rect rectMissionLevelStarCollected = new Rect(0,0,wholeCollectStar,wholeCollectStar);
		Rect rectMissionLevelStar = new Rect(0,0,wStar,wStar);
		
		foreach (StartMission mission in allLevelPositions) {
			bool doEvenFrame = tick();
			
			if (mission != null)
			{
				// Converts the mission's terrain-relative x and z into texture pixels. The
				// texture's origin is its lower-left corner, matching the terrain's x and z axes.
				// For example, x 600 on a 1000-unit terrain with a 512-pixel texture gives 307.2.
				Vector3 positionWorld = mission.transform.position - myTerrain.transform.position;
				Vector2 worldTerrainSize = new Vector2(myTerrain.terrainData.size.x, myTerrain.terrainData.size.z);
				Vector2 worldTextureSize = new Vector2(inTexture.width, inTexture.height);
				
				positionWorld = new Vector2(
					positionWorld.x * (worldTextureSize.x / worldTerrainSize.x),
					positionWorld.z * (worldTextureSize.y / worldTerrainSize.y) );

				//Renders assuming rect position is lower left one, so need respective stuff - including y
				int missionPos = Utils.MissionGetPosFromId(mission.ID);
				int nbStarWin = manageMission.tabStar[missionPos];
				// The icon is chosen by mission ID minus one, and the star image by the number of
				// stars won. Both indexes are clamped into their arrays, so out-of-range values
				// reuse the first or last texture.
				Texture2D passTexture = levelPics[Mathf.Clamp(mission.ID-1, 0, levelPics.Length - 1)];
				Texture2D passStarTexture = levelStars[Mathf.Clamp(nbStarWin, 0, levelStars.Length - 1)];
				Vector2 passSize = new Vector2(passTexture.width, passTexture.height);
				
				// The icon is centred on the mission, then clamped so that the whole icon stays
				// inside the texture, which keeps blit's block in bounds. For example, a 32-pixel
				// icon at 307.2 starts at 291.2.
				positionWorld = new Vector3(positionWorld.x - passSize.x/2, positionWorld.y - passSize.y/2);
				positionWorld = new Vector3(
					Mathf.Clamp(positionWorld.x, 0, inTexture.width - passTexture.width), 
					Mathf.Clamp(positionWorld.y, 0, inTexture.height - passTexture.height));
				
				mission.myMinimapData.textureRect = new Rect(positionWorld.x, positionWorld.y, passSize.x, passSize.y);
				mission.myMinimapData.bgTexture = passTexture;
				mission.myMinimapData.labelTexture = passStarTexture;
				mission.myMinimapData.drawLabel = true;
				mission.myMinimapData.doDraw = true;
			}
		}
    }
	
	float ProjectionMap(float v) {
		// Maps a world coordinate to a pixel offset within the whole map, with world 0 at the
		// centre.
		return v * ratioMap2D3D + wWholeMap/2;
	}
	
	float projectionMiniMap(float v) {
		return v * ratioMap2D3D_Mini;
	}
}
