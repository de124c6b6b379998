/*
 * Triggers the embarrassed animation when a long stare begins and tints the cheek material between
 * white and red to match.
 */
using UnityEngine;

public class EmbarrassingControl : AIPart {
	private bool	prevLongStairFlag;
	private bool	withCheek;

	void Start () {
		if (PropertyHolder.cheek != null) {
			withCheek = true;
		}
	}

	// Update is called once per frame.
	void Update () {
		// モーションが恥ずかしがる.
		if (prevLongStairFlag == false && PropertyHolder.headStairDetector.longStaired == true) {
			// Fires only on the frame longStaired turns from false to true, so a stare that
			// continues does not retrigger it.
			PropertyHolder.animator.SetTrigger("Embarrassing");
		}
		prevLongStairFlag = PropertyHolder.headStairDetector.longStaired;
		if (withCheek) {
			Material mat = PropertyHolder.cheek.GetComponent<Renderer>().material;
			float speed = Time.deltaTime * 1.0f; // 1.0/secで変化させる.
			float value = mat.color.g;           // 変化する場合はここに入れる.
			// While layer 2 plays the embarrassed state, green and blue drop by 1 per second
			// toward red. Once the stare ends they rise back toward white. During a stare outside
			// that state the colour holds.
			if (PropertyHolder.animator.GetCurrentAnimatorStateInfo(2).IsName ("Embarrassing")) { // 照れてる中はアニメーション.
				value = Mathf.Clamp01 (value - speed);
			} else if (!PropertyHolder.headStairDetector.longStaired) {
				value = Mathf.Clamp01 (value + speed);
			}
			mat.color = new Color (1, value, value);
		}
	}

	protected override void OnAttach () {
	}

	protected override void OnDetach () {
		if (withCheek) {
			Material mat = PropertyHolder.cheek.GetComponent<Renderer>().material;
			mat.color = new Color (1, 1, 1);
		}
	}
}
