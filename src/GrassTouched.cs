/*
 * During stepInGame, a layer 8 collider entering this trigger counts as a cone touch on the
 * mission's CheckMain.
 */
using UnityEngine;

public class GrassTouched : MonoBehaviour
{
    private CheckMain myCheckmain;

    private void Awake()
    {
        myCheckmain = (CheckMain)GameObject.Find("Mission").GetComponent(typeof(CheckMain));
    }

    private void OnTriggerEnter(Collider check)
    {
        if (Config.Step != Config.stepInGame)
            return;
        if (check.gameObject.layer == 8) myCheckmain.TouchCone();
    }
}
