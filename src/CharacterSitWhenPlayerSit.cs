/*
 * Sends the agent to the chair each time the player enters the sit area. Once the agent is within
 * 0.2 units of the sit point while the player is still there, it stops the agent and names SitAI
 * as the next AI part.
 */
using UnityEngine;

public class CharacterSitWhenPlayerSit : AIPart
{
	bool prevPlayerIsInSitArea = false;

	void Update ()
	{
		UnityChanSitPointCheck ();

		// Wheather Player is in sit area or not changed?
		if (prevPlayerIsInSitArea != PropertyHolder.playerBehaviour.isInSitArea) {
			if (PropertyHolder.playerBehaviour.isInSitArea && PropertyHolder.agent) {
				PropertyHolder.agent.mode = Agent.AgentMode.GotoChair;
			}
			prevPlayerIsInSitArea = PropertyHolder.playerBehaviour.isInSitArea;
		}
	}

	void UnityChanSitPointCheck ()
	{
		// Get Distance
		Vector3 distance = PropertyHolder.characterSitTransform.position - PropertyHolder.navMeshAgent.transform.position;
		// Height is dropped so only horizontal offset counts, e.g. (0.1, 1.5, 0.1) gives about
		// 0.14 and passes.
		distance.y = 0;
		float distanceMagnitude = distance.magnitude;

		if (distanceMagnitude < 0.2f && PropertyHolder.playerBehaviour.isInSitArea) {
			if (PropertyHolder.agent) {
				PropertyHolder.agent.mode = Agent.AgentMode.Stop;
			}

			nextAI = typeof(SitAI);
		}
	}


	protected override void OnAttach ()
	{

	}

	protected override void OnDetach ()
	{

	}
}
