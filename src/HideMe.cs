/*
 * Hides this object's renderer on Awake; the object itself stays active.
 */
using UnityEngine;

public class HideMe : MonoBehaviour
{
		void Awake()
		{
				renderer.enabled = false;
		}
}
