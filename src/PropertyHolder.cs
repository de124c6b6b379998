/*
 * Gathers scene references in one place for other scripts to reach. The inspector fields, some of
 * which PropertyInitializer fills in at runtime, are copied into static fields of the same names
 * without the underscore when this component's Start runs. Scripts such as SitAI, TrustedAI and
 * ToCameraDegreeCalc read only the static copies.
 */
using UnityEngine;

/// <summary>
/// Only one holder should be active in a scene, because each holder's Start overwrites every static
/// field. The statics keep their values across scene loads until another holder runs Start.
/// </summary>
public class PropertyHolder : MonoBehaviour
{
  // Prefab inspectors
  public FadeOut _fadeout;
  /// <summary>
  /// These instance fields hold the values that get published. Changing one after Start has no
  /// effect on the static copy.
  /// </summary>
  public Collider _rightHand;
  public Collider _leftHand;
  public PlayerBehaviour _playerBehaviour;
  public Transform _playerFace;
  public GameObject _player;
  public Collider _playerCollider;
  public Animator _animator;
  public Transform _characterSitTransform;
  public LookAtPlayer _lookAtPlayer;
  public UnityEngine.AI.NavMeshAgent _navMeshAgent;
  public Agent _agent;
  public StairDetector _headStairDetector;
  public CharacterSitWhenPlayerSit _sitWhenPlayerSit;
  public StandupWhenPlayerStandup _standupWhenPlayerStandup;
  public PreciseTurnOnSpot _preciseTurnOnSpot;
  public Transform _sitPlace;
  public EmbarrassingControl _embarrassingControl;
  public AnimatorMove _animatorMove;
  public GameObject _cheek;
  public ToCameraDegreeCalc _toCameraDegreeCalc;
  public Transform _neckTransform;
  public UnityEngine.AI.NavMeshObstacle _playerObstacle;
  public GameObject _rightEye;
  public GameObject _leftEye;
  public Transform _rightEyeTransform;
  public Transform _leftEyeTransform;
  public AudioSource _voiceEmitter;
  public CharacterBehviour _characterBehaviour;
  public SitVoiceCycler _sitVoiceCycler;

  // for easier access
  public static FadeOut fadeout = null;
  /// <summary>
  /// The statics are null, or keep values from an earlier holder, until Start below runs. Scripts
  /// that read them in their own Awake or Start depend on script execution order.
  /// </summary>
  public static Collider rightHand;
  public static Collider leftHand;
  public static PlayerBehaviour playerBehaviour;
  public static Transform playerFace;
  public static GameObject player;
  public static Collider playerCollider;
  public static Animator animator;
  public static Transform characterSitTransform;
  public static LookAtPlayer lookAtPlayer;
  public static UnityEngine.AI.NavMeshAgent navMeshAgent;
  public static Agent agent;
  public static StairDetector headStairDetector;
  public static CharacterSitWhenPlayerSit sitWhenPlayerSit;
  public static StandupWhenPlayerStandup standupWhenPlayerStandup;
  public static PreciseTurnOnSpot preciseTurnOnSpot;
  public static Transform sitPlace;
  public static EmbarrassingControl embarrassingControl;
  public static AnimatorMove animatorMove;
  public static GameObject cheek;
  public static ToCameraDegreeCalc toCameraDegreeCalc;
  public static Transform neckTransform;
  public static UnityEngine.AI.NavMeshObstacle playerObstacle;
  public static GameObject rightEye;
  public static GameObject leftEye;
  public static Transform rightEyeTransform;
  public static Transform leftEyeTransform;
  public static AudioSource voiceEmitter;
  public static CharacterBehviour characterBehaviour;
  public static SitVoiceCycler sitVoiceCycler;
  /// <summary>
  /// PropertyInitializer sets several instance fields in its own Start, such as _animator,
  /// _navMeshAgent, _voiceEmitter and the eye fields. The copy picks up those values only if that
  /// Start has already run.
  /// </summary>
  private void Start() {
    fadeout = _fadeout;
    rightHand = _rightHand;
    leftHand = _leftHand;
    playerBehaviour = _playerBehaviour;
    playerFace = _playerFace;
    player = _player;
    playerCollider = _playerCollider;
    animator = _animator;
    characterSitTransform = _characterSitTransform;
    lookAtPlayer = _lookAtPlayer;
    navMeshAgent = _navMeshAgent;
    agent = _agent;
    headStairDetector = _headStairDetector;
    sitWhenPlayerSit = _sitWhenPlayerSit;
    standupWhenPlayerStandup = _standupWhenPlayerStandup;
    preciseTurnOnSpot = _preciseTurnOnSpot;
    sitPlace = _sitPlace;
    embarrassingControl = _embarrassingControl;
    animatorMove = _animatorMove;
    cheek = _cheek;
    toCameraDegreeCalc = _toCameraDegreeCalc;
    neckTransform = _neckTransform;
    playerObstacle = _playerObstacle;
    rightEye = _rightEye;
    leftEye = _leftEye;
    rightEyeTransform = _rightEyeTransform;
    leftEyeTransform = _leftEyeTransform;
    voiceEmitter = _voiceEmitter;
    characterBehaviour = _characterBehaviour;
    sitVoiceCycler = _sitVoiceCycler;
  }
}
