/*
 * Drives the player's sitting and head-on-lap states. Update recomputes sit-area membership, sets
 * orientation flags on sitAI and headOnLapAI from selfDirection's up vector, then advances two
 * eased transitions. The sit transition moves the player from the position saved in Sit toward
 * sitPlaceTransform. The head-on-lap transition runs only at full sit progress, moving between
 * sitPlaceTransform and headOnLapTransform and slerping from the rotation saved in ToOnLap. Sit,
 * ToOnLap, Wakeup and Standup only set flags and backups; the per-frame update methods do the
 * motion.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
public class PlayerBehaviour : MonoBehaviour
{
	public CharacterBehviour aiManager;
	public Transform sitAreaPivot;
	[HideInInspector]
	public bool isInSitArea = false;

	public GameObject eventCaster;

	public bool isSit = false;

	public Transform sitPlaceTransform;
	public Transform headOnLapTransform;


	public SitAI sitAI;
	public HeadOnLapAI headOnLapAI;

	public GameObject selfDirection;

	bool _isHeadOnLap = false;
	public bool isHeadOnLap {
		get {
			return _isHeadOnLap;
		}
	}

	public bool isInTransition = false;
	float _sitTransitionProgress = 0;
	/// <summary>
	/// The controller is enabled only at exactly 0, so it stays off throughout sitting and while
	/// seated. isInTransition is shared with the head-on-lap setter, which runs later in the frame
	/// and overwrites it.
	/// </summary>
	float sitTransitionProgress {
		get {
			return _sitTransitionProgress;
		}

		set {
			if (value == 0) {
				characterController.enabled = true;
			} else {
				characterController.enabled = false;
			}

			isInTransition = value != 1 && value != 0;

			_sitTransitionProgress = value;
		}
	}

	float _headOnLapTransitionProgress = 0;
	float headOnLapTransitionProgress {
		get {
			return _headOnLapTransitionProgress;
		}
		set {
			isInTransition = value != 1 && value != 0;
			_headOnLapTransitionProgress = value;
		}
	}
	float sitTransitionDuration = 2f;
	float headOnLapTransitionDuration = 2f;

	Vector3 playerBackupPosition = Vector3.zero;
	Quaternion? playerBackupRotation = null;

	CharacterController characterController;


	void Start ()
	{
		characterController = GetComponent<CharacterController> ();
	}

	void Update ()
	{
		IsInSitAreaCheck ();
		IsHeadOnLapCheck ();
		IsSitCheck ();

		SitTransitionUpdate ();
		HeadOnLapTransitionUpdate ();

		// Load level (scene) 0.
		if (Input.GetKeyDown (KeyCode.F12)) {
			PropertyHolder.fadeout.StartFadeout(0f, 2f, delegate() {
				Application.LoadLevel(0);
				});
		}
	}

	void IsHeadOnLapCheck () {
		Vector3 up = selfDirection.transform.up;
		Debug.Log (up);
		// True when up.x is within 0.1 of -1, e.g. -0.95 gives 0.05.
		sitAI.ForceHeadOnToLap = Mathf.Abs (up.x + 1) < 0.1f;
	}

	void IsSitCheck () {
		Vector3 up = selfDirection.transform.up;
		// True when up.x is within 0.1 of 0.
		headOnLapAI.ForceSit = Mathf.Abs (up.x) < 0.1f;
	}

	void IsInSitAreaCheck ()
	{
		float distance = (transform.position - sitAreaPivot.position).magnitude;

		// Between 3 and 4 the previous value is kept, so standing near the edge does not flip the
		// flag every frame.
		if (distance < 3) {
			isInSitArea = true;
		} else if (distance > 4) {
			isInSitArea = false;
		}
	}

	void SitTransitionUpdate ()
	{
		if (isSit) {
			// Each frame adds deltaTime / 2, so a full transition takes 2 seconds, e.g. 0.016 s
			// adds 0.008.
			sitTransitionProgress = Mathf.Clamp01 (sitTransitionProgress + Time.deltaTime / sitTransitionDuration);
		} else {
			sitTransitionProgress = Mathf.Clamp01 (sitTransitionProgress - Time.deltaTime / sitTransitionDuration);
		}

		float easeProgress = EaseCalculator.SinusoidalInOutInterpolateFromLinearInterpolate (sitTransitionProgress);

		// Vector3.zero means no saved start position; it is cleared once the eased progress is
		// back to 0 after standing.
		if (playerBackupPosition != Vector3.zero) {
			transform.position = EaseCalculator.GetLinearInterpolatedVector3 (playerBackupPosition, sitPlaceTransform.position, easeProgress);

			if (easeProgress == 0) {
				playerBackupPosition = Vector3.zero;
			}
		}
	}

	void HeadOnLapTransitionUpdate ()
	{
		// This runs after SitTransitionUpdate, so at full sit its position write replaces the sit
		// one.
		if (sitTransitionProgress == 1) {
			if (_isHeadOnLap) {
				headOnLapTransitionProgress = Mathf.Clamp01 (headOnLapTransitionProgress + Time.deltaTime / headOnLapTransitionDuration);
			} else {
				headOnLapTransitionProgress = Mathf.Clamp01 (headOnLapTransitionProgress - Time.deltaTime / headOnLapTransitionDuration);
			}

			float easeProgress = EaseCalculator.SinusoidalInOutInterpolateFromLinearInterpolate (headOnLapTransitionProgress);

			transform.position = EaseCalculator.GetLinearInterpolatedVector3 (sitPlaceTransform.position, headOnLapTransform.position, easeProgress);

			// Rotation is only driven after ToOnLap saved one, and it is released once waking has
			// eased back to 0.
			if (playerBackupRotation != null) {
				transform.rotation = Quaternion.Slerp (playerBackupRotation.Value, headOnLapTransform.rotation, easeProgress);

				if (easeProgress == 0) {
					playerBackupRotation = null;
				}
			}
		}
	}



	public void ToOnLap ()
	{
		playerBackupRotation = transform.rotation;

		if (eventCaster != null) {
			eventCaster.BroadcastMessage ("OnHeadOnLap");
		}

		_isHeadOnLap = true;
	}

	public void Wakeup ()
	{
		if (eventCaster != null) {
			eventCaster.BroadcastMessage ("OnWakeUp");
		}

		_isHeadOnLap = false;
	}


	public void Sit ()
	{
		// Repeat calls are ignored so the saved start position is not overwritten while already
		// seated.
		if (isSit)
			return;

		isSit = true;

		playerBackupPosition = transform.position;
	}


	void Standup ()
	{
		// Only clears the flag; SitTransitionUpdate eases the player back over the following
		// frames.
		isSit = false;
	}
}
