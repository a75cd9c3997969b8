/*
 * Gives this species a special song that depends on what it perches on. Start attaches a note
 * particle effect to the bird and then runs the shared init coroutine. Tweet rolls once to pick
 * the habit, the special song or the normal tweet. The special song is allowed only when the hit
 * target's parent is tagged Rock. It reports to the trophy controller and loops the animation with
 * particles three times, with turns in between, and plays no sound of its own.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Monticola_solitarius : BirdController
{

    //リフレイン
    ParticleSystem saezuriParticle;

    // Use this for initialization  
    public override void Start()
    {
        GameObject gObj = Instantiate(Resources.Load("Particle/OnpuPrefab3"), transform.position + new Vector3(0, 0.9f, 0.8f), Quaternion.Euler(270, 0, 0)) as GameObject;
        gObj.transform.parent = transform;
        saezuriParticle = gObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        gObj = null;
        StartCoroutine(init());
    }

    /**
     * さえずる　とにかく行動
     */
    public override IEnumerator Tweet()
    {
        moveDir = Vector3.zero;
        float actRnd = Random.Range(0.0f, 1.0f);
        if (actRnd > status.tweetRate)
        {
            yield return StartCoroutine(Habit());
            yield break;
        }
        else
        {

            //どっちのアニメーションにするか
            if (actRnd < 0.9f && hitTarget.transform.parent.tag == "Rock")
            {
                //見栄さえずり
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
        trophyController.Monticola_solitarius(true);
        int cnt = 0;
        // Each of the three rounds takes about one second of animation, a half-second pause and a
        // turn.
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
        // The clip is called every frame until about one second of frame time has passed, and only
        // then do the particles stop.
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
