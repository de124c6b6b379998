/*
 * Maps logical keys to Unity input. HeadOnLap is true while the Conv button is held. Action is
 * true for the Action or Conv button, or for any touch that began this frame.
 */
using UnityEngine;

public static class InputManager {

	public enum KeyName {
		HeadOnLap,
		Action,
	}

	public static bool GetInputKeyDown (KeyName name) {
		switch (name) {
		case KeyName.HeadOnLap: return GetInputHeadOnLapKeyDown ();
		case KeyName.Action: return GetInputActionKeyDown ();
		}
		return false;
	}
	
	private static bool GetInputHeadOnLapKeyDown () {
		bool isDown = false;

		isDown |= Input.GetButton ("Conv");
		return isDown;
	}

	private static bool GetInputActionKeyDown () {
		bool isDown = false;

		isDown |= Input.GetButton ("Action");
		isDown |= Input.GetButton ("Conv");
		for (int i = 0; i < Input.touchCount; i++) {
			isDown |= Input.GetTouch (i).phase == TouchPhase.Began;
		}
		return isDown;
	}

}
