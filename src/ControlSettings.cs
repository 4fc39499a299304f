/*
 * Exposes four inspector-editable animation curves, three for turning and one named forward.
 */
using UnityEngine;

public class ControlSettings : MonoBehaviour {

	public AnimationCurve TURN_CURVE_STICK;
	public AnimationCurve TURN_CURVE_WHEEL;
	public AnimationCurve TURN_CURVE_TILT;

	public AnimationCurve FORWARD_CURVE;

}
