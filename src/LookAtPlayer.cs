/*
 * Makes the character look at the player. Each frame it decides whether the player is seen, ramps
 * a head IK weight toward 1 or 0 over transformTime, and moves the eye textures toward the nearest
 * hand or the player's face, with periodic random glances. EyeTrack chooses targetTrans, which
 * OnAnimatorIK then uses as the head look-at position.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class LookAtPlayer : MonoBehaviour {

	/// <summary>
	/// Linear 0–1 ramp, eased before it becomes the look-at weight.
	/// </summary>
	private float animationWeight;
	public  bool isLooking;
	/// <summary>
	/// Countdown in seconds. While positive, a random glance holds. From 0 down to -glanceThreshold
	/// the eyes track. Below that a new glance starts.
	/// </summary>
	private float glance;

	/// <summary>
	/// Set only by EyeTrack, so without both eye objects it stays null and head IK does nothing.
	/// </summary>
	private Transform targetTrans;
	private bool withEye;

	// 目線Texture offset globalパラメータ.
	public Vector3 eyeRotationOffset = new Vector3(0, -90);
	public float maxAngleX = 45f;
	public float maxAngleY = 45f;
	public float maxTextureOffsetX = 0.09f;
	public float maxTextureOffsetY = 0.09f;
	// IKによる腰から首にかけての回転補正.
	public float weight = 1f;
	public float transformTime = 0.4f;
	// ランダム目線.
	public float glanceThreshold = 5f; // ランダム割込みを発生する閾値.
	public float glanceTime = 0.5f; // ランダム割込みが発生した場合に、ランダムの状態を持続する間隔.
	
	void Start () {
		if (PropertyHolder.rightEye != null && PropertyHolder.leftEye != null) {
			withEye = true;
		} else {
			withEye = false;
		}
	}

	// main processing.
	void Update() {

		// The camera angle must also be within ±90 degrees.
		isLooking = PropertyHolder.headStairDetector.isDetected && Mathf.Abs(PropertyHolder.toCameraDegreeCalc.degree) < 90; // プレイヤーが認識できるか.

		if (withEye) { // Eye関連処理.
			// With the defaults, a glance holds its random offset for 0.5 s, then the eyes track
			// for 5 s before the next glance.
			if (glance < -glanceThreshold) {
				// ランダム目線.
				Glance ();
			} else if (glance <= 0) {	
				if (isLooking) {
					EyeTrack (PropertyHolder.rightEyeTransform, PropertyHolder.rightEye);
					EyeTrack (PropertyHolder.leftEyeTransform, PropertyHolder.leftEye);
				} else {
					PropertyHolder.rightEye.GetComponent<Renderer>().material.mainTextureOffset = Vector2.zero;
					PropertyHolder.leftEye.GetComponent<Renderer>().material.mainTextureOffset = Vector2.zero;
				}
			}
		}

		if (isLooking) {
			// With transformTime 0.4, the weight goes from 0 to 1 after 0.4 s of looking.
			animationWeight = Mathf.Clamp01(animationWeight + Time.deltaTime / transformTime);
		} else {
			animationWeight = Mathf.Clamp01(animationWeight - Time.deltaTime / transformTime);
		}

		glance -= Time.deltaTime;
	}

	void OnAnimatorIK(int layerIndex) {
		
		if(targetTrans) { // 追加の処理.
			if(PropertyHolder.animator == null) {
				return;
			}
			
			float applyWeight = EaseCalculator.SinusoidalInOutInterpolateFromLinearInterpolate(animationWeight);
			// Halved, so the peak weight is 0.5. At animationWeight 0.5 the ease gives 0.5, which
			// is applied as 0.25.
			PropertyHolder.animator.SetLookAtWeight(applyWeight * 0.5f);
			PropertyHolder.animator.SetLookAtPosition(targetTrans.position);
		}
	}

	// 目線を動かす処理.
	void EyeTrack(Transform eyeTransform, GameObject eye) {
		// Hands are looked up by tag on every call, and a missing one is skipped. The face is
		// always a candidate, so a target is always set.
		GameObject leftHand = GameObject.FindGameObjectWithTag("LeftHand");
		GameObject rightHand = GameObject.FindGameObjectWithTag("RightHand");

		float minDistance = float.MaxValue;
		if (leftHand) {
			Transform tempTrans = leftHand.transform;
			float distance = (tempTrans.position - eyeTransform.position).magnitude;
			if (minDistance > distance) {
				minDistance = distance;
				targetTrans = tempTrans;
			}
		}
		if (rightHand) {
			Transform tempTrans = rightHand.transform;
			float distance = (tempTrans.position - eyeTransform.position).magnitude;
			if (minDistance > distance) {
				minDistance = distance;
				targetTrans = tempTrans;
			}
		}
		{
			Transform tempTrans = PropertyHolder.playerFace;
			float distance = (tempTrans.position - eyeTransform.position).magnitude;
			if (minDistance > distance) {
				minDistance = distance;
				targetTrans = tempTrans;
			}
		}
		
		Vector3 vecTarget = targetTrans.position - eyeTransform.position;
		Quaternion q = Quaternion.LookRotation(vecTarget);
		
		// Makes the direction relative to the detector's rotation plus the offset, then wraps each
		// angle into -180 to 180 before clamping.
		Vector3 euler = q.eulerAngles - PropertyHolder.headStairDetector.transform.rotation.eulerAngles + eyeRotationOffset;
		if (euler.x < -180) {
			euler.x += 360;
		}
		if (euler.x >= 180) {
			euler.x -= 360;
		}
		if (euler.y < -180) {
			euler.y += 360;
		}
		if (euler.y >= 180) {
			euler.y -= 360;
		}
		euler.x = Mathf.Clamp(euler.x, -maxAngleX, maxAngleX);
		euler.y = Mathf.Clamp(euler.y, -maxAngleY, maxAngleY);
		
		// Yaw drives X and pitch drives Y. With the defaults, 22.5 degrees of yaw gives
		// 22.5/45*0.09 = 0.045.
		Vector2 textureOffset = new Vector2(euler.y / maxAngleY * maxTextureOffsetX, euler.x / maxAngleX * maxTextureOffsetY);
		eye.GetComponent<Renderer>().material.mainTextureOffset = textureOffset;
	}

	void Glance() {
		// Both eyes get the same point from the unit circle, scaled to ±0.1 horizontally and ±0.05
		// vertically. Setting glance to glanceTime freezes eye updates until it counts back to 0.
		Vector2 rand = Random.insideUnitCircle;
		rand.x *= 0.1f;
		rand.y *= 0.05f;
		PropertyHolder.rightEye.GetComponent<Renderer>().material.mainTextureOffset = rand;
		PropertyHolder.leftEye.GetComponent<Renderer>().material.mainTextureOffset = rand;
		glance = glanceTime;
	}
}
