/*
 * Gives one bird its tweet behaviour. Start attaches a scream particle effect ahead of and above
 * the bird, and extInit reads the tweet sound option. Tweet picks a habit, a special tweet or the
 * base tweet action from one random roll. The special tweet plays the sound when the option is
 * positive, reports to the trophy controller and runs the particle action twice.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hypsipetes_amaurotis : BirdController{

	AudioSource tweetSE;
	public float option_tweet;
	ParticleSystem saezuriParticle;
	public override void Start() {

		tweetSE = (AudioSource)gameObject.GetComponent (typeof(AudioSource));
		GameObject saezuri = (GameObject)Object.Instantiate(Resources.Load("Particle/ScreamPrefab"), transform.position + new Vector3(0,0.8f,0.8f), Quaternion.Euler(270,0,0));
		saezuri.transform.parent = transform;
		saezuriParticle = (ParticleSystem)saezuri.GetComponent (typeof(ParticleSystem));
		saezuri = null;
		
		StartCoroutine(init());
	}

	public override void extInit(){
		OptionController op = (OptionController) gameController.GetComponent (typeof(OptionController));
		option_tweet = op.GetOptionTweet ();
	}


	public override IEnumerator Tweet(){
		moveDir = Vector3.zero;
		float actRnd = Random.Range(0.0f,1.0f);
		// With tweetRate 0.8, a roll of 0.9 runs Habit, 0.4 runs SpecialTweet and 0.7 runs
		// TweetAction; with tweetRate at or below 0.6, TweetAction is never reached.
		if(actRnd > status.tweetRate){
			yield return StartCoroutine(Habit());
			yield break;
		}
		if(actRnd < 0.6f){
			yield return StartCoroutine(SpecialTweet());
			yield break;
		}
		yield return StartCoroutine(TweetAction());
		yield return null;
	}

	public override IEnumerator SpecialTweet(){
		if (option_tweet > 0)tweetSE.PlayOneShot (tweetSE.clip);
		trophyController.Hypsipetes_amaurotis(true);
		int cnt = 0;
		while(cnt < 2){
			cnt++;
			yield return StartCoroutine(SpecialAction());
		}
		yield return null;
	}

	public override IEnumerator SpecialAction(){
		animation.wrapMode = WrapMode.Once;
		saezuriParticle.Play ();
		float cnt = 0;
		while(cnt < 1){
			cnt += Time.deltaTime;
			animation.Play ("SpecialAction");
			yield return null;
		}
		saezuriParticle.Stop ();
		yield return null;
	}
}
