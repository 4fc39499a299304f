/*
 * Ends the intro camera sequence and hands control to the main view. Awake calls Finish(false) at
 * once. Later, Finish(true) runs on Skip or when the PointFollow3D on this object stops moving.
 * Finish clears the intro flag, enables the main camera and its listener, swaps two object groups,
 * logs an analytics screen and opens the story canvas.
 */
using UnityEngine;

public class IntroCamScript : MonoBehaviour
{
		[Header("Public Members")]

		public Camera mainCamera;
		public GameObject stuffToEnable;
		public GameObject stuffToDistableOnExit;
		public PointFollow3D myFollower;


		bool wasFollowingLastFrame;

		void Awake()
		{
				myFollower = GetComponent<PointFollow3D>();

				Debug.LogWarning("//TODO:skipping intro");
				Finish(false);
		}
		
		void Update()
		{
				if (myFollower != null) {
						// Only the change from moving to stopped counts, so a follower that never
						// started does not trigger it.
						if (wasFollowingLastFrame && !myFollower.isMoving) {
								Finish(true);
						}
		
						wasFollowingLastFrame = myFollower.isMoving;
				}

		}
		
		public void Skip()
		{
			Finish(true);
		}


		public void Finish(bool wasShowingIntro = false)
		{
			Config.mustShowIntro = false;
			Config.Step = Config.stepRotation;

			mainCamera.enabled = true;
			mainCamera.GetComponent<AudioListener>().enabled = true;
			stuffToEnable.SetActive (true);
			stuffToDistableOnExit.SetActive (false);

			GoogleAnalytics.Instance.LogScreen("intro_skipped");

			name = "nointro";
			((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).hideSkipButton();

			// Both paths open the story canvas; only the second argument differs.
			if (wasShowingIntro) {

					StoryCanvas.doYourThing(true,false);
			} else {
					StoryCanvas.doYourThing(true,true);

			}
		}
}
