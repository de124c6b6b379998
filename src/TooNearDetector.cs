using UnityEngine;

public class TooNearDetector : MonoBehaviour {
	
	public float thresholdDistance = 1.5f; // 距離の閾値.

	// Update is called once per frame.
	void Update () {
		if (PropertyHolder.player != null) {
			// Skipped while no player exists, which leaves the animator flag at its last value.
			PropertyHolder.animator.SetBool("Too Nearly", (gameObject.transform.position - PropertyHolder.player.transform.position).magnitude < thresholdDistance);
		}
	}
}
