/*
 * Tracks the bonus stars under this object and the player's saved count of found ones. Awake
 * gathers all StarsOne children and reads "findstars" from PlayerPrefs. GetOneMore, called by
 * StarsOne on collection, raises that count, adds 3 to Config.STARS, saves both, and shows a
 * message that Invoke clears after 4 seconds. Update shows or hides available stars by distance
 * when refreshObjectQuality is set and no mission step is active.
 */
using UnityEngine;


public class StarsMain : MonoBehaviour {
	private StarsOne[] allStars;
	private Write myWrite;
	public Transform balloonExplode;
	private int findStars;

	private Transform player
	{
		get { 
			return CarCache.cachedCar.transform;
		}
	}

	void Awake(){
		allStars = gameObject.GetComponentsInChildren<StarsOne>();
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		findStars = PlayerPrefs.GetInt("findstars",0);
	}
	public void ActiveAllStars(bool yes){
		if (!yes){
			foreach (StarsOne star in allStars){
				star.gameObject.SetActive(false);
			}
		}
		else
		{
			foreach (StarsOne star in allStars){
				// Stars already found stay hidden.
				if (star.Available)
					star.gameObject.SetActive(true);
			}
		}
	}
	public void GetOneMore(Vector3 pos){

		findStars++;
		PlayerPrefs.SetInt("findstars",findStars);
		PlayerPrefs.Save();
		myWrite.ecrireLimit(true,"You found 3 Bonus Stars ! (" + findStars.ToString() + " / 10)");
		Invoke("WriteClearLimit",4f);
		Instantiate(balloonExplode, pos + Vector3.up * 1f, transform.rotation);
		audio.Play();
		Config.STARS += 3;
		PlayerPrefs.SetInt("stars",Config.STARS);
		PlayerPrefs.Save();
	}
	void WriteClearLimit(){
		myWrite.ecrireLimit(false,string.Empty);
	}
	void Update(){

		if (!Config.refreshObjectQuality || Config.MissionStep != Config.mstepNone)
			return;

		foreach (StarsOne star in allStars){
			
			if (!star.Available)
				continue;

			float dist = Utils.DistanceFast(star.transform.position, player.position);
			if (dist > Config.ObjectDistance)
			{
				star.gameObject.SetActive(false);
			}
			else
			{
				star.gameObject.SetActive(true);
			}
		}
	}

}
