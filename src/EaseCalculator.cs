/*
 * Eases a 0–1 rate along a half cosine and interpolates vectors in a straight line.
 */
using UnityEngine;

public static class EaseCalculator {

	public static float SinusoidalInOutInterpolateFromLinearInterpolate(float linearInterpolateRate) {
		// Rate 0 gives 0, 0.5 gives 0.5 and 1 gives 1, slowest near both ends.
		return -0.5f * (Mathf.Cos(Mathf.PI * linearInterpolateRate) - 1.0f);
	}

	public static Vector3 GetLinearInterpolatedVector3 (Vector3 start, Vector3 end, float rate) {
		return start + (end - start) * rate;
	}
}
