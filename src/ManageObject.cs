/*
 * Culls every DistanceObjectBase by distance and plays bump effects. Awake stores the static self
 * and collects the objects once. Each Update, while Config.refreshObjectQuality is set, it
 * measures each object from the car, or from the intro camera during the intro. It hides traffic
 * and mission objects while a mission runs. It also keeps back any object that would appear too
 * close to the player or to other traffic. playClip is static and relies on self, so it does
 * nothing until an instance has woken.
 */
using UnityEngine;
using System.Collections.Generic;


public class ManageObject : MonoBehaviour {
	public static ManageObject self;
	private Transform introCam;
	
	private DistanceObjectBase[] allObjectsCombined;
	
	private int objectActive;  // active object in scene
	private int objectTotal;   // total object in scene
	private int objectMiniTotal;   // total object not traffic
	
	
	
	public GameObject prefab_BumpSparks;
	public AudioSource bumpclip;
	public List<GameObject> sparkList=new List<GameObject>();
	
	
	Transform player{
		get{ return CarCache.cachedCar.transform; }
	}
	public static void playClip(Vector3 inWorldPosition){
		if(self==null){return;}
		// Pitch is random in the range 0.9 to 1.1, so repeated bumps don't sound identical.
		self.bumpclip.pitch=0.9f+(Random.value*0.2f);
		self.bumpclip.Play();
		
		// clean null entries
		int sparkCount=0;
		// The loop walks backwards so that RemoveAt does not shift entries that have not been
		// visited yet.
		for (int i = self.sparkList.Count - 1; i >= 0; i--) {
			GameObject go = self.sparkList[i];
			if(go!=null){
				sparkCount++;
			} else {
				// remove nulls
				self.sparkList.RemoveAt(i);
			}
		}
		// enforce max sparks
		while(sparkCount>4){
			// With 6 live sparks, the two oldest entries at index 0 are dropped, leaving 4 before
			// the new one is added, so the list holds at most 5. Only list entries are removed;
			// the spark objects themselves are not destroyed here.
			sparkCount--;
			self.sparkList.RemoveAt(0);
		}
		
		// and add
		GameObject entry=Instantiate(self.prefab_BumpSparks) as GameObject;
		entry.transform.position=inWorldPosition;
		self.sparkList.Add(entry);
	}
	
	void Awake()
	{
		self=this;
		if(GameObject.Find("IntroCam")!=null)
		{
			introCam = GameObject.Find("IntroCam").transform;	
		}
		// FindObjectsOfType returns only active objects, so anything inactive at Awake, or created
		// later, is never managed.
		allObjectsCombined = FindObjectsOfType<DistanceObjectBase>();
		objectTotal = allObjectsCombined.Length;		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!Config.refreshObjectQuality)return;
		
		
		Transform fromTransform = CarCache.cachedCar.transform;
		if (Config.mustShowIntro && introCam != null)
			fromTransform = introCam.transform;
		
		bool isMissionRunning = Config.MissionStep != Config.mstepNone;
		
		objectActive = 0;
		foreach (DistanceObjectBase dist in allObjectsCombined)
		{
			if (dist == null) continue;
			
			float distance;
			if (dist.isTraffic)
				distance = (dist.cachedTransform.position - fromTransform.position).magnitude;
			else
				distance = Utils.DistanceFast(dist.cachedTransform.position, fromTransform.position);

			// The distance is stored on the object before any visibility overrides, so it is kept
			// even when the object ends up hidden.
			dist.lastKnownDistance = distance;
			bool vis = distance < dist.distance;
			// While a mission runs (MissionStep not mstepNone), all traffic and mission objects are
			// hidden.
			if (dist.isTraffic && isMissionRunning)
				vis = false;
			if (dist.isMission == true && Config.MissionStep != Config.mstepNone)
				vis = false;
			
			float debugtimestop = 4f;

			// During a blocking window the object stays hidden, unless it is the very transform
			// that distances are measured from.
			if (Time.time < dist.stopCheckingMeUntill)
            {
                if (dist.transform != fromTransform.transform)
                {
                    Debug.Log("stopped " + fromTransform +" spawning inside something: " + dist);
                    vis = false;
                }
            }

			// Overlap checks run only when an object is about to change from hidden to shown, so
			// objects already visible are never culled for proximity. The radius is 2 units, or 25
			// for traffic. Other objects are checked only when both are traffic. Example: a
			// traffic car becoming visible 20 units from the player stays hidden and is blocked
			// until Time.time + 4.
			if(vis && !dist.lastStateVisible)
			{	
				float philDistance = 2;
				if (dist.isTraffic)
					philDistance = 25f;
				// check if we are spawning inside the player
				if(Utils.DistanceFast(dist.cachedTransform.position, player.transform.position) < philDistance)
				{
						vis = false;
						dist.stopCheckingMeUntill = Time.time + debugtimestop;
						dist.stopCheckingReasonIsProximity = true;
				}
				
				// look at all the other objects and check proximity
				foreach (DistanceObjectBase dist2 in allObjectsCombined)
				{
					if(dist2 != dist)
					{
						bool contin = false;

						if(dist.isTraffic && dist2.isTraffic)
						{
							contin = true;	
						}
						
						if(contin)
						{
							if(Utils.DistanceFast(dist.cachedTransform.position, dist2.cachedTransform.position) < philDistance)
							{
								vis = false;
								dist.stopCheckingMeUntill = Time.time + debugtimestop;
								dist.stopCheckingReasonIsProximity = true;
								break; // end of this loop, we scrapped this object already
							}
						}
					}
				}
			}
			
			// SetActive is called only on a real change, but UpdateState receives the result every
			// frame.
			if(dist.gameObject.activeSelf != vis)dist.gameObject.SetActive(vis);
			
			dist.UpdateState(vis);
			
			if (vis)
				objectActive++;
		}
	}
}
