/*
 * Keeps static references to the player car and the AllControls object, and swaps the car for
 * another model in place. respawn loads the prefab car/Car plus the id from Resources at the old
 * car's position and rotation, destroys the old car, caches the new one, reactivates AllControls,
 * and starts the new car's movement and input components.
 */
using UnityEngine;

public class CarCache : MonoBehaviour
{
    public static GameObject cachedCar;
    public static GameObject cachedAllControls;
    void Awake()
    {
        // respawn reads this, so some car must have run Awake before respawn is first called.
        cachedCar = gameObject;
    }

    public static void respawn(int inCar)
    {
        Debug.Log(" Doing Respawn: " + inCar);

        Config.CAR = inCar;

        GameObject oldCar = cachedCar;

        var oldPos = oldCar.transform.position;
        var oldRot = oldCar.transform.rotation;

        GameObject nuCar = Instantiate(
                Resources.Load("car/Car" + Config.CAR),
                oldPos,
                oldRot) as GameObject;
        nuCar.name = "Player";
        Debug.Log(" Spawning: " + inCar);
        //transfer control(kinda hacky, although it works)
        Destroy(oldCar);


        cachedCar = nuCar;

        // GameObject.Find skips inactive objects, so this lookup works only while AllControls is
        // active; keeping the reference lets later calls reactivate it.
        if (cachedAllControls == null) {
            cachedAllControls = GameObject.Find("AllControls");
        }

        if (cachedAllControls != null)
            cachedAllControls.SetActive(true);
        nuCar.GetComponent<PlayerMove>().StartMe();
        nuCar.GetComponent<InputClavier>().StartMe();
        nuCar.GetComponent<InputTactil>().StartMe();
    }

}
