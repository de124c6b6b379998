/*
 * Detects when the player's face points at this object and times how long that lasts while the
 * character is also looking back. longStaired becomes true after longStairTime seconds.
 */
using UnityEngine;

public class StairDetector : BaseDetector {

	public bool longStaired;
	public float stairedTime;
	public float thresholdDegree = 15.0f; // 階段度合いの閾値.
	public float thresholdDistance = 4.0f; // 階段度合いの閾値.
	public float longStairTime = 3.0f; // longStair と判定される閾値.
	
	// Update is called once per frame.
	void Update () {
		Vector3 positionDifference = transform.position - PropertyHolder.playerFace.position;
		Vector3 forwardFromPlayer = PropertyHolder.playerFace.rotation * Vector3.forward;
		float degree = Vector3.Angle (forwardFromPlayer, positionDifference);
		float distance = positionDifference.magnitude;

		// 胴体の位置による補正.
		float newThresholdDegree = thresholdDegree * (1.0f + (thresholdDistance - distance) / thresholdDistance);

		// 設定値.
		if (degree < newThresholdDegree && distance < thresholdDistance) {
			// The angle limit widens at close range: at distance 2 with the defaults it is
			// 15*(1+0.5)=22.5, and at 4 it is 15. Clearing needs 10% beyond the limits, so values
			// in between keep the previous state.
			isDetected = true;
		} else if (degree > newThresholdDegree * 1.1f || distance > thresholdDistance * 1.1f) {
			isDetected = false;
		}

		if (isDetected && PropertyHolder.lookAtPlayer.isLooking) { // 目線が合っていさえすればカウントする.
			stairedTime += Time.deltaTime;
			longStaired = stairedTime > longStairTime;
		} else {
			stairedTime = 0;
			longStaired = false;
		}
	}

	void OnDrawGizmos () {
		if (isDetected) {
			Gizmos.DrawSphere (transform.position, 0.1f);
		}
	}
}
