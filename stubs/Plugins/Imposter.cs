// Stands in for the billboard-imposter LOD plug-in (Imposter): it holds its settings and draws nothing.
using UnityEngine;

public class Imposter : MonoBehaviour
{
	public float maxDistance, angleTolerance, distanceTolerance, zOffset;
}
