/*
 * Moves the player to the respawn point of a mission chosen from the static requiredvehicle, and
 * stops all of its motion. The car's unlockedByLevel gives the mission ID, falling back to mission
 * 1 when no mission has that ID.
 */
using UnityEngine;

public class FindUnlockedLevel: MonoBehaviour
{
    public static int requiredvehicle = 0;
    public void FindHighestClicked()
    {
        ManageMission manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        GameObject player = GameObject.Find("Player");

        CarInfo carInfo = CarInfo.getCarDetails(requiredvehicle);
        int desiredLevel = carInfo.unlockedByLevel;
        StartMission mission = manageMission.getMissionByID(desiredLevel);
        if (mission == null)
        {
            desiredLevel = 1;
            mission = manageMission.getMissionByID(desiredLevel);
        }

        // For a locked mission, it switches requiredvehicle to that mission's loadCarID and
        // recurses until it reaches an unlocked mission. requiredvehicle keeps the last car tried.
        if (!mission.isUnlocked())
        {
            requiredvehicle = mission.loadCarID;
            FindHighestClicked();
            return;
        }

        Transform respawn = mission.ReSpawn;

        player.transform.position = respawn.position;
        player.transform.rotation = respawn.rotation;

        player.transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        player.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;

    }

}
