/*
 * While the player is sitting or has the head on the lap, counts down a random 8 to 15 s by
 * default and fires the SitVoice animator trigger when it expires. The first expiry only schedules
 * the next one, so no voice plays right away, and the countdown pauses otherwise.
 */
using UnityEngine;

public class SitVoiceCycler : MonoBehaviour {
  float bufferTime = 0f;
  public float minCycle = 8f;
  public float maxCycle = 15f;
  int sitVoiceId = Animator.StringToHash("SitVoice");
  bool initialized = false;

  void Update() {
    if (PropertyHolder.playerBehaviour.isHeadOnLap || PropertyHolder.playerBehaviour.isSit) {
      bufferTime -= Time.deltaTime;

      if (bufferTime < 0.0f) {
        bufferTime += Random.Range(minCycle, maxCycle);
        if (initialized) {
          PropertyHolder.animator.SetTrigger(sitVoiceId);
        }
        initialized = true;
      }
    }
  }
}
