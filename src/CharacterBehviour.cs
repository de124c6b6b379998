using System;
using UnityEngine;

/// <summary>
/// AI manager: keeps one AI part on this object enabled and switches to the part it requests.
/// </summary>
public class CharacterBehviour : MonoBehaviour {
  public AIPart firstAI;
  AIPart activeAI;

  public Type activeAIType {
    get { return activeAI.GetType(); }
  }

  void Start() {
    activeAI = firstAI;
    activeAI.enabled = true;
  }

  void Update() {
    Type next = activeAI.GetoutNextAI();
    if (next != null) {
      Debug.Log("AI : " + activeAIType.Name + " -> " + next.Name);
      activeAI.enabled = false;
      activeAI = (AIPart)GetComponent(next);
      activeAI.enabled = true;
    }
  }
}
