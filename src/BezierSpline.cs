using UnityEngine;

/// <summary>
/// Cubic Bezier curves joined end to end. Points are local to this transform: curve i uses
/// points 3i to 3i+3, so the array holds 3 * CurveCount + 1 entries (at least four). The whole
/// spline runs over t from 0 to 1, each curve taking an equal share.
/// </summary>
public class BezierSpline : MonoBehaviour {

	public Vector3[] points;

	/// <summary>
	/// The intro camera stop at each joint, in order: entry i sits on points[3i], the start of
	/// curve i, and the last on the end point.
	/// </summary>
	public CamIntroPos[] introPositions;

	[SerializeField]
	private bool loop;

	/// <summary>
	/// A looping spline ends where it starts; setting it true moves the last point onto the first.
	/// </summary>
	public bool Loop {
		get {
			return loop;
		}
		set {
			loop = value;
			if (value && points != null && points.Length > 0) {
				points[points.Length - 1] = points[0];
			}
		}
	}

	public int CurveCount {
		get {
			return (points.Length - 1) / 3;
		}
	}

	public Vector3 GetPoint (float t) {
		int i = CurveIndex(ref t) * 3;
		return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
	}

	public Vector3 GetVelocity (float t) {
		int i = CurveIndex(ref t) * 3;
		// As in BezierCurve, subtracting the position keeps rotation and scale but drops
		// translation.
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) -
			transform.position;
	}

	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}

	/// <summary>
	/// The stop at the start of the curve that t is on (the last stop passed); t of 1 or more
	/// gives the end stop. Null when there is no entry for it.
	/// </summary>
	public CamIntroPos GetCamIntroPos (float t) {
		if (introPositions == null) {
			return null;
		}
		int i = (t >= 1f) ? CurveCount : CurveIndex(ref t);
		if (i < 0 || i >= introPositions.Length) {
			return null;
		}
		return introPositions[i];
	}

	/// <summary>
	/// Turns a spline t into the curve it falls on and the t within that curve; t is clamped to
	/// 0..1, and 1 is the end of the last curve.
	/// </summary>
	private int CurveIndex (ref float t) {
		int count = CurveCount;
		if (t >= 1f) {
			t = 1f;
			return count - 1;
		}
		t = Mathf.Clamp01(t) * count;
		int i = (int)t;
		t -= i;
		return i;
	}
}
