// Stand-in for the engine's object model (Unity is not run here): objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Object {
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) { return o != null; }
    public static bool operator ==(Object a, Object b) {
      bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
      return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return base.Equals(o); }
    public override int GetHashCode() { return base.GetHashCode(); }

    // Takes effect at the end of the frame.
    public static void Destroy(Object o) { EngineLoop.destroyQueue.Add(o); }

    /// <summary>
    /// Accepts only a GameObject and copies its own components, not child objects; Unity also
    /// accepts a Component and clones the whole hierarchy.
    /// </summary>
    public static Object Instantiate(Object original) {
      GameObject source = (GameObject)original;
      GameObject copy = new GameObject(source.name + "(Clone)");
      copy.transform.position = source.transform.position;
      copy.transform.rotation = source.transform.rotation;
      foreach (Component c in source.components.Where(c => !(c is Transform))) {
        Component clone = (Component)c.MemberwiseClone();
        clone.awoken = false;
        if (clone is Behaviour) ((Behaviour)clone).started = false;
        copy.Attach(clone);
      }
      return copy;
    }

    public static T[] FindObjectsOfType<T>() where T : Object {
      return EngineLoop.components.Where(c => c.gameObject.activeSelf).OfType<T>().ToArray();
    }
  }

  public class GameObject : Object {
    public string tag = "Untagged";
    public bool activeSelf { get; private set; }
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get; private set; }

    public GameObject(string name) {
      this.name = name;
      activeSelf = true;
      transform = new Transform();
      Attach(transform);
      EngineLoop.objects.Add(this);
    }

    internal void Attach(Component c) {
      c.gameObject = this;
      components.Add(c);
      EngineLoop.components.Add(c);
      if (activeSelf) EngineLoop.Wake(c);
    }

    /// <summary>
    /// Adds only T in this stub, unlike Unity, which also adds the components named by
    /// RequireComponent on T.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() {
      T c = new T();
      Attach(c);
      return c;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

    // The host builds a scene inactive and activates it once built.
    public void SetActive(bool value) {
      activeSelf = value;
      if (value) foreach (Component c in components.ToArray()) if (!c.awoken) EngineLoop.Wake(c);
    }

    public static GameObject Find(string name) {
      return EngineLoop.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public static GameObject FindGameObjectWithTag(string tag) {
      return EngineLoop.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public void SendMessage(string methodName) {
      foreach (Component c in components.ToArray()) EngineLoop.Send(c, methodName);
    }

    public void BroadcastMessage(string methodName) {
      foreach (GameObject o in EngineLoop.objects.ToArray())
        for (Transform t = o.transform; t != null; t = t.parent)
          if (t == transform) {
            o.SendMessage(methodName);
            break;
          }
    }
  }

  public class Component : Object {
    internal bool awoken;
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
  }

  // Position and rotation are world values; children follow their parent.
  public class Transform : Component {
    Transform _parent;
    Vector3 localPosition;
    Quaternion localRotation = Quaternion.identity;

    public Transform parent {
      get { return _parent; }
      set {
        Vector3 p = position;
        Quaternion r = rotation;
        _parent = value;
        position = p;
        rotation = r;
      }
    }

    public Vector3 position {
      get { return _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition; }
      set { localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
    }

    public Quaternion rotation {
      get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
      set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
    }

    public Vector3 up { get { return rotation * Vector3.up; } }
  }

  public class Behaviour : Component {
    bool _enabled = true;
    internal bool started;

    public bool enabled {
      get { return _enabled; }
      set {
        if (_enabled == value) return;
        _enabled = value;
        if (awoken && gameObject.activeSelf) EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
      }
    }

    internal bool isActiveAndEnabled { get { return _enabled && gameObject.activeSelf && !destroyed; } }
  }

  public class MonoBehaviour : Behaviour { }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute {
    public RequireComponent(Type type) { }
  }

  public class HideInInspector : Attribute { }
}
