/*
 * Resets an object when a caller reports through UpdateState that it has left view. The position
 * and rotation captured at the first Start are put back, either at once or after
 * returnWhenHiddenAfterTime, and smashable objects are frozen again. A smashable object turns
 * physical when hit from an accepted layer, and ManageObject plays a clip at the hitter's
 * position. restorePosition only moves the object once Start has stored its pose, because
 * gotInitialPosition guards that pose.
 */
using UnityEngine;

public class DistanceObjectBase:MonoBehaviour
{
    [Header("Public members")]
    public bool addImposter;
    public bool isTraffic;
    public bool isSmashable;
    public bool returnWhenHidden;
    public float returnWhenHiddenAfterTime = 2f;
    public float distanceMultiplier = 1f;
    [Header("Debug (readonly)")]
    public bool gotInitialPosition;
    public Vector3 initialPosition = Vector3.zero;
    public Vector3 initialRotation = Vector3.zero;
    public bool lastStateVisible;
    public float lastKnownDistance;
    public bool inSmashedState;
    public bool pendingHide;
    public float lastHideTime;
    public float startTime;
    /// <summary>
    /// Each of these components gets OnRestored called through Invoke with zero delay every time
    /// restorePosition runs.
    /// </summary>
    public MonoBehaviour[] notifyComponents;
    /// <summary>
    /// UpdateState clears this and both reason flags whenever it sees the object visible.
    /// </summary>
    public float stopCheckingMeUntill;
    public bool stopCheckingReasonIsPlayer;
    public bool stopCheckingReasonIsProximity;
    private Transform _cachedTransform;
    /// <summary>
    /// Shared by all instances. The first doAddImposter call searches the scene once for an
    /// Imposter to copy settings from, and the search isn't repeated even if none was found.
    /// </summary>
    public static Imposter sourceImposter;
    public static bool lookedForSourceImposter;

    public virtual float distance
    {
        get
        {
            // For example, ObjectDistance 100 with distanceMultiplier 1.5 gives 150.
            return Config.ObjectDistance * distanceMultiplier;
        }
    }

    public virtual bool isMission
    {
        get
        {
            return false;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            if (_cachedTransform == null)
                _cachedTransform = transform;
            return _cachedTransform;
        }
    }


    /// <summary>
    /// Calls onStateChange only when visibility differs from the last call. While hidden, it
    /// restores the pose once the pending-hide timer has run past the delay. For example, an object
    /// hidden at 10 s with a delay of 2 is restored on the first call after 12 s.
    /// </summary>
    public void UpdateState(bool visible)
    {
        if (lastStateVisible != visible)
            onStateChange(visible);
        lastStateVisible = visible;
        if (!visible)
        {
            if (returnWhenHidden && pendingHide && Time.time > lastHideTime + returnWhenHiddenAfterTime)
            {
                pendingHide = false;
                restorePosition();
            }
        }
        else
        {
            // Becoming visible again cancels any pending restore.
            pendingHide = false;
            lastHideTime = -0.24f;
            stopCheckingMeUntill = 0f;
            stopCheckingReasonIsPlayer = false;
            stopCheckingReasonIsProximity = false;
        }
    }

    public void Awake()
    {
        // startTime is the reference for the 1.4-second grace period that isValidLayer applies to
        // layers 9 and 11.
        startTime = Time.time;
    }

    /// <summary>
    /// Only objects flagged addImposter or isSmashable that lack an Imposter get one. The new
    /// Imposter copies maxDistance, both tolerances and zOffset from the scene's source imposter
    /// when there is one.
    /// </summary>
    public void doAddImposter()
    {
        if (!addImposter && !isSmashable)
            return;
        if (GetComponent<Imposter>() != null)
            return;
        if(!lookedForSourceImposter)
        {
            lookedForSourceImposter = true;
            sourceImposter = FindObjectOfType<Imposter>();
        }
        Imposter newImposter = gameObject.AddComponent<Imposter>();
        if (sourceImposter != null)
        {
            newImposter.maxDistance = sourceImposter.maxDistance;
            newImposter.angleTolerance = sourceImposter.angleTolerance;
            newImposter.distanceTolerance = sourceImposter.distanceTolerance;
            newImposter.zOffset = sourceImposter.zOffset;
        }
    }

    public void Start()
    {
        // The pose is captured only once, so it is always the pose at the first Start.
        if (gotInitialPosition)
            return;
        gotInitialPosition = true;
        initialPosition = transform.position;
        initialRotation = transform.localEulerAngles;
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        if (boxCollider == null)
            return;
        // Raises an attached BoxCollider's center 0.1 units, once, together with the pose capture.
        boxCollider.center = boxCollider.center + (Vector3.up * 0.1f);
    }

    /// <summary>
    /// Any moving rigidbody is stopped first. A smashable object becomes kinematic and collidable
    /// again when shown; when hidden it is frozen, stops colliding and goes back to its stored
    /// pose. Afterwards, hiding with returnWhenHidden either restores at once for a zero delay or
    /// starts the timer that UpdateState checks.
    /// </summary>
    public void onStateChange(bool visible)
    {
        if (rigidbody != null && !rigidbody.isKinematic)
        {
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
        }
        if (isSmashable)
        {
            if (visible)
            {
                inSmashedState = false;
                rigidbody.isKinematic = true;
                rigidbody.detectCollisions = true;
                rigidbody.collider.enabled = true;
            }
            else
            {
                if (rigidbody != null)
                {
                    rigidbody.isKinematic = true;
                    rigidbody.detectCollisions = false;
                    rigidbody.collider.enabled = false;
                    rigidbody.useGravity = false;
                }
                inSmashedState = false;
                restorePosition();
            }
        }
        // The pendingHide check stops a repeated hide from restarting lastHideTime.
        if (visible || !returnWhenHidden || pendingHide)
            return;
        if (returnWhenHiddenAfterTime == 0f)
            restorePosition();
        else
        {
            pendingHide = true;
            lastHideTime = Time.time;
        }
    }

    /// <summary>
    /// Zeroing velocity on a non-kinematic body stops the restored object from carrying on with its
    /// old momentum.
    /// </summary>
    public void restorePosition()
    {
        if (gotInitialPosition)
        {
            transform.position = initialPosition;
            transform.eulerAngles = initialRotation;
        }
        foreach (MonoBehaviour component in notifyComponents)
        {
            component.Invoke("OnRestored", 0f);
        }
        if (rigidbody == null || rigidbody.isKinematic)
            return;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// Layers 8 and 12 always count as hits. Layers 9 and 11 count only 1.4 seconds after Awake, so
    /// a startTime of 3.0 accepts them from time 4.4 on.
    /// </summary>
    private bool isValidLayer(int inLayer)
    {
        if (inLayer == 8 || inLayer == 12)
            return true;
        if (inLayer == 9 || inLayer == 11)
        {
            if(Time.time > startTime + 1.4f)
                return true;
        }
        return false;
    }

    /// <summary>
    /// inSmashedState limits a smashable object to one reaction per accepted hit until
    /// onStateChange clears it. The hit turns on gravity and full physics.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        if (!isSmashable || inSmashedState || !isValidLayer(collision.gameObject.layer)) // layer 8 : obstacle , 12 : CarFull 9 or 11 : player car
            return;
        inSmashedState = true;
        ManageObject.playClip(collision.gameObject.transform.position);
        if (rigidbody != null)
        {
            rigidbody.isKinematic = false;
            rigidbody.detectCollisions = true;
            rigidbody.collider.enabled = true;
            rigidbody.useGravity = true;
        }
    }
}
