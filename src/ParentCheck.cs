/*
 * Destroys its own GameObject immediately, once, when originalParentRoot or Config.currentMISSION
 * becomes null, and logs an error at Start if the root was never assigned.
 */
using UnityEngine;

public class ParentCheck : MonoBehaviour
{

	[Header("Public Members")]

	public Transform originalParentRoot;

	[Header("Debug (Readonly)")]

	private bool destroyCalled=false;

	// Use this for initialization
	void Start ()
	{
		if(originalParentRoot==null)
		{
			Debug.LogError("Original Parent Root is null - fix this");
		}
			
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(!destroyCalled)
		{
			if(originalParentRoot==null || Config.currentMISSION==null)
			{
				destroyCalled=true;

				DestroyImmediate(gameObject);
			}
		}

	
	}
}
