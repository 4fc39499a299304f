/*
 * DistanceObjectBase variant that reports isMission as true.
 */
using UnityEngine;

public class DistanceObjectMission:DistanceObjectBase
{
    public DistanceObjectMission()
    {
    }

    public override bool isMission
    {
        get
        {
            return true;
        }
    }
}
