/*
 * Approximates sine and cosine with 1024-entry tables sampled over one turn. InitTab must run
 * before Sine or Cose, because until then both tables are null.
 */
using UnityEngine;

public static class CosSinFast {
	private static float[] mSin;
	private static float[] mCos;
	//inverse of scale
	private static float mconst;
	private static int lookupTableSize = 1024;

	public static void InitTab() {
		mCos = new float[lookupTableSize];
		mSin = new float[lookupTableSize];

		// About 163 entries per radian, so radians times mconst gives a table index.
		mconst = lookupTableSize / (Mathf.PI * 2);

		float angle = 0;
		for (int i = 0; i < lookupTableSize; i++) {
			mSin[i] = Mathf.Sin (angle);
			mCos [i] = Mathf.Cos (angle);
			angle += (Mathf.PI * 2) / lookupTableSize;
		}
	}

	public static float Sine(float radians) {
		radians = Mathf.Repeat(radians, Config.TwoPi);
		// Flooring picks the sample at or below the angle, and clamping covers rounding at the top
		// end; π/2 maps to about index 256.
		return mSin[Mathf.Clamp(Mathf.FloorToInt(radians * mconst), 0, lookupTableSize-1)];
	}

	public static float Cose(float radians) {
		radians = Mathf.Repeat(radians, Config.TwoPi);
		return mCos[Mathf.Clamp(Mathf.FloorToInt(radians * mconst), 0, lookupTableSize-1)];
	}
}
