/*
 * Measures the offset from p1 to p2 as a horizontal distance and a vertical difference. It also
 * gives a heading in degrees relative to initAngle, wrapped toward -180..180, and a pitch that is
 * negative when p2 is higher.
 */
using UnityEngine;

public class Param2Point {
	public float angleXZ;
	public float angleXY;
	public float distanceXZ;
	public float distanceY;

	Vector3 vDiff;

	public Param2Point() {
		vDiff = new Vector3 (0, 0, 0);
	}

	public void calculParam(Vector3 p1, Vector3 p2, float initAngle) {
		vDiff.x = p2.x - p1.x;
		vDiff.y = p2.y - p1.y;
		vDiff.z = p2.z - p1.z;
		distanceXZ = Mathf.Sqrt (vDiff.x * vDiff.x + vDiff.z * vDiff.z);
		distanceY = vDiff.y;
		
		// When p2 is directly above or below p1, both angles are set to 0 to avoid dividing by
		// zero.
		if (distanceXZ == 0.0f) {
			angleXZ = 0f;
			angleXY = 0f;
		} else {
			if (vDiff.x == 0) {
				if (vDiff.z <= 0) {
					angleXZ = 180f;
				} else {
					angleXZ = 0f;
				}
			} else {
				// Acos gives 0..180 measured from +z, and a negative x mirrors the result to
				// 180..360. For an offset of (-1,0,0), acos gives 90, which becomes 270.
				angleXZ = Mathf.Acos (vDiff.z / distanceXZ) * 180.0f / Mathf.PI;
			}
		 
			if (vDiff.x < 0) {
				angleXZ = 360 - angleXZ;
			}

			angleXZ = angleXZ - initAngle;
			if (angleXZ > 180)
				angleXZ = angleXZ - 360;
			if (angleXZ < -180)
				angleXZ = angleXZ + 360;
			
			angleXY = -Mathf.Atan (distanceY / distanceXZ) * 180.0f / Mathf.PI;
		}
	}

	public float maxDistance() {
		return Mathf.Max(distanceXZ, Mathf.Abs(distanceY));
	}
}
