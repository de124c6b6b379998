/*
 * Plays voice clips in response to animation changes on its Animator. Each frame Update tries the
 * clip on body layer 0 first, then the state on layer 2, then the face clip on layer 3, stopping
 * at the first check that reports it handled the frame. Each check remembers its last clip name or
 * state hash, so a voice fires only on a change. RandomPlayVoice picks clips from the assigned
 * arrays and plays them through PropertyHolder.voiceEmitter. The three single-parameter methods
 * play one fixed clip each and are not reached from Update.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(Animator))]
public class CharacterVoice : MonoBehaviour
{
	public AudioClip kickVoice;

	public AudioClip[] angryFailureVoices;
	public AudioClip[] angryVoices;
	public AudioClip smileVoice;

	public AudioClip jumpBreath;
	public AudioClip runBreath;

	public AudioClip[] winVoices;
	public AudioClip[] ordinarilyVoices;
	public AudioClip[] sitVoices;
	public AudioClip[] onLapVoices;
	public AudioClip[] surpriseVoices;

	Animator animator;

	string prevClipName = string.Empty;
	string prevFaceClipName = string.Empty;

	/// <summary>
	/// Full-path hashes, compared against the nameHash of the layer-2 state in VoiceFromAsyncFace.
	/// </summary>
	int sitSmileId = Animator.StringToHash("Face Async Layer.SitSmile");
	int surpriseId = Animator.StringToHash("Face Async Layer.Surprise");

	int prevId = -1;
	/// <summary>
	/// One index shared by every clip array, so the no-repeat rule also applies when switching
	/// between lists.
	/// </summary>
	int prevVoiceIndex = -1;

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// VoiceFromMotion returns false only when the body clip has changed to a name it does not
		// list, and it does not store that name. So for as long as such a clip plays, the face
		// checks run every frame.
		if (!VoiceFromMotion ()) {
			if (!VoiceFromAsyncFace()) {
				VoiceFromFace ();
			}
		}
	}

	bool VoiceFromFace ()
	{
		// Layer 3 carries the face clips; an empty result falls through to return true with null
		// names.
		AnimatorClipInfo[] clipInfos = animator.GetCurrentAnimatorClipInfo (3);
		string currentClipName = null;
		if (clipInfos.Length > 0) {
			currentClipName = clipInfos [0].clip.name;

			if (prevFaceClipName != currentClipName) {
				switch (currentClipName) {
				case "angry1@unitychan":
					RandomPlayVoice (angryVoices);
					break;
				case "angry2@unitychan":
					RandomPlayVoice (angryFailureVoices);
					break;
				case "smile1@unitychan":
					PropertyHolder.voiceEmitter.PlayOneShot (smileVoice);
					break;
				default:
					// Unlisted clips return false without updating prevFaceClipName, so the next check
					// gets its turn.
					return false;
				}
			}
		}

		// prevClipName is still set here, so a body clip that comes back is voiced again.
		prevClipName = prevFaceClipName = currentClipName;
		return true;
	}

	bool VoiceFromAsyncFace ()
	{
		// Any change of hash returns true and so ends this frame's checks, even when the new state
		// has no voice.
		int id = animator.GetCurrentAnimatorStateInfo (2).nameHash;
		if (prevId != id) {
			if (id == sitSmileId) {
				// Which list plays for SitSmile depends on the active AI; any other AI type plays
				// nothing but still records the hash.
				Type aiType = PropertyHolder.characterBehaviour.activeAIType;
				if (aiType == typeof(SitAI)) {
					RandomPlayVoice (sitVoices);
				} else if (aiType == typeof(HeadOnLapAI)) {
					RandomPlayVoice (onLapVoices);
				}
			} else if (id == surpriseId) {
				RandomPlayVoice (surpriseVoices);
			}

			prevId = id;
			return true;
		} else {
			prevId = id;
			return false;
		}
	}

	void RandomPlayVoice (AudioClip[] voices)
	{
		int randomVoice = -1;
		do {
			// Random.value times the length, truncated, e.g. 0.7 with 3 clips gives index 2; with
			// more than one clip it redraws until the index differs from the last one.
			randomVoice = (int) (UnityEngine.Random.value * voices.Length);
			Debug.Log ("Voice : " + randomVoice);
		} while (prevVoiceIndex == randomVoice && voices.Length > 1);

		prevVoiceIndex = randomVoice;
		PropertyHolder.voiceEmitter.PlayOneShot (voices [randomVoice]);
		Debug.Log ("VoiceEmitted : " + voices [randomVoice].name);
	}

	bool VoiceFromMotion ()
	{
		// get current 'animClip'.
		AnimatorClipInfo[] clipInfos = animator.GetCurrentAnimatorClipInfo (0);

		string currentClipName = null;
		if (clipInfos.Length > 0) {
			currentClipName = clipInfos [0].clip.name;

			if (prevClipName != currentClipName) {
				switch (clipInfos [0].clip.name) {
				case "WAIT03":
					RandomPlayVoice (ordinarilyVoices);
					break;
				case "WAIT04":
					PropertyHolder.voiceEmitter.PlayOneShot (kickVoice);
					break;
				case "WIN00":
					RandomPlayVoice (winVoices);
					break;
				default:
					return false;
				}
			}
		}

		prevClipName = currentClipName;

		return true;
	}

	void KickVoice (int noParam)
	{
		PropertyHolder.voiceEmitter.PlayOneShot (kickVoice);
	}

	void JumpBreath (int noParam)
	{
		PropertyHolder.voiceEmitter.PlayOneShot (jumpBreath);
	}

	void RunBreath (int noParam)
	{
		PropertyHolder.voiceEmitter.PlayOneShot (runBreath);
	}
}
