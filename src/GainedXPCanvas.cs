/*
 * Shows a one-shot Gained +N! XP banner. Other code sets the static pendingXPMessage and calls
 * showGainedXPStatic, which forwards to the instance registered in Awake. showGainedXP resets the
 * panel, sets the text, starts flashFunction and clears the pending value. flashFunction fades the
 * panel in, flickers it, slides it off to the left and hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using UI = UnityEngine.UI;
using System.Collections;

public class GainedXPCanvas : MonoBehaviour
{
		[Header("Public Members")]

		public RectTransform backgroundPanelTransform;
		public UI.Image backgroundPanel;
		public UI.Text foregroundText;
		[Header("Debug (Readonly)")]
		
		public Vector3 originalPosition;
		public int xpPopinState;
		static int _pendingXPMessage;
		public static int pendingXPMessage{
				get{
						return _pendingXPMessage;
				}
				set{
						_pendingXPMessage = value;
						Debug.Log("pending xp message set to "+value);
				}
		}
	
		
		
		public float gainedXPAlpha = 1f;
		
		public static GainedXPCanvas self = null;

		void Awake()
		{
				self = this;
				backgroundPanelTransform.gameObject.SetActive (false);
				// Captured once, so every showing starts from the same place even after an earlier
				// slide has moved the panel.
				originalPosition = backgroundPanelTransform.localPosition;

		}
		
		public static void showGainedXPStatic()
		{
				// Without a registered instance the value stays pending.
				if (self != null){
						Debug.Log("showgained! pendingXPMessage="+pendingXPMessage);

						self.showGainedXP();
				}
		
		}
		
		public void showGainedXP()
		{
				// Zero means nothing is pending, so a repeated call without a new value shows
				// nothing.
				if (pendingXPMessage == 0){
						return;
				}

				backgroundPanelTransform.localPosition = originalPosition;
				xpPopinState = 0;
				foregroundText.text = "Gained +" + XPManager.getFormattedXPStringForValue(pendingXPMessage) +"!";
		
				StartCoroutine("flashFunction");
				pendingXPMessage = 0;
		}
		
		public Color getColor (Color inColor,float inAlpha)
		{
				return new Color(inColor.r,inColor.g,inColor.b,inAlpha);
		}
		
		public void setAlphas(float inValue,bool both)
		{
				
				backgroundPanel.color = getColor(backgroundPanel.color,inValue);
				// With both false, the text stays fully opaque and only the panel fades.
				foregroundText.color = getColor(foregroundText.color,
						both? inValue : 1f);
		}
		public IEnumerator flashFunction()
		{

				backgroundPanelTransform.gameObject.SetActive (true);
				
				float currentAlpha = 0;

				
				for (int i = 0; i < 50; i++) {
						yield return new WaitForSeconds (0.01f);
						// Fifty steps of 0.01 raise alpha from 0 to 0.5, not to 1, over at least
						// half a second.
						currentAlpha += 0.01f;
						setAlphas(currentAlpha,false );
				}

				yield return new WaitForSeconds (1.0f);
				currentAlpha = 1f;

				// Each zero wait yields one frame, so alpha alternates with 0 frame by frame,
				// falling from 0.5 to 0.2, and ends at 0.2.
				setAlphas(0 , true);
				yield return new WaitForSeconds (0f);
				setAlphas(0.5f , true);
				yield return new WaitForSeconds (0f);
				setAlphas(0 , true);
				yield return new WaitForSeconds (0f);
				setAlphas(0.4f , true);
				yield return new WaitForSeconds (0f);
				setAlphas(0 , true);
				yield return new WaitForSeconds (0f);
				setAlphas(0.3f , true);
				yield return new WaitForSeconds (0f);
				setAlphas(0 , true);
				yield return new WaitForSeconds (0f);
				setAlphas(0.2f , true);

				Vector3 targetPosition = originalPosition - Vector3.right * 2500;

				for (int i = 0; i < 100; i++) {
					yield return new WaitForSeconds (0.01f);

					// Each step closes 2% of the remaining gap, so after 100 steps about 0.98^100
					// ≈ 13% of the 2500 offset is left, roughly 330 units short of the target,
					// when the panel is hidden.
					backgroundPanelTransform.localPosition +=
						(targetPosition - backgroundPanelTransform.localPosition) * 0.02f;
				}

				backgroundPanelTransform.gameObject.SetActive (false);

				yield break;
		}
		
		
}
