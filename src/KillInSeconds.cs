/*
 * Destroys its object once the accumulated fixed-step time reaches aliveTime, which defaults to
 * three seconds.
 */
using UnityEngine;

public class KillInSeconds : MonoBehaviour
{

    public float countedTime;
    public float aliveTime = 3f;

    private void FixedUpdate()
    {
        countedTime += Time.fixedDeltaTime;
        if (countedTime >= aliveTime)
        {
            DestroyImmediate(gameObject);
        }
    }
}
