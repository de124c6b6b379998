// Stand-in for the engine's Animator (Unity is not run here): parameters are kept, and the host plays the
// controller's part by setting each layer's current state, clip and transition.
using System.Collections.Generic;

namespace UnityEngine {
  public class Animator : Behaviour {
    public class Layer {
      public string state = "", tag = "", clip, transition;
      public float normalizedTime, transitionTime;
    }

    static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();
    public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
    public readonly Layer[] layers = { new Layer(), new Layer(), new Layer(), new Layer() };
    public RuntimeAnimatorController runtimeAnimatorController;
    public float lookAtWeight;
    public Vector3 lookAtPosition;

    public static int StringToHash(string name) {
      int hash = 17;
      foreach (char c in name) hash = hash * 31 + c;
      hashNames[hash] = name;
      return hash;
    }

    public void SetBool(string name, bool value) { parameters[name] = value; }
    public void SetBool(int id, bool value) { SetBool(hashNames[id], value); }
    public void SetTrigger(string name) { parameters[name] = true; }
    public void SetTrigger(int id) { SetTrigger(hashNames[id]); }
    public void SetFloat(string name, float value) { parameters[name] = value; }
    public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
    public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0; }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
      Layer l = layers[layerIndex];
      return new AnimatorStateInfo { fullName = l.state, tag = l.tag, normalizedTime = l.normalizedTime };
    }

    public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) {
      string clip = layers[layerIndex].clip;
      return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = new AnimationClip { name = clip } } };
    }

    public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) {
      Layer l = layers[layerIndex];
      return new AnimatorTransitionInfo { userName = l.transition, normalizedTime = l.transitionTime };
    }

    public bool IsInTransition(int layerIndex) { return layers[layerIndex].transition != null; }

    public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart,
        MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime) {
      transform.rotation = Quaternion.Slerp(transform.rotation, matchRotation, weightMask.rotationWeight);
    }

    public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
    public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
  }

  public struct AnimatorStateInfo {
    internal string fullName, tag;
    public float normalizedTime { get; internal set; }
    public int nameHash { get { return Animator.StringToHash(fullName); } }
    public bool IsName(string name) { return fullName == name || fullName.EndsWith("." + name); }
    public bool IsTag(string tag) { return this.tag == tag; }
  }

  public struct AnimatorClipInfo {
    public AnimationClip clip { get; internal set; }
  }

  public struct AnimatorTransitionInfo {
    internal string userName;
    public float normalizedTime { get; internal set; }
    public bool IsUserName(string name) { return userName == name; }
  }

  public enum AvatarTarget { Root }

  public struct MatchTargetWeightMask {
    public float rotationWeight;
    public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { this.rotationWeight = rotationWeight; }
  }

  public class RuntimeAnimatorController : Object { }
  public class AnimationClip : Object { }
}
