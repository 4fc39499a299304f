/*
 * Reacts once to the player car (layer 8) entering its trigger: it counts the hit on the Mission
 * object's DemolitionCount, plays its audio and can spawn an effect. If a rigidbody is found above
 * the collider, every rigidbody in this object's tree turns dynamic and is pushed away, and one
 * second later the tree moves to the Player layer. Two physics steps after the hit, the tree moves
 * to the AI layer.
 */
using UnityEngine;

public class DemolitionOne : MonoBehaviour {
	
	public bool isCollided;
	public int changeLayerNextFrame = 0;
	public Transform balloonExplode;
	
	private DemolitionCount myDemoCount;
	
	// Use this for initialization
	void Start () 
	{
		myDemoCount = GameObject.Find("Mission").GetComponent(typeof(DemolitionCount)) as DemolitionCount;
		isCollided=false;
	}
	
	void setLayerRecursive_invoke()
	{
		setLayerRecursive(transform, "Player");
	}
	
	void setLayerRecursive(Transform inTransform, string inLayer = "AI")
	{		
		inTransform.gameObject.layer = LayerMask.NameToLayer(inLayer);

		foreach (Transform child in inTransform) 
		{
			setLayerRecursive(child,inLayer);
        }
	}
	
	void addImpulseRecursive(Transform inTransform, Rigidbody playerCar)
	{	

		if(inTransform.GetComponent<Rigidbody>())
		{		
			inTransform.GetComponent<Rigidbody>().isKinematic = false;
			inTransform.GetComponent<Rigidbody>().useGravity = true;
			
			var explosion = inTransform.position - playerCar.position;	
			// The force points away from the car plus along its heading, scaled by the car's speed
			// times 250. At 10 m/s, the summed direction is multiplied by 2500.
			var DemolitionForce = (explosion.normalized + playerCar.transform.forward)  
				* playerCar.velocity.magnitude * 0.5f * 500;
			
			inTransform.GetComponent<Rigidbody>().AddForce(DemolitionForce);
		}
		foreach (Transform child in inTransform) 
		{
			addImpulseRecursive(child,playerCar);
        }
	}
	

	void FixedUpdate ()
	{	
		if(changeLayerNextFrame>0)
		{
			changeLayerNextFrame--;
			if(changeLayerNextFrame==0)
			{
				setLayerRecursive(transform);
			}
		}
	}
	
	Rigidbody rigidBodyInParent(Collider inCollider)
	{
		// The search starts at the collider's grandparent, so a rigidbody on the direct parent is
		// never returned.
		var myparent = inCollider.transform.parent;
		while(myparent != null)
		{
			myparent = myparent.parent;
			if(myparent != null && myparent.GetComponent<Rigidbody>()!=null)
			{
				return myparent.GetComponent<Rigidbody>();
			}
		}
		
		return null;
	}
	
	void OnTriggerEnter(Collider check)
	{


		if(check.gameObject.layer==8 && !isCollided) 
		{
			var playerCar = rigidBodyInParent(check);
			if(playerCar!=null)
			{
				addImpulseRecursive(transform,playerCar);
				Invoke("setLayerRecursive_invoke", 1f);	
			}
			
			if(changeLayerNextFrame==0)
			{
				changeLayerNextFrame=2;
			}
			
			isCollided=true;
			
			myDemoCount.touchObject();
			audio.Play();
			
			
			if(balloonExplode!=null)
				Instantiate(balloonExplode,transform.position+Vector3.up*1f,transform.rotation);
			
			
		}
		
	}
}
