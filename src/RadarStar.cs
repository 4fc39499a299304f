/*
 * Marks one collectible that, on its first trigger contact with a layer-8 object, hides itself and
 * credits a star to the RadarMain on its parent.
 */
using UnityEngine;

public class RadarStar : MonoBehaviour {
	[Header("Debug (Readonly)")]
	public RadarMain myMission;
	public bool alreadyActivated = false;
	void Start () {
		myMission = (RadarMain)(transform.parent.GetComponent(typeof(RadarMain)));
	}
	void OnTriggerEnter(Collider check)
	{	
		if (alreadyActivated) return;

		if (check.gameObject.layer == 8)
		{
			alreadyActivated = true;
			this.gameObject.SetActive(false);
			myMission.getStar();

		}
	}
}
