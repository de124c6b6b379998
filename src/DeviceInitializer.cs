/*
 * Keeps the screen awake from startup, then removes this component.
 */
using UnityEngine;

public class DeviceInitializer : MonoBehaviour {
  void Start() {
    Screen.sleepTimeout = SleepTimeout.NeverSleep;

    Destroy(this);  // Done jobs.
  }

  void Update() {
  }
}
