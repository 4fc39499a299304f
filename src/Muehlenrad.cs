using UnityEngine;


public class Muehlenrad : MonoBehaviour {


    private Transform thisTransform;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {

        thisTransform = transform;

	}
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
        // Spins about local Z at 10 degrees per second, one turn every 36 seconds.
        thisTransform.Rotate(0, 0, Time.deltaTime * 10);
	}
}
