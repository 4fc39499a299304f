/// <summary>
/// What a SplineWalker does at the end of its spline.
/// </summary>
public enum SplineWalkerMode {
	// Stops at the end.
	Once,
	// Starts again from the beginning.
	Loop,
	// Turns around and walks back, then forward again.
	PingPong
}
