/// <summary>
/// Rope release shared with the helicopter mission.
/// </summary>
public static class RopeDrop {
	// Set true by FollowMeCopter when it passes a point marked dropRopes and when it reaches the
	// end of its route: the ropes are to be dropped. Nothing resets it, so it stays true until the
	// app restarts.
	public static bool dropRopes;
}
