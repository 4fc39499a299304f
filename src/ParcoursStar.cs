/*
 * A pickup that, when a layer 8 collider enters, deactivates itself and reports to the
 * ParcoursMain on its parent.
 */
using UnityEngine;

public class ParcoursStar : MonoBehaviour
{
    private ParcoursMain myMission;

    private void Start()
    {
        myMission = (ParcoursMain)transform.parent.GetComponent(typeof(ParcoursMain));
    }

    private void OnTriggerEnter(Collider check)
    {
        if (check.gameObject.layer == 8 && gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            myMission.getStar();
        }
    }
}
