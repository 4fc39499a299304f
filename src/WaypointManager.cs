using UnityEngine;
using System.Collections.Generic;

// Creates a static class object which tracks Waypoints, and their Indexes.

public class WaypointManager {

    //List of all current waypoints
    private static List<Waypoint> _waypointList = new List<Waypoint>();

    //Index 
    private static int _highestLevelIndex = 0;
    public static int highestWaypointIndex { get { return _highestLevelIndex; } }

    //When set, clearWaypoints also empties the waypoint list.
    public static bool forceTestLevels = false;

    //Registration functon
    public static void RegisterWaypoint(Waypoint inPoint)
    {
        if (inPoint != null)
        {
            //Add point to list
            if(_waypointList.IndexOf(inPoint) == -1)
            {
                _waypointList.Add(inPoint);

                //Set new highest point level index
                if (inPoint.m_Index > _highestLevelIndex)
                {
                    _highestLevelIndex = inPoint.m_Index;
                }

            }        
            else
            {
                Debug.LogError("WaypointManager.RegisterWaypoint(): Attempt to register duplicate waypoint");
            }
        }
        else
        {
            Debug.LogError("WaypointManager.RegisterWaypoint(): Recieved null Waypoint");
        } 
    }

    // un claim every waypoint before the ai starts
    public static void unClaimWaypoints()
    {
        foreach (Waypoint w in _waypointList)
        {
            // Entries may be destroyed Unity objects from an earlier level, so each one is
            // null-checked.
            if (w != null)
            {
                w.m_isClaimed = false;
            }
        }

    }

    // clears way points before each level
    public static void clearWaypoints()
    {
        // Without forceTestLevels the list persists across levels, so destroyed waypoints stay in
        // it as null entries.
        if(forceTestLevels == true)
        {
            for (int i = 0; i < _waypointList.Count; i++)
            {
                _waypointList[i] = null;
            }
            _waypointList.Clear();
        }
        // After this, highestWaypointIndex reads -1 until a waypoint with index 0 or higher
        // registers.
        _highestLevelIndex = -1; 
    }

    //Return closest waypoint in list closest to inPosition.
    //Return null if no Waypoints are found of index "inIndex".
    public static Waypoint getClosestWaypoint(Vector3 inPosition, int inIndex = -1, float inChanceOfError = 0f, 
        Waypoint.WaypointLocation inPreferedLocation = Waypoint.WaypointLocation.loc_either)
    {
        Waypoint closest = null;
        float closestDist = -1;

        bool hasErrored = (inPreferedLocation != Waypoint.WaypointLocation.loc_either) ? true : false;
		// This overrides the line above, so the random error branch below never runs and
		// inChanceOfError has no effect.
		hasErrored = true;
        // Destroyed waypoints from an earlier level stay in the list, so each one is null-checked.
        foreach (Waypoint p in _waypointList)
        {
            if (p == null) continue;
            //Do they meet the location requirement at test position
            if (inPreferedLocation == Waypoint.WaypointLocation.loc_either || p.m_Location == inPreferedLocation)
            {
                //Is Waypoint of appropriate index
                if (inIndex == -1 || p.m_Index == inIndex)
                {
                    //Offset from test position, with height weighted more
                    Vector3 dif = inPosition - p.transform.position;

					// Height counts 4 times; once squared, 1 unit up weighs as much as 4 units
					// across.
					dif.Scale(new Vector3(1f, 4f, 1f));
					
                    // Squared distance keeps the order of true distance without a square root.
                    float distSquared = dif.sqrMagnitude;

                    //is distSquared smaller than closestDist ?
                    if (distSquared < closestDist || closestDist == -1f)
                    {
                        //Apply errors
                        bool err = false;
                        if (!hasErrored && Random.value < inChanceOfError)
                        {
                            err = true;
                            hasErrored = true;
                        }

                        if (!err)
                        {
                            closestDist = distSquared;
                            closest = p;
                        }

                        err = false;
                    }
                }
            }
        }

        return closest;
    }

    //Outstream all vars, debug data
    public static void debug()
    {

        // Logs the list's type name, not its contents.
        Debug.Log(" WaypointList : " + _waypointList);
        Debug.Log(" Num Waypoints : " + _waypointList.Count);
    }
}
