/*
 * While a car is fully airborne, it damps pitch by replacing the angular velocity with a spin
 * about the car's right axis, scaled to the tilt. FixedUpdate caches the rigidbody and CarControl
 * on first use, folds the local angles into -180 to 180, and records whether all wheels or no
 * wheels are grounded.
 */
using UnityEngine;

public class KeepUpright : MonoBehaviour
{

    public float xTriggerAngle = 4;
    public float zTriggerAngle = 4;
    public float xTriggerForce = -0.04f;
    public float zTriggerForce = -0.04f;
    [Header("Debug (Readonly)")]

    public Vector3 vecLocal2 = Vector3.zero;
    public Rigidbody cachedRigidBody;
    public CarControl cachedCarControl;
    public bool inAir;
    public bool onGround;



    public void FixedUpdate()
    {
        if (cachedRigidBody == null)
        {
            cachedRigidBody = GetComponent<Rigidbody>();
        }

        if (cachedCarControl == null)
        {
            cachedCarControl = GetComponent<CarControl>();
        }

        vecLocal2 = new Vector3(fixAngle(transform.localEulerAngles.x), 0, fixAngle(transform.localEulerAngles.z));

        // Both flags start true. A grounded wheel clears isInAir and an airborne wheel clears
        // isOnground, so mixed wheels leave both false and zero wheels leave both true.
        bool isOnground = true;
        bool isInAir = true;

        foreach (CarWheel cw in cachedCarControl.allWheels)
        {
            if (cw.getWheelCollider().isGrounded)
            {
                isInAir = false;
            }
            else
            {
                isOnground = false;
            }
        }

        onGround = isOnground;
        inAir = isInAir;

        if (isInAir)
        {
            if (Mathf.Abs(vecLocal2.x) > xTriggerAngle)
            {
                // For example, a tilt of 8 with a trigger of 4 gives unitDiff 2 and a rate of
                // -0.08; a tilt of -8 gives +0.08, so the sign opposes the tilt.
                float unitDiff = vecLocal2.x / xTriggerAngle;
                float toApplyForce = xTriggerForce * unitDiff;

                // This replaces all angular velocity rather than adding to it, so any yaw or roll
                // spin is dropped. Multiplying by the identity rotation leaves the vector
                // unchanged.
                cachedRigidBody.angularVelocity = Quaternion.identity * (cachedRigidBody.transform.right * toApplyForce);
            }
        }

    }



    /// <summary>
    /// Folds any angle into the range -180 to 180, e.g. 350 becomes -10, -370 becomes -10, and 180
    /// stays 180.
    /// </summary>
    public float fixAngle(float inAngle)
    {
        float working = inAngle;

        while (working >= 360)
        {
            working -= 360;
        }

        while (working < 0)
        {
            working += 360;
        }

        //anything not greater than 360

        if (working > 180)
        {
            working -= 360;
        }


        return working;
    }
}
