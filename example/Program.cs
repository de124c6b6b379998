// The start: plays the engine's part for the scripts in src/. It loads the scenes, runs frames of 1/30 s
// and reads one command a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
  const float FrameTime = 1f / 30f;
  const string Usage = "usage: wait S | walk X Z | look X Y Z | tilt DEG | button NAME | key NAME | touch | state|tag|clip OBJECT LAYER NAME"
      + " | transition OBJECT LAYER TIME NAME|none | event OBJECT MESSAGE | camera MODE | info ACTION LABEL | load NAME | show";
  static string scene;

  public static void Main() {
    Load(Scenes.names[0]);
    GoogleAnalyticsManagerV4.InitialTrackEvent();
    for (string line; (line = Console.ReadLine()) != null;) Command(line);
  }

  public static void Load(string name) {
    scene = name;
    Scenes.Load(name);
    Console.WriteLine("loaded scene " + name);
  }

  public static void Command(string line) {
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) return;
    try {
      Transform face = PropertyHolder.playerFace;
      switch (w[0]) {
        case "wait": Run(Number(w[1])); break;
        case "walk": GameObject.Find("Player").transform.position = new Vector3(Number(w[1]), 0, Number(w[2])); break;
        case "look": face.rotation = Quaternion.LookRotation(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])) - face.position); break;
        case "tilt": face.rotation = Quaternion.LookRotation(face.rotation * Vector3.forward) * Quaternion.AngleAxis(Number(w[1]), Vector3.forward); break;
        case "button": Input.held.Add(w[1]); break;
        case "key": Input.held.Add(Enum.Parse<KeyCode>(w[1]).ToString()); break;
        case "touch": Input.touches.Add(new Touch { phase = TouchPhase.Began }); break;
        case "state": Layer(w).state = Rest(w, 3); break;
        case "tag": Layer(w).tag = Rest(w, 3); break;
        case "clip": Layer(w).clip = w[3] == "none" ? null : Rest(w, 3); break;
        case "transition":
          Animator.Layer layer = Layer(w);
          layer.transition = w[3] == "none" ? null : Rest(w, 4);
          if (w[3] != "none") layer.transitionTime = Number(w[3]);
          break;
        case "event": GameObject.Find(w[1]).SendMessage(w[2]); break;
        case "camera": GoogleAnalyticsManagerV4.CameraModeTrackEvent((UPFTCameraMode)int.Parse(w[1])); break;
        case "info": GoogleAnalyticsManagerV4.InfoScreenTrackEvent(w[1], Rest(w, 2)); break;
        case "load": Load(w[1]); break;
        case "show": Show(); break;
        default: throw new FormatException();
      }
    } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException) {
      Console.WriteLine(Usage);
    }
  }

  // Runs frames; a level that the scripts asked for is loaded after the frame.
  static void Run(float seconds) {
    for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
      EngineLoop.Frame(FrameTime);
      object level = Application.levelRequested;
      if (level != null) {
        Application.levelRequested = null;
        Load(level is int ? Scenes.names[(int)level] : (string)level);
      }
    }
  }

  static void Show() {
    Console.WriteLine("scene " + scene);
    if (PropertyHolder.characterBehaviour) {
      Transform her = PropertyHolder.animator.transform;
      Console.WriteLine("ai " + PropertyHolder.characterBehaviour.activeAIType.Name + ", character at " + her.position
          + " heading " + her.rotation.eulerAngles.y.ToString("0.0", CultureInfo.InvariantCulture));
      Console.WriteLine("cheek " + PropertyHolder.cheek.GetComponent<Renderer>().material.color + ", eye offsets "
          + PropertyHolder.rightEye.GetComponent<Renderer>().material.mainTextureOffset + " "
          + PropertyHolder.leftEye.GetComponent<Renderer>().material.mainTextureOffset);
    }
    PlayerBehaviour p = PropertyHolder.playerBehaviour;
    if (p) {
      Console.WriteLine("player at " + p.transform.position + ", isInSitArea " + p.isInSitArea + ", isSit " + p.isSit
          + ", isHeadOnLap " + p.isHeadOnLap + ", isInTransition " + p.isInTransition);
    }
    foreach (Animator a in UnityEngine.Object.FindObjectsOfType<Animator>()) {
      Console.WriteLine("animator " + a.gameObject.name + ": " + string.Join(", ", a.parameters.Select(kv => kv.Key + "=" + kv.Value)));
    }
    foreach (GUI.Draw d in GUI.draws) {
      Console.WriteLine("gui " + (d.texture == null ? "(none)" : d.texture.name) + " at " + new Vector2(d.rect.x, d.rect.y)
          + " size " + new Vector2(d.rect.width, d.rect.height) + " alpha " + d.color.a.ToString("0.00", CultureInfo.InvariantCulture));
    }
    Console.WriteLine("sleepTimeout " + Screen.sleepTimeout + ", sleeping rigidbodies: "
        + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Rigidbody>().Where(r => r.IsSleeping()).Select(r => r.gameObject.name)));
    GameObject follower = GameObject.Find("Follower");
    if (follower) Console.WriteLine("follower at " + follower.transform.position);
  }

  static Animator.Layer Layer(string[] w) {
    return GameObject.Find(w[1]).GetComponent<Animator>().layers[int.Parse(w[2])];
  }

  static string Rest(string[] w, int from) {
    if (from >= w.Length) throw new FormatException();
    return string.Join(" ", w.Skip(from));
  }

  static float Number(string s) {
    return float.Parse(s, CultureInfo.InvariantCulture);
  }
}
