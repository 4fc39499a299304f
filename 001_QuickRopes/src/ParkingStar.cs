using UnityEngine;

public class ParkingStar : MonoBehaviour
{
    private ParkingMain myMission;

    private void Start()
    {
        // Parent must carry ParkingMain.
        myMission = (ParkingMain)transform.parent.GetComponent(typeof(ParkingMain));
    }

    private void OnTriggerEnter(Collider check)
    {
        // No active check, so two trigger events in one frame can count this star twice.
        if (check.gameObject.layer == 8)
        {
            gameObject.SetActive(false);
            myMission.getStar();
        }
    }
}
