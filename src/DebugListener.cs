/*
 * Cycles through numbered debug test modes, each disabling or altering one part of the scene:
 * camera, GUI, player renderers, viewport, far clip distance, light, terrain or physics step. All
 * state is static. Changing mode first reverses the current mode with
 * updateCurrentTestMode(false), then moves the index, then applies the new mode with true.
 * infoString names the active mode, and FPSLabel displays it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugListener : MonoBehaviour {

		public static bool isTesting = false;
		public static int currentTestMode = -1;
		/// <summary>
		/// Modes 10 and 11 have no branch, so selecting them only clears infoString.
		/// </summary>
		public static int maxTestModes = 11;

		public static string infoString = "none";

		
		public static float cachedTimeStep = 0;

		public static void incrementTestMode()
		{
				// The reversal must run before the index moves, because it dispatches on
				// currentTestMode.
				updateCurrentTestMode(false);
				currentTestMode += 1;

				// Wraps from 11 to 0. Starting from -1, the first call reverses nothing and lands
				// on 0.
				if (currentTestMode > maxTestModes) {
						currentTestMode = 0;
				}
		
				updateCurrentTestMode(true);
		}
		
		public static void decrementCurrentTestMode()
		{
				updateCurrentTestMode(false);
				currentTestMode -= 1;

				// Clamps at 0 instead of wrapping, so decrementing from 0 reverses mode 0 and then
				// reapplies it.
				if (currentTestMode < 0) {
						currentTestMode = 0;
				}
		
				updateCurrentTestMode(true);
		}
		
		/// <summary>
		/// Holds the renderers that mode 2 disabled, so reversing that mode re-enables them.
		/// </summary>
		public static List<Renderer> enabledRenderers = new List<Renderer>();

		/// <summary>
		/// Each branch finds its target by scene object name, so a missing or inactive object makes
		/// GetComponent run on null and throw.
		/// </summary>
		public static void updateCurrentTestMode(bool isEnabling = false)
		{
				Debug.Log("UTMODE " + currentTestMode + " EN? " + isEnabling);
				// Cleared on every call, so after a reversal it stays empty until the next apply
				// sets it.
				infoString = string.Empty;

				if (currentTestMode == 0) {
						if (isEnabling) {
								GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
								infoString ="No Camera";
						} else {
								GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;

						}
		
				}
		
				if (currentTestMode == 1) {
						if (isEnabling) {
								GameObject.Find("GuiControl").GetComponent<ManageGUI>().enabled = false;
								infoString = "No GUIControl";
						} else {
								GameObject.Find("GuiControl").GetComponent<ManageGUI>().enabled = true;
					
						}
				}
		
				if (currentTestMode == 2) {
						if (isEnabling) {
								// Calls enableRenderers directly, which appends to the list
								// without clearing it first.
								enableRenderers(GameObject.Find("Player").transform);

								infoString = "No Visible Player";
						} else {
								foreach (Renderer r in enabledRenderers) {
										r.enabled = true;
								
								}
				
						}
				}
		
		
		
				if (currentTestMode == 3) {
						if (isEnabling) {
								GameObject.Find("Main Camera").GetComponent<Camera>().rect = new Rect(0, 0, 0.5f, 0.5f);
								infoString = "Main Camera Test";
						} else {
								GameObject.Find("Main Camera").GetComponent<Camera>().rect = new Rect(0, 0, 1f, 1f);
					
						}
				}

				if (currentTestMode == 4) {
						if (isEnabling) {
								// Halving and then doubling restores the far clip plane only if
								// nothing else changes it in between.
								GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane *= 0.5f;
								infoString = "0.5x distance";
						} else {
								GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane *= 2f;
					
						}
				}

				if (currentTestMode == 5) {
						if (isEnabling) {
								GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane *= 0.25f;
								infoString = "0.25x distance";
						} else {
								GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane *= 4f;
					
						}
				}

				if (currentTestMode == 6) {
						if (isEnabling) {
								GameObject.Find("Directional light").GetComponent<Light>().enabled = false;
								infoString = "No Lights";
						} else {
								GameObject.Find("Directional light").GetComponent<Light>().enabled = true;
					
						}
				}

				if (currentTestMode == 7) {
						if (isEnabling) {
								GameObject.Find("Terrain_Imported").GetComponent<Terrain>().enabled = false;
								infoString = "No Terrain Render";
						} else {
								GameObject.Find("Terrain_Imported").GetComponent<Terrain>().enabled = true;
					
						}
				}
				
				
		
				if (currentTestMode == 8) {
						if (isEnabling) {
							
							
								// Doubling the fixed step halves the physics rate, e.g. 0.02 s at
								// 50 Hz becomes 0.04 s at 25 Hz.
								Time.fixedDeltaTime *= 2f;
								Time.maximumDeltaTime *= 2f;

								infoString = "Half Phys";
						} else {
								Time.fixedDeltaTime *= 0.5f;
								Time.maximumDeltaTime *= 0.5f;
					
						}
				}

				if (currentTestMode == 9) {
						if (isEnabling) {
								Time.fixedDeltaTime *= 4f;
								Time.maximumDeltaTime *= 4f;
								infoString = "Quarter Phys";
						} else {
								Time.fixedDeltaTime *= 0.25f;
								Time.maximumDeltaTime *= 0.25f;
					
						}
				}


		}


		/// <summary>
		/// Starts a fresh list before collecting.
		/// </summary>
		public static void enableRenderersOnTransform(Transform inTransform)
		{
				enabledRenderers = new List<Renderer>();
				enableRenderers(inTransform);
		}

		/// <summary>
		/// Disables and records the Renderer on this transform and, recursively, on every
		/// descendant.
		/// </summary>
		public static void enableRenderers(Transform inTransform)
		{
				Renderer r = inTransform.GetComponent<Renderer>();
				if (r != null){
						r.enabled = false;
						enabledRenderers.Add(r);
				}

				foreach(Transform subT in inTransform){
						enableRenderers(subT);
				}
		}

		void Start () {
		}
		
		void Update () {
		}
}
