// The two scenes, built in code as the engine would load them: inactive while built, then activated together.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public static class Scenes {
  public static readonly string[] names = { "Title", "Main" };
  static List<GameObject> built;

  public static void Load(string name) {
    EngineLoop.Clear();
    built = new List<GameObject>();
    if (name == "Title") {
      BuildTitle();
    } else {
      BuildMain();
    }
    foreach (GameObject o in built) o.SetActive(true);
  }

  static void BuildTitle() {
    GameObject splash = Make("Splash", 0, 0, 0);
    splash.AddComponent<Animator>();
    splash.AddComponent<Title>();
    GameObject countdown = Make("Countdown", 0, 0, 0);
    countdown.AddComponent<Renderer>();
    StartAnimation start = countdown.AddComponent<StartAnimation>();
    start.numberTextures = new[] { Blank("1"), Blank("2"), Blank("3") };
    start.startTexture = Blank("start");
    Make("Device", 0, 0, 0).AddComponent<DeviceInitializer>();
    Make("Analytics", 0, 0, 0).AddComponent<GoogleAnalyticsV4>();
    GameObject camera = Make("Camera", 0, 1.5f, -4);
    BuildCharacter(camera.transform, typeof(OrdinarilyAI));
  }

  static void BuildMain() {
    GameObject player = Make("Player", 0, 0, -4);
    CharacterController controller = player.AddComponent<CharacterController>();
    PlayerBehaviour playerBehaviour = player.AddComponent<PlayerBehaviour>();
    NavMeshObstacle obstacle = player.AddComponent<NavMeshObstacle>();
    GameObject face = Make("Face", 0, 1.5f, -4, player.transform);
    Collider leftHand = Make("LeftHand", -0.3f, 1.1f, -3.7f, player.transform).AddComponent<Collider>();
    Collider rightHand = Make("RightHand", 0.3f, 1.1f, -3.7f, player.transform).AddComponent<Collider>();
    leftHand.gameObject.tag = "LeftHand";
    rightHand.gameObject.tag = "RightHand";

    GameObject sitArea = Make("SitArea", 0, 0, 4);
    GameObject sitPoint = Make("SitPoint", -0.6f, 0, 3.5f, sitArea.transform);
    GameObject herSeat = Make("HerSeat", -0.6f, 0, 4, sitArea.transform);
    GameObject playerSeat = Make("PlayerSeat", 0.6f, 0, 4, sitArea.transform);
    GameObject lap = Make("Lap", -0.3f, 0, 3.8f, sitArea.transform);
    herSeat.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
    lap.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);

    GameObject eventCaster = Make("EventCaster", 0, 0, 0);
    TimeOverAction timeOver = eventCaster.AddComponent<TimeOverAction>();
    timeOver.postponeTime = 60;
    timeOver.sceneName = "Title";

    PropertyHolder holder = BuildCharacter(face.transform, typeof(TrustedAI));
    holder.GetComponent<PropertyInitializer>().characterSitTransform = sitPoint.transform;
    holder._sitPlace = herSeat.transform;
    holder._player = player;
    holder._playerBehaviour = playerBehaviour;
    holder._playerCollider = controller;
    holder._playerObstacle = obstacle;
    holder._leftHand = leftHand;
    holder._rightHand = rightHand;

    playerBehaviour.aiManager = holder._characterBehaviour;
    playerBehaviour.sitAreaPivot = sitArea.transform;
    playerBehaviour.eventCaster = eventCaster;
    playerBehaviour.sitPlaceTransform = playerSeat.transform;
    playerBehaviour.headOnLapTransform = lap.transform;
    playerBehaviour.sitAI = holder._characterBehaviour.GetComponent<SitAI>();
    playerBehaviour.headOnLapAI = holder._characterBehaviour.GetComponent<HeadOnLapAI>();
    playerBehaviour.selfDirection = face;

    GameObject follower = Make("Follower", 3, 0, 0);
    follower.AddComponent<Animator>();
    follower.AddComponent<NavMeshAgent>();
    follower.AddComponent<NavigationToPlayerMotor>();
    follower.AddComponent<NavigationToPlayerController>();

    Make("PlatformDestroy", 0, 0, 0).AddComponent<PlatformDestroy>();
    GameObject platform = Make("Platform", 0, 0, 0);
    Make("PlatformPrefab", 0, 0, 0, platform.transform).AddComponent<PlatformPrefabInstantiate>().resourceName = "SmartphoneRig";
    Make("Ball", 2, 0.5f, 2).AddComponent<Rigidbody>();
    Make("Box", -2, 0.5f, 2).AddComponent<Rigidbody>();
    Make("Rigidbodies", 0, 0, 0).AddComponent<RidigbodyDisenabler>();
  }

  // Her bones with PropertyInitializer before PropertyHolder, and the AI object with every part.
  static PropertyHolder BuildCharacter(Transform face, Type firstAI) {
    GameObject root = Make("Character", 0, 0, 0);
    root.AddComponent<Animator>();
    GameObject neck = Make("Neck", 0, 1.4f, 0, root.transform);
    GameObject head = Make("Head", 0, 1.5f, 0, neck.transform);
    head.AddComponent<Collider>();
    head.transform.rotation = Quaternion.AngleAxis(-90, Vector3.up); // the rig's head bone, as LookAtPlayer's eye offset expects
    GameObject rightEye = Make("RightEye", -0.03f, 1.55f, 0.08f, head.transform);
    GameObject leftEye = Make("LeftEye", 0.03f, 1.55f, 0.08f, head.transform);
    GameObject cheek = Make("Cheek", 0, 1.5f, 0.09f, head.transform);
    foreach (GameObject o in new[] { rightEye, leftEye, cheek }) o.AddComponent<Renderer>();

    PropertyInitializer init = root.AddComponent<PropertyInitializer>();
    init.rootBone = root;
    init.neckBone = neck;
    init.headBone = head;
    init.rightEye = rightEye;
    init.leftEye = leftEye;
    init.rightEyePivot = rightEye.transform;
    init.leftEyePivot = leftEye.transform;
    init.cheek = cheek;
    init.kickVoice = Clip("kick");
    init.angryVoices = new[] { Clip("angry1"), Clip("angry2") };
    init.angryFailureVoices = new[] { Clip("angryFailure") };
    init.smileVoice = Clip("smile");
    init.jumpVoice = Clip("jumpBreath");
    init.runVoice = Clip("runBreath");
    init.winVoices = new[] { Clip("win1"), Clip("win2") };
    init.surpriseVoices = new[] { Clip("surprise") };
    init.animatorController = new RuntimeAnimatorController();
    PropertyHolder holder = root.AddComponent<PropertyHolder>();
    holder._playerFace = face;

    GameObject ai = Make("AI", 0, 0, 0);
    holder._characterBehaviour = ai.AddComponent<CharacterBehviour>();
    Disabled(ai.AddComponent<OrdinarilyAI>());
    Disabled(ai.AddComponent<TrustedAI>());
    Disabled(ai.AddComponent<SitAI>());
    Disabled(ai.AddComponent<HeadOnLapAI>()).transitionOutVoice = Clip("exit");
    holder._sitWhenPlayerSit = Disabled(ai.AddComponent<CharacterSitWhenPlayerSit>());
    holder._standupWhenPlayerStandup = Disabled(ai.AddComponent<StandupWhenPlayerStandup>());
    holder._embarrassingControl = Disabled(ai.AddComponent<EmbarrassingControl>());
    holder._characterBehaviour.firstAI = (AIPart)ai.GetComponent(firstAI);
    holder._agent = ai.AddComponent<Agent>();
    holder._preciseTurnOnSpot = ai.AddComponent<PreciseTurnOnSpot>();
    holder._preciseTurnOnSpot.autoTurnToPlayer = true;
    holder._toCameraDegreeCalc = ai.AddComponent<ToCameraDegreeCalc>();
    holder._fadeout = ai.AddComponent<FadeOut>();
    return holder;
  }

  static GameObject Make(string name, float x, float y, float z, Transform parent = null) {
    GameObject o = new GameObject(name);
    o.SetActive(false);
    o.transform.parent = parent;
    o.transform.position = new Vector3(x, y, z);
    built.Add(o);
    return o;
  }

  static T Disabled<T>(T behaviour) where T : Behaviour {
    behaviour.enabled = false;
    return behaviour;
  }

  static AudioClip Clip(string name) {
    return new AudioClip { name = name };
  }

  static Texture2D Blank(string name) {
    return new Texture2D(256, 256) { name = name };
  }
}
