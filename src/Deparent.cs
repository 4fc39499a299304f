/*
 * Detaches a set of child transforms and joins this body to another rigidbody. payload runs when
 * F9 is held or when called directly, but only if the static launchedBy mission's subVehicleID
 * equals myVehicleID. It unparents and activates deparentTransforms, applies an optional camera
 * distance override, and then adds a ConfigurableJoint to joinMeTo.
 */
using UnityEngine;
using System.Collections.Generic;

public class Deparent : MonoBehaviour
{
    public float overrideCameraDistance;
    [Header("Public Members")]
    public List<Transform> deparentTransforms = new List<Transform>();
    public Transform joinMeTo;
    public int myVehicleID;

    [Header("Debug (Read Only)")]

    public bool didPayload;
    bool removedJoint;

    public static StartMission launchedBy;

    public ConfigurableJoint lastAddedJoint;


    void LateUpdate()
    {
        bool keyPayloadPress = false;
        if (Input.GetKey(KeyCode.F9)) {
                keyPayloadPress = true;
        }
        // didPayload is set before the call, so holding F9 fires only once, even when payload
        // returns early.
        if (!didPayload && keyPayloadPress) {
            didPayload = true;
            payload();
        }


        // Once joinMeTo is destroyed after a payload, the joint that pointed at it is removed.
        if (didPayload && joinMeTo == null)
        {
            if (lastAddedJoint != null)
            {
                DestroyImmediate(lastAddedJoint);
            }
        }
    }

    public void payload()
    {
        if (launchedBy == null) {

            
            Debug.Log("Deparent.cs: null launchedby on payload()");
            return;
        }

        if (launchedBy.subVehicleID != myVehicleID)
        {
            
            Debug.Log("Deparent.cs: Requested sub vehicle id " + launchedBy.subVehicleID + " own value: " + myVehicleID);
            return;
        }

        didPayload = true;
        foreach (Transform t in deparentTransforms)
        {
            t.transform.parent = null;
        }

        foreach (Transform t in deparentTransforms)
        {
            t.gameObject.SetActive(true);
        }

        // An override requires a CameraDistance on this object; zero leaves the distance
        // unchanged.
        if (overrideCameraDistance != 0)
        {
            CameraDistance cd = GetComponent<CameraDistance>();
            cd.myCameraDistance = overrideCameraDistance;
            cd.payload();
        }

        // Each successful payload adds another joint, and only the latest is kept in
        // lastAddedJoint.
        ConfigurableJoint j = gameObject.AddComponent<ConfigurableJoint>();
        j.connectedBody = joinMeTo.GetComponent<Rigidbody>();
        j.xMotion = ConfigurableJointMotion.Locked;
        j.yMotion = ConfigurableJointMotion.Limited;
        j.zMotion = ConfigurableJointMotion.Locked;
        j.angularXMotion = ConfigurableJointMotion.Locked;
        j.angularYMotion = ConfigurableJointMotion.Limited;
        j.angularZMotion = ConfigurableJointMotion.Locked;


        var sl = new SoftJointLimit();
        // Yaw may swing up to 15 degrees either way; all other rotation is locked.
        sl.limit = 15;
        j.angularYLimit = sl;

        lastAddedJoint = j;

    }
}
