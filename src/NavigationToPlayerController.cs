using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavigationToPlayerMotor))]
public class NavigationToPlayerController : MonoBehaviour {

	private Animator animator;
	private NavigationToPlayerMotor navigator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		navigator = GetComponent<NavigationToPlayerMotor>();
	}
	
	// Update is called once per frame
	void Update () {
		// The agent moves only in animator states tagged "Trusted" on layer 0.
		navigator.enable = animator.GetCurrentAnimatorStateInfo(0).IsTag("Trusted");
	}
}
