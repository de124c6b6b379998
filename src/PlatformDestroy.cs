/*
 * Destroys its own GameObject at start whenever destroyToAndroid is true.
 */
using UnityEngine;

public class PlatformDestroy : MonoBehaviour {

	public bool	destroyToStandalone = true;
	public bool	destroyToAndroid = true;
	public bool	destroyToIOS = true;

	// Use this for initialization
	void Start () {
		if (destroyToAndroid) {
			Destroy(this.gameObject);
		}
	}
}
