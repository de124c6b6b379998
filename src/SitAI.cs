/*
 * Runs the character's behaviour while it is sitting. Each frame it takes any next-AI request from
 * StandupWhenPlayerStandup, fires the sit animation once the character's yaw comes within 1° of
 * the sit place, eases the body onto the sit place during the Idle to Sit transition, and can
 * switch to HeadOnLapAI. OnAttach and OnDetach turn the shared helper components on and off
 * through PropertyHolder.
 */
using UnityEngine;

public class SitAI : AIPart {
  /// <summary>
  /// Starting at MaxValue makes the first frame count as coming from outside the threshold.
  /// </summary>
  float prevFrameDistance = float.MaxValue;
  float thresholdAngularDistance = 1f;
  Vector3 backupStandPos = Vector3.zero;

  public bool ForceHeadOnToLap { get; set; }

  void Update() {
    // Set first so that the head-on-lap check below can override it.
    nextAI = PropertyHolder.standupWhenPlayerStandup.GetoutNextAI();

    CheckAndSit();
    UpdateSitPosition();
    HeadOnToLapWhenOnInput();
  }

  void CheckAndSit() {
    float sitAngularDistance = Mathf.Abs(GetSitPointToUnityChanAngularDistance());
    // Fires only on the frame the angle crosses below 1°, for example from 3° to 0.5°, so staying
    // aligned does not trigger Sit again.
    if (prevFrameDistance >= thresholdAngularDistance && sitAngularDistance < thresholdAngularDistance &&
        PropertyHolder.characterBehaviour)
    {
      PropertyHolder.animator.SetTrigger("Sit");
      PropertyHolder.playerBehaviour.Sit();
    }
    prevFrameDistance = sitAngularDistance;
  }

  void UpdateSitPosition() {
    AnimatorTransitionInfo transition = PropertyHolder.animator.GetAnimatorTransitionInfo(0);
    if (transition.IsUserName("Idle to Sit")) {
      // A zero vector means no start position has been recorded. The first transition frame
      // records one, and later frames ease from it to the sit place along a sinusoidal curve of
      // normalizedTime.
      if (backupStandPos == Vector3.zero) {
        backupStandPos = PropertyHolder.animator.transform.position;
      } else {
        PropertyHolder.animator.transform.position = EaseCalculator.GetLinearInterpolatedVector3(
            backupStandPos, PropertyHolder.sitPlace.transform.position,
            EaseCalculator.SinusoidalInOutInterpolateFromLinearInterpolate(transition.normalizedTime));
      }
    } else if (backupStandPos != Vector3.zero) {
      // After the transition the body snaps to the sit place, and the marker is cleared for the
      // next sit.
      PropertyHolder.animator.transform.position = PropertyHolder.sitPlace.transform.position;
      backupStandPos = Vector3.zero;
    }
  }

  void HeadOnToLapWhenOnInput() {
    if (InputManager.GetInputKeyDown(InputManager.KeyName.HeadOnLap) || ForceHeadOnToLap) {
      if (!PropertyHolder.playerBehaviour.isInTransition && PropertyHolder.playerBehaviour.isSit) {
        nextAI = typeof(HeadOnLapAI);
      }
    }
  }

  float GetSitPointToUnityChanAngularDistance() {
    Vector3 directionAngle =
        PropertyHolder.sitPlace.transform.rotation.eulerAngles -
        PropertyHolder.animator.transform.rotation.eulerAngles;
    // Wraps the yaw difference into [-180, 180): 350° minus 10° gives 340°, which becomes -20°.
    if (directionAngle.y < -180) directionAngle.y += 360;
    if (directionAngle.y >= 180) directionAngle.y -= 360;
    return directionAngle.y;
  }

  void DoTurn() {
    PropertyHolder.preciseTurnOnSpot.DoTurn(GetSitPointToUnityChanAngularDistance());
  }

  protected override void OnAttach() {
    PropertyHolder.preciseTurnOnSpot.autoTurnToPlayer = false;
    PropertyHolder.preciseTurnOnSpot.enabled = true;
    if (PropertyHolder.agent) {
      PropertyHolder.agent.mode = Agent.AgentMode.Stop;
      PropertyHolder.agent.enabled = true;
    }
    PropertyHolder.lookAtPlayer.enabled = true;
    PropertyHolder.standupWhenPlayerStandup.enabled = true;
    PropertyHolder.sitVoiceCycler.enabled = true;

    // Resetting requires a fresh crossing under the threshold before Sit fires again.
    prevFrameDistance = float.MaxValue;
    DoTurn();
    PropertyHolder.animator.SetBool("SitState", true);
  }

  protected override void OnDetach() {
    PropertyHolder.preciseTurnOnSpot.enabled = false;
    if (PropertyHolder.agent != null) {
      PropertyHolder.agent.enabled = false;
    }
    PropertyHolder.lookAtPlayer.enabled = false;
    PropertyHolder.standupWhenPlayerStandup.enabled = false;
    PropertyHolder.sitVoiceCycler.enabled = false;
    PropertyHolder.animator.SetBool("Sit", false);
    PropertyHolder.animator.SetBool("SitState", false);
  }
}
