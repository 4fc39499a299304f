using UnityEngine;

public class BoxContainer : MonoBehaviour {

    [Header("Public Members")]
    public bool isAiVehicle;

    [Header("Debug (Readonly)")]
    public CheckBoxes myCheckBoxes;
    public RadarBoxes myRadarBoxes;
    public CheckMain myCheckMain;
    public FollowCar myFollowCar;
    public int boxesCarried = 0;
    public int boxesKnockedOut = 4;

    public Transform originalParent;
    public Transform cachedPositionSource;

    bool didLateStart = false;

    /// <summary>
    /// Setup runs once, on the first LateUpdate where Step is stepInGameButNotReady; the flag
    /// is set before any lookup, so a throw below is not retried.
    /// </summary>
    void LateUpdate () {
        // Only do this once
        if (Config.Step != Config.stepInGameButNotReady) return;
        if (didLateStart)     return;
        didLateStart = true;

        // Mission type picks the counter: follow-me, checkpoint, radar boxes or carry things.
        // Each branch expects an object named "Mission" with that component.
        if (Config.currentMISSION != null &&
            Config.currentMISSION.Type == Config.typeFollowMe &&
            Config.currentMISSION.opt3 == 3
        ) {
            myFollowCar = GameObject.Find("Mission").GetComponent<FollowCar>();
        } else if (Config.currentMISSION != null &&
            Config.currentMISSION.Type == Config.typeCheckpoint &&
            Config.currentMISSION.opt1 == 1 &&
            Config.currentMISSION.opt2 == 1
        ) {
            myCheckMain = GameObject.Find("Mission").GetComponent<CheckMain>();
        } else if (Config.currentMISSION != null &&
            Config.currentMISSION.Type == Config.typeRadarBoxes
        ) {
            myRadarBoxes = GameObject.Find("Mission").GetComponent<RadarBoxes>();
        } else if (Config.currentMISSION != null &&
            Config.currentMISSION.Type == Config.typeCarryThings
        ) {
            myCheckBoxes = GameObject.Find("Mission").GetComponent<CheckBoxes>();
            myCheckBoxes.UpdateBoxCount(boxesKnockedOut);
        } else {
            // Other missions switch the container off; the rest of this method still runs this
            // frame.
            gameObject.SetActive(false);
        }

        // Only the player's container follows the truck; originalParent is kept first because
        // Update destroys the container once either reference is null.
        if (!isAiVehicle) {
            // Find the *real* cached originalParent
            originalParent = transform.parent;

            // Cache our source position lazily, in case collisions reset our local c0ord; the
            // truck is the current car, as the car it replaced is only destroyed at frame end
            cachedPositionSource = CarCache.cachedCar.transform.Find("pos_boxtrigger");

            // Attach ourself to this location every frame
            transform.parent = cachedPositionSource;
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }

        // Make sure box leaves previous vehicle before enabling subs
        Invoke("invokable_enableSubObjects", 0.4f);
    }

    /// <summary>
    /// Every child is activated, including ones inactive before, and Rigidbody motion is zeroed so
    /// boxes start at rest.
    /// </summary>
    public void invokable_enableSubObjects () {
        // Reenable subobjects that master race resets to false, regardless of whether they were enabled before
        foreach (Transform child in transform) {
            child.gameObject.SetActive(true);

            // Reset our velocity and angular velocity
            if (child.GetComponent<Rigidbody>()) {
                child.GetComponent<Rigidbody>().velocity        = Vector3.zero;
                child.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
        }
    }

    void Update () {
        // Once set up, the container goes when the mission prefab or the truck is gone.
        if (!isAiVehicle && didLateStart) {
            // If we're a redundant box container, destroy ourself. Our parent or original buddy was destroyed :/
            if ((originalParent == null) || // Crashed vehicle? Or re-enable?
                (cachedPositionSource == null)
            ) {
                Debug.Log("removing box container");
                DestroyImmediate(gameObject);
            }
        }
    }

    void OnTriggerEnter (Collider other) {
        // Any collider whose name contains "carrybox", in any case, counts. Enter and exit move
        // one box between the two counters, so their sum stays at its start value of 4. Neither is
        // clamped.
        if (other.name.ToLower().IndexOf("carrybox") > -1) {
            boxesCarried++;
            boxesKnockedOut--;

            if (myCheckBoxes != null) {
                // CheckBoxes, CheckMain and FollowCar get the carried count; RadarBoxes gets the
                // knocked-out count.
                myCheckBoxes.UpdateBoxCount(boxesCarried);
            }

            if (myRadarBoxes != null) {
                myRadarBoxes.UpdateBoxCount(boxesKnockedOut);
            }

            if (myCheckMain != null) {
                myCheckMain.UpdateBoxCount(boxesCarried);
            }

            if (myFollowCar != null) {
                myFollowCar.UpdateBoxCount(boxesCarried);
            }
        }
    }

    void OnTriggerExit (Collider other) {
        if (other.name.ToLower().IndexOf("carrybox") > -1) {
            Debug.Log("minus one " + other.name);
            boxesCarried--;
            boxesKnockedOut++;

            if (myCheckBoxes != null) {
                myCheckBoxes.UpdateBoxCount(boxesCarried);
            }

            if (myRadarBoxes != null) {
                myRadarBoxes.UpdateBoxCount(boxesKnockedOut);
            }

            if (myCheckMain != null) {
                myCheckMain.UpdateBoxCount(boxesCarried);
            }

            if (myFollowCar != null) {
                myFollowCar.UpdateBoxCount(boxesCarried);
            }
        }
    }
}
