using UnityEngine;

public class FindUnlockedLevel: MonoBehaviour
{
    public static int requiredvehicle = 0;
    public void FindHighestClicked()
    {
        ManageMission mm = GameObject.Find("Missions").GetComponent<ManageMission>();
        GameObject p = GameObject.Find("Player");

        CarInfo ci = CarInfo.getCarDetails(requiredvehicle);
        int desiredLevel = ci.unlockedByLevel;
        StartMission s = mm.getMissionByID(desiredLevel);
        // When no mission has the car's unlock level, this falls back to mission 1.
        if (s == null)
        {
            desiredLevel = 1;
            s = mm.getMissionByID(desiredLevel);
        }

        // For a locked mission, this recurses with that mission's car and walks back until it
        // finds an unlocked mission.
        if (!s.isUnlocked())
        {
            requiredvehicle = s.loadCarID;
            FindHighestClicked();
            return;
        }

        Transform t = s.ReSpawn;

        p.transform.position = t.transform.position;
        p.transform.rotation = t.transform.rotation;

        // Velocities are cleared so the moved car does not keep its momentum.
        p.transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        p.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;

    }

}
