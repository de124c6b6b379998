/*
 * Default AI state. It enables look-at and the nav mesh agent, sets the Agent to Stop or
 * RandomWalk by forceStop, and raises OrdinarilyState. Detaching turns these off.
 */
using UnityEngine;

public class OrdinarilyAI : AIPart {
	public bool forceStop;

	// Use this for initialization.
	void Start () {
		// Runs the same setup as OnAttach, so the modules are also enabled at start.
		enableModules ();
	}

	protected override void OnAttach () {
		enableModules ();
	}

	void enableModules() {
		PropertyHolder.lookAtPlayer.enabled = true;
		PropertyHolder.navMeshAgent.enabled = true;
		if (PropertyHolder.agent != null) {
			if (forceStop) {
				PropertyHolder.agent.mode = Agent.AgentMode.Stop;
			} else {
				PropertyHolder.agent.mode = Agent.AgentMode.RandomWalk;
			}
			PropertyHolder.agent.enabled = true;
		}
		PropertyHolder.animator.SetBool("OrdinarilyState", true);
	}

	protected override void OnDetach () {
		PropertyHolder.lookAtPlayer.enabled = false;
		PropertyHolder.navMeshAgent.enabled = false;
		if (PropertyHolder.agent != null) {
			PropertyHolder.agent.enabled = false;
		}
		PropertyHolder.animator.SetBool("OrdinarilyState", false);
	}
}
