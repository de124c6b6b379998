using System;
using UnityEngine;

/// <summary>
/// Base of the AI parts: a part attaches when enabled, detaches when disabled, and names the part to
/// switch to in nextAI.
/// </summary>
public abstract class AIPart : MonoBehaviour {
  protected Type nextAI;

  /// <summary>
  /// Returns the requested part and clears the request.
  /// </summary>
  public Type GetoutNextAI() {
    Type next = nextAI;
    nextAI = null;
    return next;
  }

  // A part attaches with no request left from its last run.
  void OnEnable() {
    nextAI = null;
    OnAttach();
  }

  void OnDisable() {
    OnDetach();
  }

  protected abstract void OnAttach();
  protected abstract void OnDetach();
}
