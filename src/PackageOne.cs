/*
 * A package the player collects once by entering its trigger during stepInGame. Collecting it
 * plays sounds, calls OneMore on the scene's FindPackages, hides the package and plays six clips
 * around it.
 */
using UnityEngine;

public class PackageOne : MonoBehaviour
{
    private Rigidbody thisRigidbody;
    private Transform thisTransform;
    public bool isCollected;
    private Param2Point myParam2Point;
    private FindPackages myMission;

    private void Awake()
    {
        myMission = GameObject.Find("Mission").GetComponent<FindPackages>();

        thisRigidbody = rigidbody;
        thisTransform = transform;
        myParam2Point = new Param2Point();
    }

    private void FixedUpdate()
    {
        if (Config.Step != Config.stepInGame)
            return;
        if (isCollected)
            return;
    }

    private void OnTriggerEnter(Collider check)
    {
        if (Config.Step != Config.stepInGame)
            return;

        // isCollected stops a second entry from counting the same package twice.
        if (check.gameObject.layer == 8 && !isCollected)
        {
            isCollected = true;
            GameObject.Find("ClicButton").audio.Play();
            AudioSource.PlayClipAtPoint(audio.clip, transform.position);

            myMission.OneMore();

            gameObject.SetActive(false);

            for (var i = 0; i < 6; i++)
                ManageObject.playClip(transform.position
                                      + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1))
                                      + Vector3.up);
        }
    }
}
