using UnityEngine;

public class FollowPlayerCar : MonoBehaviour
{
    GameObject playerCar;
    // Use this for initialization
    void Start()
    {
        playerCar = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing if no Player existed at Start. The object is not searched for again.
        if (playerCar != null)
        {
            transform.position = playerCar.transform.position;
            transform.rotation = playerCar.transform.rotation;
        }
    }
}
