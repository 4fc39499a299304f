/*
 * Applies this object's camera distance to the CameraMove on the scene object named Main Camera,
 * at Start and whenever payload is called again.
 */
using UnityEngine;

public class CameraDistance : MonoBehaviour
{
    [Header("Zero = default")]

    public float myCameraDistance = 6.0f;

    void Start()
    {
        payload();
    }

    public void payload()
    {
        CameraMove cm = GameObject.Find("Main Camera").GetComponent<CameraMove>();

        if (myCameraDistance == 0)
        {
            cm.setDistance(cm.DistanceDefault);

        }
        else
        {
            cm.setDistance(myCameraDistance);
        }
    }
}
