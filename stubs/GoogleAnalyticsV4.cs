// Stand-in for the analytics plug-in: becomes the instance when it wakes; events are printed and recorded, not sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
  public static readonly List<string> events = new List<string>();
  static GoogleAnalyticsV4 instance;

  void Awake() {
    instance = this;
  }

  public static GoogleAnalyticsV4 getInstance() {
    return instance;
  }

  // In the order GoogleAnalyticsManagerV4 passes them.
  public void LogEvent(string category, string label, string action, long value) {
    string e = category + " / " + label + " / " + action + " / " + value;
    events.Add(e);
    Debug.Log("analytics: " + e);
  }
}
