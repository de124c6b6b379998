/*
 * AI state entered through ToOnLap. Attaching sets the lap animator flags and enables the
 * embarrassment, look-at and sit-voice components. Detaching plays a voice, wakes the player and
 * disables them. The head-on-lap input or ForceSit requests SitAI.
 */
using UnityEngine;

public class HeadOnLapAI : AIPart {

	// 追加リソース.
	public AudioClip transitionOutVoice;

	public bool		ForceSit {get;set;}
	
	void Update () {
		if (InputManager.GetInputKeyDown(InputManager.KeyName.HeadOnLap) || ForceSit) {
			// ユーザーからの入力を受け取ったらAI構造変更.
			if (!PropertyHolder.playerBehaviour.isInTransition && PropertyHolder.playerBehaviour.isHeadOnLap) {
				// Requested only after the transition has finished and isHeadOnLap holds, so input
				// during the transition is ignored.
				nextAI = typeof(SitAI);
			}
		}
	}
	
	
	protected override void OnAttach() {

		PropertyHolder.playerBehaviour.ToOnLap();
		PropertyHolder.embarrassingControl.enabled = true;
		PropertyHolder.lookAtPlayer.enabled = true;
		PropertyHolder.sitVoiceCycler.enabled = true;
		
	    PropertyHolder.animator.SetBool("HeadOnLapState", true);
		PropertyHolder.animator.SetTrigger("OnHeadOnLap");
	}

	protected override void OnDetach() {

		PropertyHolder.voiceEmitter.PlayOneShot(transitionOutVoice);
		PropertyHolder.playerBehaviour.Wakeup();
		PropertyHolder.embarrassingControl.enabled = false;
		PropertyHolder.lookAtPlayer.enabled = false;
		PropertyHolder.sitVoiceCycler.enabled = false;
		
		PropertyHolder.animator.SetBool("HeadOnLapState", false);
	}

}
