/*
 * Component holding only an integer index, with no behaviour.
 */
using UnityEngine;

public class WaypointTrigger : MonoBehaviour {
	
	

	public int m_Index = 0;
	
	
}
