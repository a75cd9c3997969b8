/*
 * Runs a third bird's tweet behaviour on BirdController. Start caches the AudioSource, spawns a
 * particle prefab parented above and ahead of the bird, and starts init. extInit copies the tweet
 * sound option from the OptionController on gameController. Tweet rolls once: above
 * status.tweetRate it runs Habit, under 0.2 it runs SpecialTweet, otherwise TweetAction.
 * SpecialTweet plays the sound, reports to trophyController, and repeats SpecialAction, a pause
 * and Turn three times.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cyanoptila_cyanomelana : BirdController {
	AudioSource tweetSE;
	ParticleSystem saezuriParticle;

	public float option_tweet;	//さえずりのON/OFF

	/*==========================================
	 * Startメソッド
	 * ------------------------------------------
	 * - 初期化
	 *==========================================*/
	public override void Start () {
		tweetSE = GetComponent<AudioSource>();

		//Instantiateを使わないとparticleがリセットされてしまうので、initのタイミングだと都合が悪い
		GameObject saezuri = (GameObject)Instantiate(Resources.Load("Particle/SaezuriPrefab"), transform.position + new Vector3(0,0.9f,0.8f), Quaternion.Euler(270, 0, 0));
		saezuri.transform.parent = transform;
		saezuriParticle = saezuri.GetComponent<ParticleSystem>();
		
		StartCoroutine(init());
	}
	
	public override void extInit(){
		OptionController optCon = gameController.GetComponent<OptionController>();
		option_tweet = optCon.GetOptionTweet();
	}
	
	public override IEnumerator Tweet(){
		moveDir = Vector3.zero;
		float actRnd = Random.Range(0f,1f);
		if(actRnd > status.tweetRate){
			//habit
			yield return StartCoroutine(Habit());
		}else{
			// Any bird qualifies here. With tweetRate 0.5, a roll of 0.15 runs SpecialTweet and
			// 0.35 runs TweetAction.
			if(actRnd < 0.2f){
				yield return StartCoroutine (SpecialTweet());
			}else{
				yield return StartCoroutine (TweetAction());
				yield return null;
			}
		}
	}
	
	public override IEnumerator SpecialTweet(){
		if(option_tweet > 0)tweetSE.PlayOneShot(tweetSE.clip);
		trophyController.Cyanoptila_cyanomelana(true);
		
		int cnt = 0;
		//さえずる
		while(cnt < 3){
			cnt++;
			yield return StartCoroutine(SpecialAction());
			// Each round is about 1 s of SpecialAction plus 0.5 s, so about 4.5 s in total plus
			// three Turns.
			yield return new WaitForSeconds(0.5f);
			yield return StartCoroutine(Turn());
		}
		yield return null;
	}
	
	//-----------------
	// specialTweetAct
	public override IEnumerator SpecialAction(){
		animation.wrapMode = WrapMode.Once;
		
		saezuriParticle.Play();
		float cnt = 0;
		// Frame time is added up, so the particles show for about one second at any frame rate.
		while(cnt < 1f){
			cnt += Time.deltaTime;
			animation.Play("SpecialAction");
			
			yield return null;
		}
		saezuriParticle.Stop();
		yield return null;
	}
}
