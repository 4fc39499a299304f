/*
 * Marks a point with an index and side, registers itself with WaypointManager on Start, then
 * appends a random number to its name.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {
    
    public int m_Index = 0;

    public enum WaypointLocation
    {
        loc_left,
        loc_center,
        loc_right,
        loc_either
    }

    public WaypointLocation m_Location = WaypointLocation.loc_center;
    public bool m_isClaimed = false;

	void Start () 
    {
        //Register with WaypointManager
        WaypointManager.RegisterWaypoint(this);
		name += Random.value.ToString();
    }
}
