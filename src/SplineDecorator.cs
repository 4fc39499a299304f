/*
 * On awake, places frequency × items.Length copies of the item prefabs evenly along the spline,
 * cycling through the items, optionally facing along the spline, and parents them here.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {
	
	public BezierSpline spline;

	public int frequency;
	public bool lookForward;

	public Transform[] items;

	private void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		float stepSize = frequency * items.Length;
		// Open splines divide by count−1 so copies reach both ends (4 copies: 0, 1/3, 2/3, 1);
		// loops divide by count; a single copy avoids dividing by zero.
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int index = 0;
		for (int p = 0; p < frequency; p++) {
			for (int j = 0; j < items.Length; j++) {
				Transform item = Instantiate(items[j]) as Transform;
				
				Vector3 position = spline.GetPoint(index * stepSize);
				item.transform.localPosition = position;

				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(index * stepSize));
				}
				item.parent = transform;
				
				index++;
			}
		}
	}
}
