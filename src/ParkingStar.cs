/*
 * Deactivates itself when a layer 8 collider enters and credits one star to the ParkingMain on its
 * parent.
 */
using UnityEngine;

public class ParkingStar : MonoBehaviour
{
    private ParkingMain myMission;

    private void Start()
    {
        myMission = (ParkingMain)transform.parent.GetComponent(typeof(ParkingMain));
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
