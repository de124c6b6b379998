/*
 * Watches the player's sit-area flag. On the frame it turns false, sets the agent to track the
 * player and requests TrustedAI; entering the area only updates the stored value.
 */
using UnityEngine;

public class StandupWhenPlayerStandup : AIPart {
  bool prevPlayerIsInSitArea = false;

  void Update() {
    if (prevPlayerIsInSitArea != PropertyHolder.playerBehaviour.isInSitArea) {
      if (!PropertyHolder.playerBehaviour.isInSitArea) {
        PropertyHolder.agent.mode = Agent.AgentMode.TrackingPlayer;
        nextAI = typeof(TrustedAI);
      }
      prevPlayerIsInSitArea = PropertyHolder.playerBehaviour.isInSitArea;
    }
  }

  protected override void OnDetach() {
  }

  protected override void OnAttach() {
  }
}
