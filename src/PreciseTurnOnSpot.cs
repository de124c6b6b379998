/*
 * Turns the character on the spot toward the camera. When the angle exceeds the threshold in the
 * idle state and autoTurnToPlayer is set, it triggers a turn. During the turn state, MatchTarget
 * brings the root to the stored rotation.
 */
using UnityEngine;

public class PreciseTurnOnSpot : MonoBehaviour {

	public bool autoTurnToPlayer;
	public float turnThresholdDegree = 60;
	Quaternion targetRotation;

	void Start () {
	}
	
	// main processing.
	void Update() {
		if (turnThresholdDegree < Mathf.Abs(PropertyHolder.toCameraDegreeCalc.degree)) {
			if (PropertyHolder.animator.GetCurrentAnimatorStateInfo(0).IsName("Locomotion.Idle")) {
				if (autoTurnToPlayer) {
					DoTurn (PropertyHolder.toCameraDegreeCalc.degree);
				}
			}
		}
		if (PropertyHolder.animator.GetCurrentAnimatorStateInfo(0).IsName("Locomotion.Turn") && !PropertyHolder.animator.IsInTransition(0)) {
			// Only rotation is matched, with weight 1, from the current normalized time until 90%
			// of the state.
			PropertyHolder.animator.MatchTarget(Vector3.zero, targetRotation, AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1.0f), PropertyHolder.animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.9f);
		}
	}

	public void DoTurn(float degree) {
		// Current rotation plus degree about up, so 90 while facing +Z ends facing +X.
		targetRotation = PropertyHolder.animator.transform.rotation * Quaternion.AngleAxis(degree, Vector3.up);
		PropertyHolder.animator.SetFloat ("Turn Direction", degree);
		PropertyHolder.animator.SetTrigger("Turn");
	}
}
