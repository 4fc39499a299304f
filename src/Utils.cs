using System;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game scripts.
/// </summary>
public static class Utils {

	/// <summary>
	/// List position in Config.AllMissions of the mission with this Id (Ids start at 1, positions
	/// at 0). Like Config.getMissionNumber, an unknown Id gives the first mission, position 0.
	/// </summary>
	public static int MissionGetPosFromId(int inId) {
		for (int i = 0; i < Config.AllMissions.Count; i++) {
			if (Config.AllMissions[i].Id == inId) {
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Straight-line distance, worked out on the components without building a Vector3; callers
	/// compare it with distances in world units.
	/// </summary>
	public static float DistanceFast(Vector3 a, Vector3 b) {
		float dx = a.x - b.x;
		float dy = a.y - b.y;
		float dz = a.z - b.z;
		return Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
	}

	/// <summary>
	/// Race position as an English ordinal: 1st, 2nd, 3rd, 4th ... 11th, 12th, 13th, 21st.
	/// </summary>
	public static string NbToPos(int nb) {
		int n100 = nb % 100;
		if (n100 >= 11 && n100 <= 13) {
			return nb + "th";
		}
		switch (nb % 10) {
			case 1: return nb + "st";
			case 2: return nb + "nd";
			case 3: return nb + "rd";
			default: return nb + "th";
		}
	}

	/// <summary>
	/// Random whole number from 0 to n - 1, so it can index an array of length n.
	/// </summary>
	public static int nbRandom(int n) {
		return UnityEngine.Random.Range(0, n);
	}

	/// <summary>
	/// Random direction: -1 or 1, each half the time.
	/// </summary>
	public static int nbRandomSens() {
		return UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
	}

	/// <summary>
	/// Eases a vector toward target at speed per second (frame time is applied here).
	/// </summary>
	public static Vector3 SmoothVector(Vector3 current, Vector3 target, float speed) {
		return Vector3.Lerp(current, target, Time.deltaTime * speed);
	}

	/// <summary>
	/// Moves current the fraction t (clamped to 0..1) of the way to target; callers pass
	/// Time.deltaTime times a rate.
	/// </summary>
	public static float SmoothFollow(float current, float target, float t) {
		return Mathf.Lerp(current, target, t);
	}

	/// <summary>
	/// Seconds since 1970-01-01 UTC.
	/// </summary>
	public static int unixTime() {
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// Picks the preset of the current quality: x for low (Config.Quality -1), y for normal (0),
	/// z for high (1), as ManageQuality and PauseGui number them.
	/// </summary>
	public static float QualityToV3(Vector3 v) {
		if (Config.Quality <= -1) {
			return v.x;
		}
		if (Config.Quality == 0) {
			return v.y;
		}
		return v.z;
	}

	/// <summary>
	/// Debug output, written only when Config.DEBUG is on.
	/// </summary>
	public static void Log(object msg) {
		if (Config.DEBUG) {
			Debug.Log(msg);
		}
	}
}
