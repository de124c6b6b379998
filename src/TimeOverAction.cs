/*
 * The first OnWakeUp message that arrives after postponeTime seconds since Start adds a FadeOut,
 * loads sceneName in its callback, and removes this component so the action happens only once.
 */
using UnityEngine;

public class TimeOverAction : MonoBehaviour {
  public string sceneName;
  float startTime;
  public float postponeTime = 60f;

	void Start () {
    startTime = Time.time;
	}
	
  void OnWakeUp() {
    if (Time.time - startTime > postponeTime) {
      gameObject.AddComponent<FadeOut>().StartFadeout(0, 3, delegate () {
        Application.LoadLevel(sceneName);
      });
      Destroy(this);
    }
  }
}
