/*
 * Gives this bird species its own singing. Start grabs the bird's sound source, attaches a
 * particle effect to the bird and launches the shared init coroutine, and extInit reads the
 * tweet-sound option. Tweet makes one random roll that picks the habit, a special song or the
 * normal tweet. The special song plays its sound once, reports to the trophy controller and
 * repeats the special animation three times.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Luscinia_akahige : BirdController
{
    AudioSource tweetSE;
    //リフレイン
    ParticleSystem saezuriParticle;

    //鳴き声  
    public float option_tweet;

    // Use this for initialization  
    public override void Start()
    {
        tweetSE = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
        // The effect is placed at a fixed world offset from the bird and only then parented, so
        // from here on it follows the bird.
        GameObject gObj = Instantiate(Resources.Load("Particle/SaezuriPrefab"), transform.position + new Vector3(0, 0.9f, 0.8f), Quaternion.Euler(270, 0, 0)) as GameObject;
        gObj.transform.parent = transform;
        saezuriParticle = gObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        StartCoroutine(init());
    }

    //追加でしたい初期化処理はここへ
    public override void extInit()
    {
        OptionController optCon = (OptionController)gameController.GetComponent(typeof(OptionController));
        option_tweet = optCon.GetOptionTweet();
    }

    /**
     * さえずる　とにかく行動
     */
    public override IEnumerator Tweet()
    {
        moveDir = Vector3.zero;
        float actRnd = Random.Range(0.0f, 1.0f);
        // One draw decides every branch: with tweetRate 0.6, rolls up to 0.2 give the special
        // song, 0.2 to 0.6 the normal tweet and anything above 0.6 the habit.
        if (actRnd > status.tweetRate)
        {
            yield return StartCoroutine(Habit());
            yield break;
        }
        else
        {

            //どっちのアニメーションにするか
            if (actRnd < 0.2f)
            {
                yield return StartCoroutine(SpecialTweet());
                yield break;
            }
            else
            {
                //普通
                yield return StartCoroutine(TweetAction());
            }
        }
        yield return null;
    }

    /**
     * 種別別さえずりアクション
     */
    public override IEnumerator SpecialTweet()
    {
        // The sound plays only when the option read in extInit is positive, and only once before
        // all three repeats.
        if (option_tweet > 0)
            tweetSE.PlayOneShot(tweetSE.clip);

        trophyController.Luscinia_akahige(true);
        int cnt = 0;
        while (cnt < 3)
        {
            cnt++;
            // しなおし
            yield return StartCoroutine(SpecialAction());
            //小休止  
            yield return new WaitForSeconds(0.5f);
            //ターン         
            yield return StartCoroutine(Turn());
        }
        yield return null;
    }

    public override IEnumerator SpecialAction()
    {
        //何回かアニメを再生  
        animation.wrapMode = WrapMode.Once;
        saezuriParticle.Play();
        float cnt = 0;
        // Runs for about one second of summed frame time, calling the clip every frame while the
        // particles emit.
        while (cnt < 1)
        {
            cnt += Time.deltaTime;
            animation.Play("SpecialAction");
            yield return null;
        }
        saezuriParticle.Stop();
        yield return null;
    }
}  
