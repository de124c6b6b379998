using UnityEngine;

public class BaseDetector : MonoBehaviour {
  public bool isDetected;
}
