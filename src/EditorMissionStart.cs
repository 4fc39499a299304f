/*
 * Empty component; it adds nothing except its presence on a GameObject.
 */
using UnityEngine;

public class EditorMissionStart : MonoBehaviour {
}
