/*
 * Runs the character while it follows the player. It enables navigation, look-at and the sit
 * detector on attach, and each frame forwards the next-AI request from the sit or stand-up
 * watcher.
 */
using UnityEngine;

public class TrustedAI : AIPart {
  void Update() {
    // A request from sitWhenPlayerSit takes priority; the stand-up watcher's request is used only
    // when that one is null.
    nextAI = PropertyHolder.sitWhenPlayerSit.GetoutNextAI() ?? PropertyHolder.standupWhenPlayerStandup.GetoutNextAI();
  }

  protected override void OnAttach() {
    PropertyHolder.lookAtPlayer.enabled = true;
    PropertyHolder.navMeshAgent.enabled = true;
    if (PropertyHolder.agent) {
      PropertyHolder.agent.mode = Agent.AgentMode.TrackingPlayer;
      PropertyHolder.agent.enabled = true;
    }
    PropertyHolder.sitWhenPlayerSit.enabled = true;
    PropertyHolder.animator.SetBool("TrustedState", true);
  }

  protected override void OnDetach() {
    PropertyHolder.lookAtPlayer.enabled = false;
    PropertyHolder.navMeshAgent.enabled = false;
    if (PropertyHolder.agent) {
      PropertyHolder.agent.enabled = false;
      PropertyHolder.agent.mode = Agent.AgentMode.Stop;
    }
    // Detaching also turns off helpers that OnAttach did not enable, including the turn-on-spot,
    // stand-up and embarrassment components.
    PropertyHolder.preciseTurnOnSpot.enabled = false;
    PropertyHolder.sitWhenPlayerSit.enabled = false;
    PropertyHolder.standupWhenPlayerStandup.enabled = false;
    PropertyHolder.embarrassingControl.enabled = false;
    PropertyHolder.animator.SetBool("TrustedState", false);
  }
}
