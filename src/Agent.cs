using UnityEngine;

/// <summary>
/// Drives PropertyHolder.navMeshAgent by mode while both are enabled.
/// </summary>
public class Agent : MonoBehaviour {
  public enum AgentMode {
    Stop,
    RandomWalk,
    TrackingPlayer,
    GotoChair
  }

  public AgentMode mode = AgentMode.Stop;
  public float randomWalkRange = 3f;

  void Update() {
    UnityEngine.AI.NavMeshAgent navMeshAgent = PropertyHolder.navMeshAgent;
    if (!navMeshAgent.enabled) return;

    switch (mode) {
      case AgentMode.Stop:
        navMeshAgent.Stop();
        return;
      case AgentMode.RandomWalk:
        // A new random point within randomWalkRange each time the last one is reached.
        if (navMeshAgent.remainingDistance < 0.1f) {
          navMeshAgent.SetDestination(navMeshAgent.transform.position +
              new Vector3(Random.Range(-randomWalkRange, randomWalkRange), 0, Random.Range(-randomWalkRange, randomWalkRange)));
        }
        break;
      case AgentMode.TrackingPlayer:
        navMeshAgent.SetDestination(PropertyHolder.player.transform.position);
        break;
      case AgentMode.GotoChair:
        navMeshAgent.SetDestination(PropertyHolder.characterSitTransform.position);
        break;
    }
    navMeshAgent.Resume();
  }
}
