/*
 * Runs another bird's tweet behaviour on BirdController. Start caches the AudioSource, spawns a
 * particle prefab parented above and ahead of the bird, and starts init. extInit copies the tweet
 * sound option from the OptionController on gameController. Tweet rolls once: above
 * status.tweetRate it runs Habit. Below 0.6, while hitTarget's parent is tagged Rock, it runs
 * SpecialTweet; otherwise it runs TweetAction. SpecialTweet plays the sound, reports to
 * trophyController, and repeats a particle animation, pause and Turn three times.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cuculus_poliocephalus : BirdController {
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
		GameObject saezuri = (GameObject)Instantiate(Resources.Load("Particle/OnpuPrefab3"), transform.position + new Vector3(0,0.9f,0.8f), Quaternion.Euler(270, 0, 0));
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
			//	特殊行動挿入
			if(actRnd < 0.6f && hitTarget.transform.parent.tag == "Rock"){
				yield return StartCoroutine (SpecialTweet());
			}else{
				//さえずる
				yield return StartCoroutine(TweetAction());
				yield return null;
			}
		}
	}

	public override IEnumerator SpecialTweet(){
		// The sound plays only when the option is above zero, once for the whole sequence.
		if(option_tweet > 0)tweetSE.PlayOneShot(tweetSE.clip);
		trophyController.Cuculus_poliocephalus(true);

		int cnt = 0;
		//さえずる
		while(cnt < 3){
			cnt++;
			yield return StartCoroutine(SpecialAction(cnt));
			// The pauses run 0.3 s, 0.1 s, 0.3 s. With SpecialAction's 1, 1 and 1.5 s, that is
			// about 4.2 s plus three Turns.
			if(cnt == 2)yield return new WaitForSeconds(0.1f);
			else yield return new WaitForSeconds(0.3f);
			//回転する
			yield return StartCoroutine(Turn());
		}
		yield return null;
	}

	//-----------------
	// specialTweetAct
	public override IEnumerator SpecialAction(int c){
		animation.wrapMode = WrapMode.Once;

		saezuriParticle.Play();
		float cnt = 0;
		float tweetTime = 1f;
		// The third round is the only one that runs longer.
		if(c == 3)tweetTime = 1.5f;
		while(cnt < tweetTime){
			cnt += Time.deltaTime;
			animation.Play("SpecialAction");

			yield return null;
		}
		saezuriParticle.Stop();
		yield return null;
	}
}
