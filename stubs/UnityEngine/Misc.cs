// Stand-in for the engine's input, time, log, screen, scene loading, resources, rendering and audio
// (Unity is not run here): nothing is drawn or heard; draws and sounds are recorded for the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
  public static class Input {
    // Button and key names, and touches, that the host holds for the next frame.
    public static readonly HashSet<string> held = new HashSet<string>();
    public static readonly List<Touch> touches = new List<Touch>();
    public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
    public static bool GetKeyDown(KeyCode key) { return held.Contains(key.ToString()); }
    public static int touchCount { get { return touches.Count; } }
    public static Touch GetTouch(int index) { return touches[index]; }
  }

  public enum KeyCode { F12 }
  public enum TouchPhase { Began, Stationary }

  public struct Touch {
    public TouchPhase phase;
  }

  public static class Time {
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
  }

  public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
  }

  public static class Screen {
    /// <summary>
    /// Always 1280 by 720 in this stub, unlike Unity, which reports the actual window or display
    /// size.
    /// </summary>
    public static int width { get { return 1280; } }
    public static int height { get { return 720; } }
    public static int sleepTimeout = -2; // the system's setting
  }

  public static class SleepTimeout {
    public const int NeverSleep = -1;
  }

  public static class Application {
    // The level asked for, by index or name, for the host to load.
    public static object levelRequested;
    public static void LoadLevel(int index) { Request(index); }
    public static void LoadLevel(string name) { Request(name); }

    static void Request(object level) {
      levelRequested = level;
      Debug.Log("LoadLevel " + level);
    }
  }

  // Reads the Resources folder beside the program: X.wav is an AudioClip, X.prefab a GameObject kept out of the scene.
  public static class Resources {
    static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

    public static Object Load(string path) {
      string full = Path.Combine(root, path);
      string file = Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*").FirstOrDefault();
      return file == null ? null : Asset(file);
    }

    public static T[] LoadAll<T>(string path) where T : Object {
      return Directory.GetFiles(Path.Combine(root, path), "*", SearchOption.AllDirectories)
          .OrderBy(f => f, StringComparer.Ordinal).Select(Asset).OfType<T>().ToArray();
    }

    static Object Asset(string file) {
      Object asset;
      if (!assets.TryGetValue(file, out asset)) {
        string name = Path.GetFileNameWithoutExtension(file);
        if (file.EndsWith(".wav")) {
          asset = new AudioClip { name = name };
        } else if (file.EndsWith(".prefab")) {
          GameObject prefab = new GameObject(name);
          EngineLoop.objects.Remove(prefab);
          EngineLoop.components.Remove(prefab.transform);
          asset = prefab;
        }
        assets[file] = asset;
      }
      return asset;
    }
  }

  public class Renderer : Component {
    Material _material;
    public Material material { get { return _material ?? (_material = new Material()); } }
  }

  public class Material : Object {
    public Color color = new Color(1, 1, 1);
    public Vector2 mainTextureOffset;
    public Texture mainTexture;
  }

  public class Texture : Object {
    public int width { get; protected set; }
    public int height { get; protected set; }
  }

  public class Texture2D : Texture {
    public static readonly Texture2D blackTexture = new Texture2D(4, 4) { name = "black" };
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
  }

  public enum RenderTextureFormat { ARGB32 }

  public class RenderTexture : Texture {
    public static RenderTexture active;
    public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
  }

  public static class GUI {
    public struct Draw {
      public Rect rect;
      public Texture texture;
      public Color color;
    }

    // This frame's draws, for the host.
    public static readonly List<Draw> draws = new List<Draw>();
    public static Color color = new Color(1, 1, 1);
    public static Matrix4x4 matrix;
    public static void DrawTexture(Rect position, Texture image) { draws.Add(new Draw { rect = position, texture = image, color = color }); }
  }

  public static class GL {
    /// <summary>
    /// Does nothing in this stub; Unity clears the active render target.
    /// </summary>
    public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
  }

  public static class Gizmos {
    /// <summary>
    /// Draws nothing in this stub, unlike Unity, which draws the sphere in the scene view.
    /// </summary>
    public static void DrawSphere(Vector3 center, float radius) { }
  }

  public class AudioClip : Object { }

  public class AudioSource : Behaviour {
    public readonly List<AudioClip> played = new List<AudioClip>();

    public void PlayOneShot(AudioClip clip) {
      played.Add(clip);
      Debug.Log("PlayOneShot " + (clip == null ? "(none)" : clip.name));
    }
  }

  public class Collider : Component {
    public bool enabled = true;
  }

  public class CharacterController : Collider { }

  public class Rigidbody : Component {
    bool sleeping;
    /// <summary>
    /// Stays asleep until changed in this stub; in Unity a body is woken again by forces or
    /// contacts.
    /// </summary>
    public void Sleep() { sleeping = true; }
    public bool IsSleeping() { return sleeping; }
  }
}
