/*
 * Checks the edge rules the features rest on. These include repeated calls that must be ignored,
 * hysteresis bands that need a margin to cross, and angle wrapping. They also cover stare timers
 * that reset and error paths for a missing object. Most tests load a scene and drive it with Play
 * commands. The countdown test instead builds a HUDCountDown directly and advances it by calling
 * EngineLoop.Frame, Update and Draw itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests {
  [Fact]
  public void CountdownIgnoresASecondStartAndFadesInFromDoubleSize() {
    EngineLoop.Clear();
    Texture2D[] numbers = { new Texture2D(100, 100), new Texture2D(100, 100), new Texture2D(100, 100) };
    HUDCountDown countDown = new HUDCountDown(new HUDCountDown.Params { numbers = numbers, start = new Texture2D(10, 10) }, 1f);
    int ended = 0;
    countDown.StartCountDown(() => ended++);
    // The second start adds 10 to the counter, so the final count of exactly 1 proves it was
    // ignored and the first callback ran once.
    countDown.StartCountDown(() => ended += 10);
    EngineLoop.Frame(0.0625f);
    countDown.Update();
    countDown.Draw();
    GUI.Draw number = GUI.draws.Last();
    Assert.Same(numbers[2], number.texture);
    Assert.Equal(0.25, number.color.a, 3);
    // After one 0.0625 s frame, the third number is drawn at alpha 0.25 and 175 wide, 1.75 times
    // its 100 px texture, so it starts large and faint.
    Assert.Equal(175, number.rect.width, 3);
    for (int i = 0; i < 60; i++) countDown.Update();
    Assert.Equal(1, ended);
  }

  [Fact]
  public void SitAreaHasHysteresisSitIgnoresRepeatsAndTheControllerWorksOnlyStanding() {
    Program.Load("Main");
    // Hysteresis: 0.5 is outside on the way in, 1.5 enters, coming back to 0.5 stays inside, and
    // only -0.5 leaves.
    foreach ((string walk, bool inside) in new[] { ("0 0.5", false), ("0 1.5", true), ("0 0.5", true), ("0 -0.5", false) }) {
      Do("walk " + walk, "wait 0.034");
      Assert.Equal(inside, Player.isInSitArea);
    }
    CharacterController controller = Player.GetComponent<CharacterController>();
    Do("walk 0 2", "wait 0.034");
    Player.Sit();
    Do("wait 1");
    Assert.False(controller.enabled);
    // A second Sit while already seated must change nothing; after Standup the player ends exactly
    // where they stood, at (0, 0, 2), and the controller is back on.
    Player.Sit();
    Do("wait 1.5");
    Player.gameObject.SendMessage("Standup");
    Do("wait 2.5");
    Assert.Equal(new Vector3(0, 0, 2), Player.transform.position);
    Assert.True(controller.enabled);
  }

  [Fact]
  public void SitAIWrapsTheAngleAndSitsOnlyWhenItsSizeFallsBelowOneDegree() {
    Program.Load("Main");
    Do("walk 0 2", "wait 3");
    Her.transform.rotation = Quaternion.identity;
    Player.sitAI.enabled = false;
    // Toggling enabled off and on fires OnEnable, which sets the turn; facing 0 against a target
    // of 180 must give -180, wrapped into range rather than +180.
    Player.sitAI.enabled = true;
    Assert.InRange(Her.GetFloat("Turn Direction"), -180.01f, -179.99f);
    // 185 degrees is 5 off the target, too far to sit; 180.5 is within one degree, so Sit turns
    // on.
    Her.transform.rotation = Quaternion.AngleAxis(185, Vector3.up);
    Do("wait 0.034");
    Assert.False(Her.GetBool("Sit"));
    Her.transform.rotation = Quaternion.AngleAxis(180.5f, Vector3.up);
    Do("wait 0.034");
    Assert.True(Her.GetBool("Sit"));
  }

  [Fact]
  public void VoicesDontRepeatAndAnUnlistedBodyClipLetsTheFaceSpeakOncePerClip() {
    Program.Load("Main");
    Do("wait 0.034");
    List<AudioClip> played = PropertyHolder.voiceEmitter.played;
    // Each cycle starts WAIT03 and clears it, so twenty cycles must play twenty voices, and no
    // voice may follow itself.
    for (int i = 0; i < 20; i++) Do("clip Character 0 WAIT03", "wait 0.034", "clip Character 0 none", "wait 0.034");
    Assert.Equal(20, played.Count);
    for (int i = 1; i < played.Count; i++) Assert.NotSame(played[i - 1], played[i]);
    // WALK00 is not one of the listed body clips, so the face clip on layer 3 speaks; a listed
    // body clip, WAIT04, then plays its own voice.
    Do("clip Character 0 WALK00", "clip Character 3 smile1@unitychan", "wait 0.1");
    Assert.Equal("smile", played.Last().name);
    Do("clip Character 0 WAIT04", "wait 0.1", "clip Character 0 WALK00", "wait 0.1");
    Assert.Equal("kick", played.Last().name);
  }

  [Fact]
  public void GazeHasHysteresisTheStareTimerResetsAndTheEyesFollowTheNearestTarget() {
    // Console output during loading is captured so that any LogError line, which begins with
    // "Error", fails the test.
    string log = Play.Console(() => {
      Program.Load("Main");
      Do("wait 0.034");
    });
    Assert.DoesNotContain("Error", log);
    Do("walk 0 2", "wait 3", "walk 0 4.5", "wait 0.034");
    Transform face = PropertyHolder.playerFace, hand = GameObject.Find("LeftHand").transform;
    Vector3 eye = PropertyHolder.leftEyeTransform.position, toHead = PropertyHolder.headStairDetector.transform.position - face.position;
    // The gaze threshold widens as the face nears her head; at 2 units away, for example, it is 15
    // × (1 + 2/4) = 22.5 degrees.
    float threshold = 15 * (1 + (4 - toHead.magnitude) / 4);
    void Aim(float degrees, float seconds) {
      face.rotation = Quaternion.LookRotation(Quaternion.AngleAxis(degrees, Vector3.up) * toHead);
      Do(FormattableString.Invariant($"wait {seconds}"));
    }

    Aim(0, 0.034f);
    hand.position = eye + new Vector3(0.2f, 0, 0.5f);
    Do("wait 0.3");
    Assert.Equal(hand.position, Her.lookAtPosition);
    hand.position = eye + new Vector3(1, 0, 0);
    Do("wait 0.034");
    Assert.Equal(0.09, Mathf.Abs(PropertyHolder.leftEye.GetComponent<Renderer>().material.mainTextureOffset.x), 4);

    // Hysteresis: 1.05 times the threshold still detects, 1.15 loses it, 1.05 does not regain it,
    // and only 0.9 does.
    foreach ((float times, bool detected) in new[] { (1.05f, true), (1.15f, false), (1.05f, false), (0.9f, true) }) {
      Aim(threshold * times, 0.034f);
      Assert.Equal(detected, PropertyHolder.headStairDetector.isDetected);
    }
    Aim(0, 2);
    // Looking away briefly must reset the stare timer, so the next two seconds alone fall short of
    // a long stare, and 1.2 s more reach it.
    Aim(threshold * 1.2f, 0.034f);
    Aim(0, 2);
    Assert.False(PropertyHolder.headStairDetector.longStaired);
    Aim(0, 1.2f);
    Assert.True(PropertyHolder.headStairDetector.longStaired);
  }

  [Fact]
  public void TimeOverActsOnlyAfterPostponeTimeAndOnce() {
    Program.Load("Main");
    GameObject caster = GameObject.Find("EventCaster");
    // An early OnWakeUp does nothing; after 60 s, two more must create exactly one FadeOut on the
    // caster, which then loads the title.
    Do("wait 0.1", "event EventCaster OnWakeUp", "wait 0.034");
    Assert.Null(caster.GetComponent<FadeOut>());
    Do("wait 60", "event EventCaster OnWakeUp", "wait 0.034", "event EventCaster OnWakeUp", "wait 0.034");
    Assert.Single(UnityEngine.Object.FindObjectsOfType<FadeOut>(), f => f.gameObject == caster);
    Do("wait 3");
    Assert.NotNull(GameObject.Find("Splash"));
  }

  [Fact]
  public void AnalyticsLogsGaNullWithoutItsObjectAndNamesTheCameraMode() {
    Program.Load("Main");
    Assert.Contains("ga == null", Play.Console(() => Do("camera 0")));
    Program.Load("Title");
    Do("wait 0.034");
    int before = GoogleAnalyticsV4.events.Count;
    Do("camera 0", "camera 1");
    Assert.Equal(new[] { "単眼・複眼切替 / 単眼 / ボタンタップ / 0", "単眼・複眼切替 / 複眼 / ボタンタップ / 0" }, GoogleAnalyticsV4.events.Skip(before));
  }

  [Fact]
  public void TitleStartsOnConvAndOnlyOnATouchThatBegins() {
    Program.Load("Title");
    // A touch that stays Stationary must not start the splash; only the touch command's beginning
    // touch does.
    Input.touches.Add(new Touch { phase = TouchPhase.Stationary });
    Do("wait 0.034");
    Assert.False(GameObject.Find("Splash").GetComponent<Animator>().GetBool("Start"));
    Do("touch", "wait 0.034");
    Assert.True(GameObject.Find("Splash").GetComponent<Animator>().GetBool("Start"));
    Program.Load("Title");
    Do("button Conv", "wait 0.034");
    Assert.True(GameObject.Find("Splash").GetComponent<Animator>().GetBool("Start"));
  }

  [Fact]
  public void AHeadBoneWithoutAColliderLogsTheErrorAndGetsNoStairDetector() {
    Program.Load("Main");
    GameObject bareHead = new GameObject("BareHead");
    // The replacement head bone has no collider, so initialising must log the error and leave no
    // StairDetector, with headStairDetector null.
    GameObject.Find("Character").GetComponent<PropertyInitializer>().headBone = bareHead;
    Assert.Contains("Error: Collider not found.", Play.Console(() => Do("wait 0.034")));
    Assert.Null(bareHead.GetComponent<StairDetector>());
    Assert.Null(PropertyHolder.headStairDetector);
  }
}
