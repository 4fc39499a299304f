/*
 * Forwards ongoing collisions with layer-8 objects to a RadarMain, which turns them into arrest
 * progress.
 */
using UnityEngine;

public class RadarCollide : MonoBehaviour {
    public RadarMain myMission;
    void Start () {
    }

    void OnCollisionStay(Collision check)
    {
        // Contact only counts during stepInGame and stepInGameButNotReady.
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady) return;

        if (check.gameObject.layer == 8 && myMission != null)
            myMission.currentlyCollide();
    }
}
