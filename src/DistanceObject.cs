/*
 * Concrete distance-managed object with no behaviour beyond DistanceObjectBase.
 */
using UnityEngine;

public class DistanceObject:DistanceObjectBase
{
    public DistanceObject()
    {
    }
}
