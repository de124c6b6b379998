/*
 * Builds the character's runtime components on the given bones and writes them into the
 * PropertyHolder on the same GameObject, which then publishes them as statics. The root bone gets
 * an Animator with the given controller, plus navigation, look-at, movement, sit-voice, voice and
 * proximity components. The neck gets the voice AudioSource, and the head gets a stair detector.
 * Inspector-assigned eyes, cheek and sit transform are passed through unchanged.
 */
using UnityEngine;

/// <summary>
/// RequireComponent keeps a PropertyHolder on this object, so the GetComponent call in Start finds
/// one.
/// </summary>
[RequireComponent(typeof(PropertyHolder))]
public class PropertyInitializer : MonoBehaviour {
  public GameObject rootBone;
  public GameObject leftLegBone;
  public GameObject neckBone;
  public GameObject headBone;
  public GameObject rightEye;
  public GameObject leftEye;
  public Transform rightEyePivot;
  public Transform leftEyePivot;
  public GameObject cheek;
  public AudioClip kickVoice;
  public AudioClip[] angryVoices;
  public AudioClip[] angryFailureVoices;
  public AudioClip smileVoice;
  public AudioClip jumpVoice;
  public AudioClip runVoice;
  public AudioClip[] winVoices;
  public AudioClip[] ordinarilyVoices;
  public AudioClip[] onLapVoices;
  public AudioClip[] sitVoices;
  public AudioClip[] surpriseVoices;
  public AudioClip[] kickSEs;
  public RuntimeAnimatorController animatorController;
  public Transform characterSitTransform;

  PropertyHolder holder = null;

  void Start() {
    holder = GetComponent<PropertyHolder>();

    // The holder must be fetched first, because every Init method writes into it.
    InitRootBone();
    InitNeckBone();
    InitHeadBone();

    holder._rightEye = rightEye;
    holder._leftEye = leftEye;
    holder._rightEyeTransform = rightEyePivot;
    holder._leftEyeTransform = leftEyePivot;
    holder._cheek = cheek;
    holder._characterSitTransform = characterSitTransform;
  }

  void InitRootBone() {
    Animator animator = null;
    // An Animator already on the root bone is reused; the controller replaces whatever it had.
    if (rootBone.GetComponent<Animator>() == null) {
      animator = rootBone.AddComponent<Animator>();
    } else {
      animator = rootBone.GetComponent<Animator>();
    }
    animator.runtimeAnimatorController = animatorController;

    animator.enabled = true;
    holder._animator = animator;

    // These components start disabled. The AI parts turn them on as needed: TrustedAI enables the
    // NavMeshAgent and LookAtPlayer, and SitAI enables LookAtPlayer and SitVoiceCycler.
    UnityEngine.AI.NavMeshAgent navMeshAgent = rootBone.AddComponent<UnityEngine.AI.NavMeshAgent>();
    navMeshAgent.enabled = false;
    navMeshAgent.baseOffset = -0.16f;
    holder._navMeshAgent = navMeshAgent;

    LookAtPlayer lookAtPlayer = rootBone.AddComponent<LookAtPlayer>();
    lookAtPlayer.enabled = false;
    holder._lookAtPlayer = lookAtPlayer;

    AnimatorMove animatorMove = rootBone.AddComponent<AnimatorMove>();
    animatorMove.enabled = false;
    holder._animatorMove = animatorMove;

    SitVoiceCycler sitVoiceCycler = rootBone.AddComponent<SitVoiceCycler>();
    sitVoiceCycler.enabled = false;
    holder._sitVoiceCycler = sitVoiceCycler;

    CharacterVoice characterVoice = rootBone.AddComponent<CharacterVoice>();
    characterVoice.enabled = true;
    characterVoice.kickVoice = kickVoice;
    characterVoice.angryVoices = angryVoices;
    characterVoice.angryFailureVoices = angryFailureVoices;
    characterVoice.smileVoice = smileVoice;
    characterVoice.ordinarilyVoices = ordinarilyVoices;
    characterVoice.onLapVoices = onLapVoices;
    characterVoice.jumpBreath = jumpVoice;
    characterVoice.runBreath = runVoice;
    characterVoice.winVoices = winVoices;
    characterVoice.sitVoices = sitVoices;
    characterVoice.surpriseVoices = surpriseVoices;

    TooNearDetector tooNearDetector = rootBone.AddComponent<TooNearDetector>();
    tooNearDetector.enabled = true;

    // override
    characterVoice.ordinarilyVoices = Resources.LoadAll<AudioClip>(string.Empty);
    // After the override, the ordinary, on-lap and sit voice fields all point to one loaded array,
    // so the inspector's clips for those three are not used.
    characterVoice.onLapVoices = characterVoice.ordinarilyVoices;
    characterVoice.sitVoices = characterVoice.ordinarilyVoices;
  }

  void InitNeckBone() {
    // The AudioSource sits on the neck bone, so that bone's transform also becomes the neck
    // reference used by ToCameraDegreeCalc.
    AudioSource source = neckBone.AddComponent<AudioSource>();
    source.enabled = true;
    holder._voiceEmitter = source;
    holder._neckTransform = source.transform;
  }

  void InitHeadBone() {
    Collider col = headBone.GetComponent<Collider>();

    // A head without a Collider gets no StairDetector, and the holder's head stair detector stays
    // as it was.
    if (col == null) {
      Debug.LogError("Collider not found.");
      return;
    }

    StairDetector detector = headBone.AddComponent<StairDetector>();
    detector.enabled = true;
    holder._headStairDetector = detector;
  }
}
