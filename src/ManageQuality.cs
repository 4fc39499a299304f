/*
 * Applies a graphics-quality level to every terrain in the scene, the main camera, fog,
 * anisotropic filtering, a camera curve behaviour and the terrain material. It also drives a
 * shared refresh flag in Config. Awake stores the ranges for each setting. Start turns
 * Config.Quality into a level from 0 to 1 and passes it to SetQuality. Update raises
 * Config.refreshObjectQuality whenever its timer passes refreshObjectQualityHZ seconds.
 */
using UnityEngine;

public class ManageQuality : MonoBehaviour {
	public Shader shader_low;
	public Shader shader_high;
	public Material mat_terrain;
	Vector3 PixelError_C;
	Vector2 BaseMapDistance_C;
	Vector2 TreeDistance_C;
	Vector2 TreeBillboard_C;
	Vector2 TreeFadeBillboard_C;
	
	Vector3 ObjectDistance_C;
	Vector3 CameraDistance_C;
	Vector3 GrassDistance_C;
	Terrain[] allTerrain;
	Camera mainCamera;
	/// <summary>
	/// Set in Awake, so it holds whichever instance woke most recently.
	/// </summary>
	public static ManageQuality lastInstance;
	
	float PixelError;
	float BaseMapDistance;
	float TreeDistance;
	float TreeBillboard;
	float TreeFadeBillboard;
	float CameraDistance;
	float ObjectDistance;
	float GrassDistance;
	bool Fog;
	bool Anisotropic;
	
	float refreshObjectQualityHZ = 1f;
	
	void Awake () {
		lastInstance = this;
		// Starting the shared timer at the full interval means the first Update pushes it past the
		// limit, so the flag is raised on the first frame.
		Config.refreshObjectQualityTime = refreshObjectQualityHZ;
		allTerrain = (Terrain[]) FindObjectsOfType(typeof(Terrain));
		mainCamera = Camera.main;
			
		PixelError_C = new Vector3(117,20,10);
		BaseMapDistance_C = new Vector2(180,380);
		TreeDistance_C = new Vector2(400,600);
		TreeBillboard_C = new Vector2(20,40);
		TreeFadeBillboard_C = new Vector2(10,20);
		GrassDistance_C = new Vector3(0,0,150);
		
		ObjectDistance_C = new Vector3(260,420,600);
		CameraDistance_C = new Vector3(600,1400,3000);

		Anisotropic = false;
	}

	void Start () {
	    // Config.Quality values -1, 0 and 1 map to levels 0, 0.5 and 1. Any other value skips
	    // SetQuality entirely.
	    if (Config.Quality == -1) {
			SetQuality(0);
			
		}
		if (Config.Quality == 0) {
			SetQuality(0.5f);
		}
		if (Config.Quality == 1) {
			SetQuality(1);
		}
		
	}
	
	void Update () {
		Config.refreshObjectQualityTime += Time.deltaTime;
		// The flag normally stays true for a single frame, because the next frame finds the reset
		// timer below the limit and the else branch clears it.
		if (Config.refreshObjectQualityTime > refreshObjectQualityHZ) {
			Config.refreshObjectQuality = true;
			Config.refreshObjectQualityTime = 0f;
		} else if (Config.refreshObjectQuality) {
			Config.refreshObjectQuality = false;
		}
	}
	
	/// <summary>
	/// Applies a preset where quality runs 0 to 1: Lerp blends each two-value range, so quality = 0.5
	/// gives a tree distance of 500 from 400 to 600.
	/// </summary>
	public void SetQuality(float quality) {
		if (Config.DEBUG) Debug.Log("QUALITY : "+quality);
		PixelError = Utils.QualityToV3(PixelError_C);
		BaseMapDistance = Mathf.Lerp(BaseMapDistance_C.x,BaseMapDistance_C.y,quality);
		TreeDistance = Mathf.Lerp(TreeDistance_C.x,TreeDistance_C.y,quality);
		TreeBillboard = Mathf.Lerp(TreeBillboard_C.x,TreeBillboard_C.y,quality);
		TreeFadeBillboard = Mathf.Lerp(TreeFadeBillboard_C.x,TreeFadeBillboard_C.y,quality);
		GrassDistance = Utils.QualityToV3(GrassDistance_C);
		
		CameraDistance = Utils.QualityToV3(CameraDistance_C);
		ObjectDistance = Utils.QualityToV3(ObjectDistance_C);
		
		Fog = false;
		Anisotropic = true;
		
		// Of the levels Start passes, only 0 falls below this threshold. The same 0.5 cut later
		// picks the curve behaviour and the terrain shader.
		if (quality < 0.5f) {
			Fog = false;
			Anisotropic = false;
		}
		foreach(Terrain t in allTerrain) {
			t.heightmapPixelError = PixelError;
			t.basemapDistance = BaseMapDistance;
			t.treeDistance = TreeDistance;
			t.treeBillboardDistance = TreeBillboard;
			t.treeCrossFadeLength = TreeFadeBillboard;
			// Grass is switched fully on or off: density is 1 only when the grass distance is
			// above zero.
			if (GrassDistance > 0) {
				t.detailObjectDensity = 1;
			} else {
				t.detailObjectDensity = 0;
			}
			t.detailObjectDistance = GrassDistance;
		}
		
		Config.ObjectDistance = ObjectDistance;
		mainCamera.farClipPlane = CameraDistance;
		RenderSettings.fog = Fog;
		if (Anisotropic) {
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		} else {
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}
		
		// Shadows are turned off at every level. This step needs a scene object named "Directional
		// light" that has a Light component.
		GameObject.Find("Directional light").GetComponent<Light>().shadows = LightShadows.None;
	
		if (mainCamera.GetComponent<CameraMove>() != null) {
			if (mainCamera.GetComponent<CameraMove>().solidCurvesBehaviour != null) {
				mainCamera.GetComponent<CameraMove>().solidCurvesBehaviour.enabled = (quality >= 0.5f);
			}
		}
		if (quality >= 0.5f) {
			mat_terrain.shader = shader_high;
		} else {
			mat_terrain.shader = shader_low;
		}
	}
}
