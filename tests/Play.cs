using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with its own commands.
static class Play {
  public static void Do(params string[] commands) {
    foreach (string c in commands) Program.Command(c);
  }

  public static string AI { get { return PropertyHolder.characterBehaviour.activeAIType.Name; } }
  public static Animator Her { get { return PropertyHolder.animator; } }
  public static PlayerBehaviour Player { get { return PropertyHolder.playerBehaviour; } }

  public static float Distance(Vector3 a, Vector3 b) {
    return (a - b).magnitude;
  }

  public static string Look(Vector3 p) {
    return FormattableString.Invariant($"look {p.x} {p.y} {p.z}");
  }

  // Main, up to her and the player seated side by side.
  public static void SitDown() {
    Program.Load("Main");
    Do("walk 0 2", "wait 3", "state Character 0 Locomotion.Turn", "wait 1", "wait 2",
        "transition Character 0 0.5 Idle to Sit", "wait 0.2", "transition Character 0 none", "wait 0.2");
  }

  public static string Console(Action action) {
    StringWriter output = new StringWriter();
    TextWriter old = System.Console.Out;
    System.Console.SetOut(output);
    try {
      action();
    } finally {
      System.Console.SetOut(old);
    }
    return output.ToString();
  }
}

// Records the event caster's messages.
public class Messages : MonoBehaviour {
  public List<string> received = new List<string>();
  void OnHeadOnLap() { received.Add("OnHeadOnLap"); }
  void OnWakeUp() { received.Add("OnWakeUp"); }
}
