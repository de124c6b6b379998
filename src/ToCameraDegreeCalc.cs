/*
 * Each frame stores in degree the yaw, wrapped into [-180, 180), between the direction from the
 * neck to the player's face and the neck's current yaw, plus rotationOffset.
 */
using UnityEngine;

public class ToCameraDegreeCalc : MonoBehaviour {
  [HideInInspector]
  public float degree;
  public Vector3 rotationOffset = Vector3.zero;

  void Update() {
    Vector3 direction = PropertyHolder.playerFace.position - PropertyHolder.neckTransform.transform.position;
    Quaternion nextRot = Quaternion.LookRotation(direction);
    Vector3 directionAngle = nextRot.eulerAngles - PropertyHolder.neckTransform.transform.rotation.eulerAngles;
    directionAngle += rotationOffset;
    // A raw difference of 200° becomes -160°, and -190° becomes 170°.
    if (directionAngle.y < -180) directionAngle.y += 360;
    if (directionAngle.y >= 180) directionAngle.y -= 360;

    degree = directionAngle.y;
  }
}
