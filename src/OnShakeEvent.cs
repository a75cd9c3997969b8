/*
 * Detects a shake by comparing each accelerometer reading with a slow low-pass average of earlier
 * readings. When the difference's squared length reaches the squared threshold while the Game or
 * TutorialBack view is shown, every bird is marked as shaken and the fly-away point is set on
 * GameController. The shaked flag stops repeats until enough calm time has passed.
 */
using System;
using UnityEngine;
[Serializable]
public class OnShakeEvent : MonoBehaviour {
    private BirdFactory bf;
    private GameController gc;
    private ViewController vc;
    private bool shaked;
    public float accelerometerUpdateInterval = 1.0f / 60.0f;
    public float lowPassKernelWidthInSeconds = 1.0f;
    public float shakeDetectionThreshold = 2.0f;
    private float lowPassFilterFactor;
    private Vector3 lowPassValue = Vector3.zero;
    private Vector3 acceleration;
    private Vector3 deltaAcceleration;
    private float count;

    public GameObject[] flyAwayPos;

    public OnShakeEvent() {
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
    }

	// Use this for initialization
	void Start () {
        // Read again here, once the inspector's interval and kernel width are set.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared once here so Update can compare against sqrMagnitude: a threshold of 2 becomes
        // 4.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;

        bf = (BirdFactory)gameObject.GetComponent(typeof(BirdFactory));
        gc = (GameController)gameObject.GetComponent(typeof(GameController));
        vc = (ViewController)gameObject.GetComponent(typeof(ViewController));
    }
	
	// Update is called once per frame
	void Update () {
        acceleration = Input.acceleration;
        // With the default factor of 1/60, the average moves about 1.7% toward each new reading,
        // so slow tilts are absorbed and only sudden jolts leave a large difference.
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
            if ((vc.getViewState() == "Game") || (vc.getViewState() == "TutorialBack")) {
                if (!shaked) {
                    shakeEvent();
                }
            }
        } else {
            // Time builds up only in below-threshold frames and is not reset by a shake; once it
            // passes 1 second, the flag clears and the next shake can fire.
            count += Time.deltaTime;
            if (count > 1) {
                shaked = false;
                count = 0;
            }
        }

	}

    public void shakeEvent() {
        shaked = true;
        // Random.Range with ints excludes the upper bound, so flyAwayPos[0] or flyAwayPos[1] is
        // chosen.
        gc.setFlyAwayPos(flyAwayPos[UnityEngine.Random.Range(0,2)].transform.position);
        GameObject[] birds = bf.getBirdsList();
		
        for (int b = 0; b < birds.Length; b++)  {  
			if (birds[b] == null)
                continue;
			((BirdStatus)birds[b].GetComponent(typeof(BirdStatus))).setShaked(true);
		}
    }

    public void AccipiterEvent() {
        shaked = true;
        gc.setFlyAwayPos(flyAwayPos[UnityEngine.Random.Range(0, 2)].transform.position);
        GameObject[] birds = bf.getBirdsList();

        for (int b = 0; b < birds.Length; b++) {
            // Same as shakeEvent, but birds whose sciName equals the Accipiter gularis string keep
            // their state; setting shaked also blocks a real shake until the calm timer clears it.
            if ((birds[b] == null) || (((BirdStatus)birds[b].GetComponent(typeof(BirdStatus))).sciName == "Accipiter gularis"))
                continue;
            ((BirdStatus)birds[b].GetComponent(typeof(BirdStatus))).setShaked(true);
        }
    }
}
