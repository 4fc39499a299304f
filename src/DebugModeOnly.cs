/*
 * Deactivates its own object on Awake unless Config.DEBUG is set.
 */
using UnityEngine;

public class DebugModeOnly : MonoBehaviour
{

		void Awake ()
		{
				if (!Config.DEBUG) {
						gameObject.SetActive(false);
				}
		}
}
