/*
 * Runs one xUnit test per feature of the program. Each test first loads its own scene through
 * Program.Load, or through SitDown, which does the same. It then steps the scene with Play.Do
 * commands and checks the state left behind: PropertyHolder's references, the animator's
 * parameters, the GUI draw list or the recorded voices. The engine's world is static and shared,
 * so the analytics test counts the event list before acting and compares only the entries added
 * after.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Play;

// One test for each thing the program does, through the example's scenes.
public class JobTests {
  [Fact]
  public void CountdownShowsEachNumberFromLastToFirstThenStartsTheSplash() {
    Program.Load("Title");
    Animator splash = GameObject.Find("Splash").GetComponent<Animator>();
    List<string> shown = new List<string>();
    // 95 frames of 0.034 s cover about 3.2 s; frame 85, at about 2.9 s, is the point by which
    // Start must still be off.
    for (int frame = 1; frame <= 95; frame++) {
      Do("wait 0.034");
      // Picks the last texture drawn this frame whose name is one of the countdown digits; a null
      // name is turned into "x" because string.Contains throws on null.
      string number = GUI.draws.Select(d => d.texture == null ? null : d.texture.name).LastOrDefault(n => "123".Contains(n ?? "x"));
      // Only a change of digit is recorded, so the many frames showing the same number collapse
      // into one entry and the order 3, 2, 1 can be compared exactly.
      if (number != null && shown.LastOrDefault() != number) shown.Add(number);
      if (frame == 85) Assert.False(splash.GetBool("Start"));
    }
    Assert.Equal(new[] { "3", "2", "1" }, shown);
    Assert.True(splash.GetBool("Start"));
  }

  [Fact]
  public void PropertyInitializerAddsHerPartsAndPropertyHolderPublishesEveryReference() {
    Program.Load("Main");
    Do("wait 0.034");
    // Every public static field of PropertyHolder must be filled after a single frame; the field's
    // name is the failure message, so a miss names the reference that was never published.
    foreach (FieldInfo f in typeof(PropertyHolder).GetFields(BindingFlags.Public | BindingFlags.Static)) {
      Assert.True(f.GetValue(null) != null, f.Name);
    }
    GameObject root = GameObject.Find("Character");
    Assert.Same(root.GetComponent<Animator>(), Her);
    Assert.NotNull(Her.runtimeAnimatorController);
    Assert.Equal(-0.16f, root.GetComponent<NavMeshAgent>().baseOffset);
    Assert.Same(root, PropertyHolder.lookAtPlayer.gameObject);
    Assert.False(PropertyHolder.animatorMove.enabled);
    Assert.NotNull(root.GetComponent<TooNearDetector>());
    CharacterVoice voice = root.GetComponent<CharacterVoice>();
    Assert.Equal(new[] { "voice01", "voice02", "voice03" }, voice.ordinarilyVoices.Select(c => c.name));
    // Assert.Same, not Equal: the sit and on-lap voice lists must be the very same list object as
    // the ordinary voices.
    Assert.Same(voice.ordinarilyVoices, voice.sitVoices);
    Assert.Same(voice.ordinarilyVoices, voice.onLapVoices);
    Assert.Equal("kick", voice.kickVoice.name);
    Assert.Equal("Neck", PropertyHolder.voiceEmitter.gameObject.name);
    Assert.Equal("Head", PropertyHolder.headStairDetector.gameObject.name);
  }

  [Fact]
  public void OrdinarilyAIWandersOrStandsStillWhenForced() {
    Program.Load("Title");
    float walked = 0;
    for (int frame = 0; frame < 60; frame++) {
      Vector3 before = Her.transform.position;
      Do("wait 0.034");
      // Summing each frame's step measures path length, so wandering that turns back on itself
      // still counts toward the 1 unit required.
      walked += Distance(before, Her.transform.position);
    }
    Assert.Equal(Agent.AgentMode.RandomWalk, PropertyHolder.agent.mode);
    Assert.True(walked > 1, "walked " + walked);

    Program.Load("Title");
    // forceStop is set right after the reload, before any frame has run, so her position must stay
    // exactly at the origin for the whole second.
    GameObject.Find("AI").GetComponent<OrdinarilyAI>().forceStop = true;
    Do("wait 1");
    Assert.Equal(Agent.AgentMode.Stop, PropertyHolder.agent.mode);
    Assert.Equal(Vector3.zero, Her.transform.position);
  }

  [Fact]
  public void TrustedAITracksThePlayer() {
    Program.Load("Main");
    Do("walk 2 -3", "wait 2");
    Assert.Equal("TrustedAI", AI);
    Assert.True(Distance(Her.transform.position, Player.transform.position) < 0.1f);
  }

  [Fact]
  public void NearTheSitAreaSheGoesToTheChairTurnsSitsAndSeatsThePlayer() {
    Program.Load("Main");
    Do("walk 0 2", "wait 3");
    Assert.Equal("SitAI", AI);
    // Near but not on the chair: between 0.05 and 0.2 away, and Sit is still off until she has
    // turned.
    Assert.InRange(Distance(Her.transform.position, GameObject.Find("SitPoint").transform.position), 0.05f, 0.2f);
    Assert.False(Her.GetBool("Sit"));

    Do("state Character 0 Locomotion.Turn", "wait 1");
    // A yaw between 179 and 181 degrees means she has turned to face the opposite way before
    // sitting.
    Assert.InRange(Her.transform.rotation.eulerAngles.y, 179f, 181f);
    Assert.True(Her.GetBool("Sit"));
    Assert.True(Player.isSit);

    Do("wait 2", "transition Character 0 0.5 Idle to Sit", "wait 0.2", "transition Character 0 none", "wait 0.2");
    // Exact equality: once the Idle-to-Sit transition ends, both bodies must sit precisely at
    // their seat transforms, not merely near them.
    Assert.Equal(PropertyHolder.sitPlace.position, Her.transform.position);
    Assert.Equal(Player.sitPlaceTransform.position, Player.transform.position);
    Do("wait 13");
    Assert.True(Her.GetBool("SitVoice"));
  }

  [Fact]
  public void HeadOnLapByTiltOrConvAndBackWhenUpright() {
    SitDown();
    // Added at run time so it records, in order, the messages the EventCaster object receives from
    // here on.
    Messages caster = GameObject.Find("EventCaster").AddComponent<Messages>();
    Do("tilt 90", "wait 3");
    Assert.Equal("HeadOnLapAI", AI);
    Assert.Equal(Player.headOnLapTransform.position, Player.transform.position);
    Assert.InRange(Player.transform.rotation.eulerAngles.y, 179f, 181f);
    Assert.Equal(new[] { "OnHeadOnLap" }, caster.received);
    Assert.True(PropertyHolder.embarrassingControl.enabled);
    Assert.True(PropertyHolder.sitVoiceCycler.enabled);

    Do("tilt 0", "wait 3");
    Assert.Equal("SitAI", AI);
    Assert.Equal("exit", PropertyHolder.voiceEmitter.played.Last().name);
    Assert.Equal(new[] { "OnHeadOnLap", "OnWakeUp" }, caster.received);
    Assert.Equal(Player.sitPlaceTransform.position, Player.transform.position);

    // Half tilted, neither upright nor on its side: Conv alone moves her there and back.
    Do("tilt 45", "button Conv", "wait 0.1");
    Assert.Equal("HeadOnLapAI", AI);
    // The two-second wait lets the move onto the lap settle before the second Conv press sends her
    // back.
    Do("wait 2", "button Conv", "wait 0.1");
    Assert.Equal("SitAI", AI);
  }

  [Fact]
  public void LeavingTheSitAreaSendsHerBackToTrustedAI() {
    Program.Load("Main");
    Do("walk 0 2", "wait 3");
    Assert.Equal("SitAI", AI);
    Do("walk 0 -4", "wait 1");
    Assert.Equal("TrustedAI", AI);
    Assert.Equal(Agent.AgentMode.TrackingPlayer, PropertyHolder.agent.mode);
  }

  [Fact]
  public void SheNoticesTheStareLooksAtThePlayerAndTurnsToThem() {
    Program.Load("Main");
    Do("state Character 0 Locomotion.Idle", "wait 0.1");
    Assert.True(Her.GetBool("Turn"));
    Assert.InRange(Mathf.Abs(Her.GetFloat("Turn Direction")), 170f, 180f);

    Do("state Character 0 Locomotion.Walk", "walk 0 2", "wait 3", "walk 0 4.5");
    // Look formats with the invariant culture, so the coordinates keep a dot as the decimal mark
    // whatever the machine's locale.
    Do(Look(PropertyHolder.headStairDetector.transform.position), "wait 1");
    Assert.True(PropertyHolder.headStairDetector.isDetected);
    Assert.InRange(PropertyHolder.toCameraDegreeCalc.degree, 30f, 45f);
    Assert.True(PropertyHolder.lookAtPlayer.isLooking);
    Assert.True(Her.lookAtWeight > 0.4f);
    Assert.Equal(PropertyHolder.playerFace.position, Her.lookAtPosition);
    // Still false one second into the stare; the extra 2.2 s then pushes it past the long-stare
    // time.
    Assert.False(PropertyHolder.headStairDetector.longStaired);
    Do("wait 2.2");
    Assert.True(PropertyHolder.headStairDetector.longStaired);
  }

  [Fact]
  public void ALongStareEmbarrassesHerAndHerCheekReddensRecoversAndTurnsWhite() {
    SitDown();
    Do("tilt 90", "wait 3");
    Do(Look(PropertyHolder.headStairDetector.transform.position), "tilt 90", "wait 3.2");
    Assert.True(Her.GetBool("Embarrassing"));
    Material cheek = PropertyHolder.cheek.GetComponent<Renderer>().material;
    Do("state Character 2 Embarrassing", "wait 0.5");
    // Green between 0.4 and 0.6 means the cheek is reddened, and it must stay so when the layer
    // returns to Idle.
    Assert.InRange(cheek.color.g, 0.4f, 0.6f);
    Do("state Character 2 Idle", "wait 0.5");
    Assert.InRange(cheek.color.g, 0.4f, 0.6f);
    Do("look 0 10 10", "tilt 90", "wait 0.2");
    // Looking away lets the green climb back toward 1 without reaching it in 0.2 s; standing
    // upright then resets it to exactly 1, white.
    Assert.InRange(cheek.color.g, 0.65f, 0.8f);
    Do("tilt 0", "wait 0.1");
    Assert.Equal("SitAI", AI);
    Assert.Equal(1f, cheek.color.g);
  }

  [Fact]
  public void BodyClipsAndAnimationEventsPlayTheirVoices() {
    Program.Load("Main");
    Do("clip Character 0 WAIT04", "wait 0.1");
    Assert.Equal("kick", PropertyHolder.voiceEmitter.played.Last().name);
    Do("event Character RunBreath");
    Assert.Equal("runBreath", PropertyHolder.voiceEmitter.played.Last().name);
  }

  [Fact]
  public void TooNearlyIsSetWithinOneAndAHalf() {
    Program.Load("Main");
    Do("wait 0.1");
    Assert.False(Her.GetBool("Too Nearly"));
    Do("wait 2");
    Assert.True(Her.GetBool("Too Nearly"));
  }

  [Fact]
  public void TheFollowerMovesOnlyInATrustedState() {
    Program.Load("Main");
    GameObject follower = GameObject.Find("Follower");
    Vector3 start = follower.transform.position;
    Do("wait 1");
    Assert.Equal(start, follower.transform.position);
    Do("tag Follower 0 Trusted", "wait 0.5");
    Assert.True(Distance(start, follower.transform.position) > 1);
    Assert.True(follower.GetComponent<Animator>().GetFloat("Velocity FB") > 1);
  }

  [Fact]
  public void F12FadesOutOverTwoSecondsAndLoadsLevelZero() {
    Program.Load("Main");
    Do("key F12", "wait 1");
    // Halfway through the two-second fade, the black overlay's alpha must be about 0.5, and the
    // title's Splash object must not exist yet.
    Assert.InRange(GUI.draws.Last(d => d.texture == Texture2D.blackTexture).color.a, 0.4f, 0.6f);
    Assert.Null(GameObject.Find("Splash"));
    Do("wait 1.1");
    Assert.NotNull(GameObject.Find("Splash"));
  }

  [Fact]
  public void AnalyticsSendsTheLaunchEventOnceAndInfoScreenEvents() {
    Program.Load("Title");
    Do("wait 0.1");
    // Snapshot of the shared event list, so that events from earlier tests or earlier frames are
    // skipped by the comparison below.
    int before = GoogleAnalyticsV4.events.Count;
    GoogleAnalyticsManagerV4.InitialTrackEvent();
    // Called twice on purpose: the expected list holds the launch event only once.
    GoogleAnalyticsManagerV4.InitialTrackEvent();
    Do("info open news");
    Assert.Equal(new[] { "アプリ起動 /  / アプリ起動 / 0", "お知らせ画面 / news / open / 0" }, GoogleAnalyticsV4.events.Skip(before));
  }

  [Fact]
  public void DeviceAndPlatformPartsDoTheirWorkAndRemoveThemselves() {
    // Set to a value other than NeverSleep first, so the later check proves DeviceInitializer
    // changed it.
    Screen.sleepTimeout = 0;
    Program.Load("Title");
    Do("wait 0.1");
    Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    Assert.Null(GameObject.Find("Device").GetComponent<DeviceInitializer>());

    Program.Load("Main");
    Do("wait 0.1");
    Assert.Null(GameObject.Find("PlatformDestroy"));
    Assert.Null(GameObject.Find("PlatformPrefab"));
    Assert.Equal("Platform", GameObject.Find("SmartphoneRig(Clone)").transform.parent.gameObject.name);
    // Exactly two rigidbodies in the Main scene must have been put to sleep.
    Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Count(r => r.IsSleeping()));
    Assert.Equal(GlobalSettings.InputMode.Joypad, GlobalSettings.inputMode);
  }
}
