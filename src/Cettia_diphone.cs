/*
 * Runs one bird species' tweet behaviour on top of BirdController. Start caches the AudioSource,
 * spawns a particle prefab as a child placed above and ahead of the bird, then starts init.
 * extInit copies the tweet sound option from the OptionController on gameController. Tweet picks
 * Habit, SpecialTweet or TweetAction from one random roll. SpecialTweet plays the sound, reports
 * to trophyController, then runs SpecialAction three times.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cettia_diphone : BirdController {
	public float option_tweet;	//さえずりのON/OFF

	AudioSource tweetSE;
	ParticleSystem saezuriParticle;

	/*==========================================
	 * Startメソッド
	 * ------------------------------------------
	 * - 初期化
	 *==========================================*/
	public override void Start () {
		tweetSE = GetComponent<AudioSource>();

		//Instantiateを使わないとparticleがリセットされてしまうので、initのタイミングだと都合が悪い
		GameObject ume = (GameObject)Instantiate(Resources.Load("Particle/UmePrefab"), transform.position + new Vector3(0,0.9f,0.8f), Quaternion.Euler(270, 0, 0));
		// Parenting keeps the particles at the same offset as the bird moves.
		ume.transform.parent = transform;
		saezuriParticle = ume.GetComponent<ParticleSystem>();
		
		StartCoroutine(init());
	}
	
	public override void extInit(){
		OptionController optCon = gameController.GetComponent<OptionController>();
		option_tweet = optCon.GetOptionTweet();
	}
	
	public override IEnumerator Tweet(){
		moveDir = Vector3.zero;
		// One roll decides every branch: with tweetRate 0.5, a roll of 0.7 runs Habit, 0.1 from a
		// male runs SpecialTweet, and 0.3 runs TweetAction.
		float actRnd = Random.Range(0f,1f);
		if(actRnd > status.tweetRate){
			//habit
			yield return StartCoroutine(Habit());
		}else{
			if(actRnd < 0.2f && status.getBirdSex() == SexTypes.M){
				yield return StartCoroutine (SpecialTweet());
			}else{
				yield return StartCoroutine (TweetAction());
				yield return null;
			}
		}
	}
	
	public override IEnumerator SpecialTweet(){
		// The clip plays once for all three repetitions; an option value of zero or less mutes it.
		if(option_tweet > 0)tweetSE.PlayOneShot(tweetSE.clip);
		trophyController.Cettia_diphone(true);

		int cnt = 0;
		//さえずる
		while(cnt < 3){
			cnt++;
			yield return StartCoroutine(SpecialAction());
		}
		yield return null;
	}
	
	//-----------------
	// specialTweetAct
	public override IEnumerator SpecialAction(){
		animation.wrapMode = WrapMode.Once;
		
		saezuriParticle.Play();
		float cnt = 0;
		// The loop adds up frame time, so it lasts about one second at any frame rate.
		while(cnt < 1f){
			cnt += Time.deltaTime;
			animation.Play("SpecialAction");
			
			yield return null;
		}
		saezuriParticle.Stop();
		yield return null;
	}
}
