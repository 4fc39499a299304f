/*
 * Represents one bonus star whose found state is saved in PlayerPrefs under "star-" plus its ID. A
 * found star disables itself in Awake. An available star reports its first layer-8 trigger contact
 * to StarsMain and then saves itself as found. Every live instance is kept in the static allStars
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarsOne : MonoBehaviour {
	public int ID;
	private StarsMain myStars;
	public bool Available = true;

    public MinimapData _myMinimapData;

    static public List<StarsOne> allStars = new List<StarsOne>();

    public MinimapData myMinimapData
    {
        get
        {
            // Created on first read when the serialized field is empty.
            if (_myMinimapData == null)
            {
                _myMinimapData = new MinimapData();
            }
            return _myMinimapData;
        }
    }

	void Awake(){
        // Each star leaves the static list when it is destroyed, as at a scene load.
        allStars.Add(this);
		myStars = GameObject.Find("MainStars").GetComponent<StarsMain>();
		// IDs need to be unique, since stars with the same ID share one saved flag.
		int starOpen = PlayerPrefs.GetInt("star-" + ID.ToString(),0);
		if (starOpen == 0)
		{
			Available = true;
		}
		else
		{
			Available = false;
			gameObject.SetActive(false);
		}
	}
	void OnDestroy(){
		allStars.Remove(this);
	}
	void OnTriggerEnter(Collider check)
	{	
		if (!Available) return;

		if (check.gameObject.layer == 8)
		{
			myStars.GetOneMore(transform.position);
			PlayerPrefs.SetInt("star-" + ID.ToString(),1);
			PlayerPrefs.Save();
			Available = false;
			gameObject.SetActive(false);
		}
	}
}
