// Stand-in for the engine's navigation (Unity is not run here): no navmesh, an agent goes straight to its destination.
using System;

namespace UnityEngine.AI {
  public class NavMeshAgent : Behaviour {
    public float baseOffset;
    public float speed = 3.5f;
    public Vector3 velocity { get; private set; }
    Vector3? destination;
    bool stopped;

    public float remainingDistance {
      get { return destination == null ? 0 : Flat(destination.Value - transform.position).magnitude; }
    }

    public bool SetDestination(Vector3 target) {
      destination = target;
      return true;
    }

    public void Stop() { stopped = true; }
    public void Resume() { stopped = false; }

    // Moves at its speed and faces the way it goes.
    internal void Move(float deltaTime) {
      velocity = Vector3.zero;
      if (stopped || remainingDistance == 0) return;
      Vector3 way = Flat(destination.Value - transform.position);
      float step = Math.Min(speed * deltaTime, way.magnitude);
      transform.position = transform.position + way.normalized * step;
      transform.rotation = Quaternion.LookRotation(way);
      velocity = way.normalized * (step / deltaTime);
    }

    static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }
  }

  public class NavMeshObstacle : Behaviour { }
}
