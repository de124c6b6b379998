/*
 * While enabled, steers a NavMeshAgent toward the player each frame and feeds the agent's
 * velocity, in the character's own frame, to the animator.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof (NavMeshAgent))]
[RequireComponent(typeof (Animator))]
public class NavigationToPlayerMotor : MonoBehaviour {

	private NavMeshAgent	agent;
	private Animator		animator;
	private bool _enable;

	public bool enable {
		get { return _enable; }
		set {
			// Stop or Resume runs only when the value actually changes.
			if (_enable != value) { // 切り替えの処理.
				// 移動の再開と再生止め.
				if (value) {
					agent.Resume();
				} else {
					agent.Stop();
				}
				_enable = value;
			}
		}
	}

	void Start () {
		agent = GetComponent<NavMeshAgent>();
		// Starts stopped to match _enable's default of false.
		agent.Stop();
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		if(!enable)	return;

		agent.SetDestination(PropertyHolder.player.transform.position);

		// Inverse rotation gives local velocity: z is forward and back, x is right and left.
		Vector3 velocity = Quaternion.Inverse(gameObject.transform.rotation) * agent.velocity;
		
		animator.SetFloat("Velocity FB", velocity.z);
		animator.SetFloat("Velocity RL", velocity.x);
	}
}
