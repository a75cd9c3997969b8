/*
 * Replaces the normal tweet for this species with two one-second note bursts. Start grabs the
 * sound source, attaches a particle effect and runs the shared init coroutine. extInit copies the
 * tweet-sound option from the game controller, and TweetAction checks it before each chirp.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Passer_montanus : BirdController
{
    //鳴き声  
    public float option_tweet;

    // ビープ音のAudio  
    AudioSource tweetSE;

    ParticleSystem saezuriParticle;

    // Use this for initialization  
    public override void Start()
    {
        tweetSE = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;

        GameObject gObj = Instantiate(Resources.Load("Particle/UmePrefab"), transform.position + new Vector3(0, 0.9f, 0.8f), Quaternion.Euler(270, 0, 0)) as GameObject;
        gObj.transform.parent = transform;
        saezuriParticle = gObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        gObj = null;
        StartCoroutine(init());
    }
    //追加でしたい初期化処理はここへ
    public override void extInit()
    {
        OptionController optCon = (OptionController)gameController.GetComponent(typeof(OptionController));
        option_tweet = optCon.GetOptionTweet();
    }

    public override IEnumerator TweetAction()
    {
        //何回かアニメを再生  
        animation.wrapMode = WrapMode.Once;
        int cnt = 0;
        // Each of the two rounds starts the inherited note particles and the Tweet clip, then
        // waits one second before stopping them, so the action lasts about two seconds.
        while (cnt < 2)
        {

            onpuParticle.Play();
            animation.Play("Tweet");
            // A chirp sounds only when the option is positive, so a zero setting keeps the
            // animation but mutes the bird.
            if (option_tweet > 0)
                tweetSE.PlayOneShot(tweetSE.clip);
            cnt++;
            yield return (new WaitForSeconds(1));
            onpuParticle.Stop();

        }
        yield return null;
    }
}  
