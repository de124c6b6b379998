/*
 * Puts every active Rigidbody in the loaded scenes to sleep once, at start.
 */
using UnityEngine;

public class RidigbodyDisenabler : MonoBehaviour {
  void Start() {
    Rigidbody[] rigidbodies = FindObjectsOfType<Rigidbody>();
    foreach (Rigidbody rigidbody in rigidbodies) {
      rigidbody.Sleep();
    }
  }
}
