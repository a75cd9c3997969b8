/*
 * Plays one of three inspector-assigned audio sources on request, each time asking
 * OptionController first. oc is fetched in Start from this GameObject, so no Play method should
 * run before then.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	float option_mute;
	OptionController oc;
	public AudioSource trophyAchieveSE;
	public AudioSource captureSE;
	public AudioSource okeySE;

	public void Start () {
		this.oc = (OptionController)GetComponent (typeof(OptionController));
	}
	
	public void Update () {
	
	}



	public void PlayTrophyAchieveSE(){
		this.option_mute = this.oc.GetOptionMute ();

		// Plays only when the option is above 0: a value of 1 plays the sound and 0 stays silent.
		if (this.option_mute > 0) {
			this.trophyAchieveSE.Play ();
		}
	}
	public void PlayCaptureSE(){
		this.option_mute = this.oc.GetOptionMute ();
		
		if (this.option_mute > 0) {
			this.captureSE.Play ();
		}
	}
	
	public void PlayOkeySE(){
		this.option_mute = this.oc.GetOptionMute ();
		
		if (this.option_mute > 0) {
			this.okeySE.Play ();
		}
	}
}
