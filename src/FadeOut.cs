using UnityEngine;

/// <summary>
/// Draws a black full-screen texture whose alpha rises from 0 to 1 over duration after delay, then
/// calls the completion once.
/// </summary>
public class FadeOut : MonoBehaviour {
  public delegate void OnFadeoutCompletion();
  OnFadeoutCompletion completion;
  float delay;
  float duration;
  float timer;
  bool started = false;

  public void StartFadeout(float delay, float duration, OnFadeoutCompletion completion) {
    this.delay = delay;
    this.duration = duration;
    this.completion = completion;
    timer = 0;
    started = true;
  }

  void Update() {
    if (!started) return;

    timer += Time.deltaTime;
    if (timer >= delay + duration && completion != null) {
      OnFadeoutCompletion done = completion;
      completion = null;
      done();
    }
  }

  void OnGUI() {
    if (!started) return;

    Color c = GUI.color;
    GUI.color = new Color(1f, 1f, 1f, Mathf.Clamp01((timer - delay) / duration));
    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.blackTexture);
    GUI.color = c;
  }
}
