/*
 * Exposes a read-only static input mode, fixed at Joypad by its initializer.
 */
using UnityEngine;

public class GlobalSettings : MonoBehaviour {

	public enum InputMode {
		Joypad,
	}
	
	public static InputMode inputMode {
		get { return _inputMode; }
	}
	
	private static InputMode _inputMode = InputMode.Joypad;

}
