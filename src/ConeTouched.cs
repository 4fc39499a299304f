/*
 * When an object on layer 8 hits this cone during the in-game step, the cone reports the touch
 * once to the Mission's CheckMain and CheckAlt components. If CheckAlt is present, the cone is
 * also launched away from the player and deactivated three seconds later.
 */
using UnityEngine;

public class ConeTouched : MonoBehaviour {

    CheckMain myCheckmain;
    CheckAlt myCheckAlt;
    Rigidbody playerRigidBody;
    bool isAwakened;
    bool hasTouched;

    void Awake() {
        myCheckmain = (CheckMain)GameObject.Find("Mission").GetComponent(typeof(CheckMain));
        myCheckAlt = (CheckAlt)GameObject.Find("Mission").GetComponent(typeof(CheckAlt));
        playerRigidBody = (Rigidbody)GameObject.Find("Player").GetComponent(typeof(Rigidbody));
    }


    void OnCollisionEnter(Collision check) {
        // A Rigidbody is added on any collision, even outside the in-game step.
        if (rigidbody == null)
            gameObject.AddComponent<Rigidbody>();
        if (Config.Step != Config.stepInGame)
            return;
        // hasTouched limits each cone to reporting a single touch.
        if (check.gameObject.layer == 8 && !hasTouched)
        {
            hasTouched = true;
            if (myCheckmain != null)
                myCheckmain.TouchCone();
            if (myCheckAlt != null)
            {
                myCheckAlt.TouchCone();
                // Only the CheckAlt path launches the cone.
                bringToLife();
            }
        }
            
    }

    public void bringToLife() {

        if (isAwakened)
            return;
        if (rigidbody == null)
            gameObject.AddComponent<Rigidbody>();
        Vector3 forward = playerRigidBody.transform.forward * -1f;
        forward += playerRigidBody.transform.up;
        forward += playerRigidBody.transform.right * Random.Range(-0.2f, 0.2f);
        // The direction is backward plus up plus a small sideways jitter, scaled by ten times the
        // player's speed; for example, a speed of 5 multiplies it by 50.
        forward *= playerRigidBody.velocity.magnitude * 10f;
        rigidbody.velocity = forward;
        rigidbody.isKinematic = false;
        // Invoke calls hide by name, so renaming hide would stop the cone from vanishing.
        Invoke("hide", 3f);
    }

    public void hide() {
        gameObject.SetActive(false);
    }
}
