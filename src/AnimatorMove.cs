using UnityEngine;

public class AnimatorMove : MonoBehaviour {
}
