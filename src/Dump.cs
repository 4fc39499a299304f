/*
 * Adds no behaviour: Start is empty and the string field starts empty.
 */
using UnityEngine;

public class Dump : MonoBehaviour
{
		string o = string.Empty;
		
		void Start ()
		{
		}
		
}
