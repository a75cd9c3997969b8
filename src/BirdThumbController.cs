/*
 * Drives a bird model shown as a thumbnail: it restyles the object on start, then loops a walk,
 * habit, tweet and idle animation cycle while letting touch drags spin it and plays its tweet
 * sound on request. Start reads the audio clip length and the option controller before init and
 * extInit run, and only then starts the Action coroutine. Timing in the idle, habit and sound
 * waits adds the ViewController's delta per frame rather than reading the frame time, so those
 * waits depend on that value. sePlayTime is shared between Start and OnPlayVoice to stop
 * overlapping tweets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class BirdThumbController : MonoBehaviour {
    float speed;
    bool isAct;
    int rnd;
    float delta;
    AnimationManager am;
    float option_tweet;
    OptionController oc;
    AudioSource tweetSE;
    float seLength;
    float sePlayTime;
    public BirdThumbController() {
        speed = 0.1f;
    }
	
    public virtual void Start () {
        tweetSE = (AudioSource)(GetComponent(typeof(AudioSource)));
        if (this.tweetSE != null) {
            // Setting sePlayTime equal to the clip length marks the sound as idle, which is the
            // condition OnPlayVoice needs before it will play.
            seLength = tweetSE.clip.length;
            sePlayTime = seLength;
        }
        // OnPlayVoice reads the song option before it checks for an AudioSource.
        oc = (OptionController)(GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(OptionController)));
        init();
        extInit();
        // Range with int arguments excludes the upper bound, so rnd is 1 or 2.
        rnd = UnityEngine.Random.Range(1, 3);
        // Started by name, so StopCoroutine("Action") can halt the whole cycle.
        StartCoroutine("Action");
    }

    public virtual void init () {
        UnityEngine.Object.Destroy(transform.GetComponent(typeof(UIButtonMessage)));
        // delta is copied once here and is used as the per-frame step in every timed wait below.
        delta = ((ViewController)(GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(ViewController)))).delta;
        BirdStatus b = (BirdStatus) (transform.GetComponent(typeof(BirdStatus)));
        this.gameObject.layer = 16;
        this.gameObject.name = "BirdThumb";
        (transform.FindChild("Body")).gameObject.layer = 16;
        this.gameObject.tag = "BirdBookBird";
        this.transform.localPosition = new Vector3(0, 160, -200);
        this.transform.localScale = new Vector3(110, 110, 110);
        // The base scale is multiplied by the bird's body size, e.g. a bodySize of 0.5 gives 55 on
        // each axis.
        transform.localScale = transform.localScale * b.bodySize;
        transform.localEulerAngles = new Vector3(0, 240, 0);
    }
	
    /// <summary>
    /// Empty hook that subclasses can override; it runs after init and before the animation cycle
    /// starts.
    /// </summary>
    public virtual void extInit () {
    }
	
    public virtual void Update () {
    }

    public virtual bool GetTweetSE() {
        MonoBehaviour.print(this.tweetSE);
        return (this.tweetSE != null ? true : false);
    }
	
    public virtual IEnumerator OnPlayVoice () {
        option_tweet = this.oc.GetOptionTweet();
        if (option_tweet > 0) {
            if (this.tweetSE != null) {
                // While a countdown is running, sePlayTime is below seLength, so extra calls exit
                // here instead of layering another tweet.
                if (this.sePlayTime >= this.seLength) {
                    tweetSE.PlayOneShot(tweetSE.clip);
                } else {
                    yield break;
                }

                // Counts down by delta per frame, e.g. a 1.5 clip with delta 0.5 takes three
                // frames, then resets to the idle value.
                while (this.sePlayTime > 0) {
                    sePlayTime -= delta;
                    MonoBehaviour.print(this.sePlayTime);
                    yield return null;
                }
                this.sePlayTime = this.seLength;
            }
        } else {
            yield break;
        }
    }

    public virtual void OnDrag() {
        if(Input.touchCount > 0) {
            Vector2 v = Input.GetTouch(0).deltaPosition;
            // speed 0.1 times 10 gives one degree of rotation per pixel of touch movement.
            this.transform.Rotate(v.y * this.speed * 10, -v.x * this.speed * 10, 0, Space.World);
            // Clamping the raw x and z quaternion components limits pitch and roll while leaving
            // yaw free.
            float clampedX = Mathf.Clamp(this.transform.rotation.x, -0.1f, 0.1f);
            Quaternion rotationX = this.transform.rotation;
            rotationX.x = clampedX;
            this.transform.rotation = rotationX;
            float clampedZ = Mathf.Clamp(this.transform.rotation.z, -0.1f, 0.1f);
            Quaternion rotationZ = (this.transform.rotation);
            rotationZ.z = clampedZ;
            this.transform.rotation = rotationZ;
        }

    }

    public virtual IEnumerator Action () {
        // Each step is awaited, so the four phases run strictly in order and repeat forever.
        for (;;) {
            yield return StartCoroutine(Walk());
            yield return StartCoroutine(HabitAction());
            yield return StartCoroutine(Tweet());
            yield return StartCoroutine(Idle());
        }
    }

    public virtual IEnumerator Idle () {
        this.animation.wrapMode = WrapMode.Loop;
        // The clip is not awaited; the loop below holds Idle for accumulated delta of 2, e.g. four
        // frames at 0.5.
        StartCoroutine(AnimationExtensions.Play(this.animation,"Idle",false,delegate {
            Debug.Log("onComplete");
        }));

        {
            float t = 0;

            while(t < 2) {
                t += delta;
                yield return null;
            }
        }

        yield return null;

    }

    public virtual IEnumerator Walk () {
        this.animation.wrapMode = WrapMode.Once;
        {
            int i = 0;

            // i rises only in the completion callback, so the loop waits through three full Walk
            // plays.
            while (i < 3) {

                yield return StartCoroutine(AnimationExtensions.Play(this.animation,"Walk",false,delegate {
                    ++i;
                }));
            }
        }
        yield return null;
    }
	
    public virtual IEnumerator HabitAction () {
        this.animation.wrapMode = WrapMode.Once;
        string action;
        // Range(0, 2) returns 0 or 1, giving HabitAction2 about half the time, but only if that
        // clip exists.
        if (UnityEngine.Random.Range(0, 2) == 0 && this.animation.GetClip("HabitAction2")) {
            action = "HabitAction2";
        }
        else
        {
            action = "HabitAction";
        }
        

        StartCoroutine(AnimationExtensions.Play(this.animation,action,false,delegate {
            Debug.Log("onComplete");
        }));

        {
            float t = 0;
            while(t < 2) {
                t += delta;
                yield return null;
            }

        }
        yield return null;
    }

    public virtual IEnumerator Tweet () {
        // Birds without a Tweet clip skip this phase entirely.
        if (this.animation.GetClip("Tweet") == null) {
            yield break;
        }
        this.animation.wrapMode = WrapMode.Once;
        {
            int i = 0;
            while (i < 3) {
                yield return StartCoroutine(AnimationExtensions.Play(this.animation,"Tweet",false,delegate {
                    ++i;
                }));
            }
        }
        yield return null;
    }

    public virtual void Main () {
    }

    public virtual void ShapeToIdle() { }

}
