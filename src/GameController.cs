/*
 * Keeps the session's core counters (watch points and their lifetime total, total birds counted,
 * the feed gauge and three feed slots), loads them from PlayerPrefs in Start and writes them back
 * in saveGameData, which SaveSettingController.DataSave calls. Each frame, Update handles the back
 * and quit keys, drains the feed gauge in proportion to BirdFactory's bird count, redraws the feed
 * bar and may spawn a butterfly. Start also launches birdPreLoad, which fills preloadBirds from
 * Resources one prefab per frame. Other components change the counters through setFeedCount,
 * setWatchPoint and countUpTotalBird, which clamp them.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour {

	
	public Transform feedBar;
	public Transform wpCounter;
	private UILabel wpLabel;

	private TweenScale wpTween;

	private int watchPoint;
	private int totalWP;
	private int totalBird;

	private float feed;
	public string[] currentFeed;

	/// <summary>
	/// Full x scale of feedBar, read in Start before the bar is collapsed; Update multiplies it by
	/// feed/100.
	/// </summary>
	private float feedBarSize;

	/// <summary>
	/// True while countUpFeed is refilling the gauge, which stops Update from draining it in the
	/// same frames.
	/// </summary>
	private bool onFeedCountUp;

	private int maxBirdNum;
	
    private BirdInventory bi;
	private GameObject[] preloadBirds;
	private InventoryBird[] allDataTypes;
	private BirdFactory birdFactory;

    private TrophyController trophyController;
    private TrophyInventory ti;
    private ViewController viewController;

    public GameObject butterflyFolder;
    private bool isButterflySpawn = false;
    private GameObject butterfly;
    private ButterflyController butterflyController;

	private Vector3 flyAwayPos;

    private int tutorial = 0;
    private int ending = 0;

    private bool sameVersion;

    private int language = 0;

	void Awake(){
        // Clears Unity's asset bundle cache on every launch, then finds BirdFactory on the same
        // GameObject and disables it, so it gets no Update calls until something enables it again.
        Caching.CleanCache();
        language = 0;
		
        birdFactory = (BirdFactory)this.transform.GetComponent("BirdFactory");
		birdFactory.enabled = false;
	}
	
	// Use this for initialization
	void Start () {
        totalBird = PlayerPrefs.GetInt("totalBird");
        watchPoint = PlayerPrefs.GetInt("watchPoint");
        totalWP = PlayerPrefs.GetInt("totalWP");
		feed = PlayerPrefs.GetFloat("feedGage");
        tutorial = PlayerPrefs.GetInt("tutorial");
        ending = PlayerPrefs.GetInt("ending");
		
		if(watchPoint < 0) watchPoint = 0;

        viewController = (ViewController)gameObject.GetComponent(typeof(ViewController));
        // Compares the saved bundle version, or a fixed default if none is saved, with the
        // BundleVersion component's version and stores the new one at once, so sameVersion is
        // false only on the first Start after the version changes.
        string previousVersion = PlayerPrefs.GetString("BundleVersion", "1.1.6");
        string presentVersion = ((BundleVersion)gameObject.GetComponent(typeof(BundleVersion))).version;

        if (previousVersion != presentVersion){
            sameVersion = false;
            PlayerPrefs.SetString("BundleVersion", presentVersion);
        }else{
            sameVersion = true;
        }

        // The update explanation is shown only once the tutorial flag is 1 and while the saved
        // updateExp counter is below 120.
        if (PlayerPrefs.GetInt("updateExp", 0) < 120 && tutorial == 1){
            viewController.setUpdateExplain(true);
        }
		wpLabel = (UILabel)wpCounter.GetComponent(typeof(UILabel));
		wpLabel.text = watchPoint.ToString();
		
		// The full width must be read before the bar is set to 0; if the order were swapped,
		// feedBarSize would be 0 and Update would keep the bar at its 0.1 minimum.
		feedBarSize = feedBar.transform.localScale.x;
		float feedBarLength = 0;
		Vector3 startScale = feedBar.transform.localScale;
		startScale.x = feedBarLength;
		feedBar.transform.localScale = startScale;
		
		// Restored from keys currentFeed_0 to currentFeed_2; saveGameData writes exactly these
		// three indices, so any extra slots would not be saved.
		currentFeed = new string[3];
        for (int i = 0; i < currentFeed.Length; i++)
            currentFeed[i] = PlayerPrefs.GetString("currentFeed_" + i);
		
        ti = (TrophyInventory)transform.GetComponent(typeof(TrophyInventory));
        trophyController = (TrophyController)transform.GetComponent(typeof(TrophyController));

        if (ending == 1){
            viewController.setExtraBirdNum(0);
        }

		// Preloading runs as a coroutine, so preloadBirds entries may still be null during the
		// first frames.
		StartCoroutine(birdPreLoad());
	}
	
	// Update is called once per frame
	void Update () {
        // On Android the Home key quits outright, while Escape or Menu start the view controller's
        // back-navigation coroutine; other platforms only map Escape to back.
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyDown(KeyCode.Home)) {
                Application.Quit();
                return;
            }

            if (Input.GetKeyDown(KeyCode.Escape) ||
                Input.GetKeyDown(KeyCode.Menu)) {
				     StartCoroutine(viewController.OnViewBack());
		    }
		}else{
            if (Input.GetKeyDown(KeyCode.Escape)){
                StartCoroutine(viewController.OnViewBack());
            }
        }

        // Unless countUpFeed is running, the gauge drains 0.02 per second per bird: with 10 birds
        // that is 0.2 per second, so a full gauge of 100 empties in 500 seconds.
        if (feed > 0) {
            if (!onFeedCountUp)
                setFeedCount((-0.02f * Time.deltaTime) * birdFactory.getBirdCount());
            // Bar width is proportional to feed plus a 0.1 floor: with feedBarSize 2 and feed 50
            // the scale is 2 * 0.5 + 0.1 = 1.1; an empty gauge takes the else branch and uses the
            // same 0.1.
            float f = feedBarSize * (feed / 100) + 0.1f;
            Vector3 barScale = feedBar.transform.localScale;
            barScale.x = f;
            feedBar.transform.localScale = barScale;
        } else {
            // to min
            Vector3 minScale = feedBar.transform.localScale;
            minScale.x = 0.1f;
            feedBar.transform.localScale = minScale;
        }

        // Butterflies appear only after setButterflySpawn(true) and while the Game view is shown,
        // with a 1 in 5000 chance per frame, about once every 83 seconds at 60 frames per second.
        if (isButterflySpawn && (viewController.getViewState() == "Game") && UnityEngine.Random.Range(0, 5000) == 0) {
            butterflySpawn();
        }
	}

	public int getLanguage(){
		return language;
	}

	public void setFlyAwayPos(Vector3 pos){
		flyAwayPos = pos;
	}
	public Vector3 getFlyAwayPos(){
		return flyAwayPos;
	}
    public int getTutorial(){
        return tutorial;
    }
    public void setTutorial(int t){
        tutorial = t;
    }
    public int getEnding() {
        return ending;
    }
    public void setEnding(int t) {
        ending = t;
    }

    public void setButterflySpawn( bool b ){
        isButterflySpawn = b;
    }

    /// <summary>
    /// Writes the counters without calling PlayerPrefs.Save; DataSave flushes them after this and
    /// the inventory writes.
    /// </summary>
    public void saveGameData() {
        PlayerPrefs.SetInt("watchPoint", watchPoint);
        PlayerPrefs.SetInt("totalWP", totalWP);
        PlayerPrefs.SetInt("totalBird", totalBird);
        PlayerPrefs.SetFloat("feedGage", feed);
        PlayerPrefs.SetString("currentFeed_0", currentFeed[0]);
        PlayerPrefs.SetString("currentFeed_1", currentFeed[1]);
        PlayerPrefs.SetString("currentFeed_2", currentFeed[2]);
        PlayerPrefs.SetInt("tutorial", tutorial);
        PlayerPrefs.SetInt("ending", ending);
        
    }
    /// <summary>
    /// Skips the enum's first value, so slot n holds the prefab for enum value n + 1 and the array
    /// is one shorter than the bird inventory; bi is assigned in this first step, which runs inside
    /// StartCoroutine.
    /// </summary>
    public IEnumerator birdPreLoad() {
        bi = (BirdInventory)GetComponent(typeof(BirdInventory));
        preloadBirds = new GameObject[bi.birdInventory.Length - 1];
        allDataTypes = (InventoryBird[])Enum.GetValues(typeof(InventoryBird));
        InventoryBird selectBird = new InventoryBird();
        for (int bird = 0; bird < bi.birdInventory.Length - 1; bird++) {
            selectBird = (InventoryBird)allDataTypes.GetValue(bird + 1);
			string selectBirdName = selectBird.ToString();
			// The enum name needs at least two underscore-separated parts; the first two name the
			// folder, so a value named A_B_C loads Birds/A_B/A_B_C, and a missing prefab leaves
			// the slot null.
			string[] selectBirdString = selectBirdName.Split("_"[0]);
			string selectBirdType = selectBirdString[0] + "_" + selectBirdString[1];
			GameObject testLoad = (GameObject)Resources.Load("Birds/"+selectBirdType+"/"+selectBirdName);
            this.preloadBirds[bird] = null;
            this.preloadBirds[bird] = testLoad;
            yield return null;
        }
    }


    /// <summary>
    /// Adds c to the lifetime total only while it is below 99999, then calls bi.setBirdCount(b) and
    /// passes both the total and b's own count to the trophy checks; bi comes from birdPreLoad, so
    /// that must have started.
    /// </summary>
    public void countUpTotalBird(int c, InventoryBird b) {
        if (totalBird < 99999)
            totalBird += c;
        bi.setBirdCount(b);

        trophyController.watchCountTrophy(totalBird, bi.getBirdCount(b));
    }
    public int getTotalBird() {
        return totalBird;
    }
	public GameObject[] getPreloadBirds(){
		return preloadBirds;
	}
    public void setPreloadBirds(int n, GameObject bird) {
        preloadBirds[n] = bird;
    }
    public float getFeedCount() {
        return feed;
    }
    /// <summary>
    /// Takes a delta rather than a new value and clamps the result to 0..100: at 99.5 adding 1
    /// gives 100, and at 0.01 adding -0.02 gives 0.
    /// </summary>
    public void setFeedCount(float f) {
        feed += f;
        if (feed > 100) {
            feed = 100;
        } else if (feed < 0) {
            feed = 0;
        }
    }
    /// <summary>
    /// Refills the gauge by 1 per frame until it reaches 100, so from 40 it takes 60 frames, with
    /// Update's drain paused meanwhile.
    /// </summary>
    public IEnumerator countUpFeed() {
        onFeedCountUp = true;
        while (feed < 100) {
            setFeedCount(1);
            yield return null;
        }
        onFeedCountUp = false;
    }
    public void setCurrentFeed(int slot, string feedName) {
        currentFeed[slot] = feedName;
    }
    public string[] getCurrentFeed() {
        return currentFeed;
    }
    /// <summary>
    /// Counts only slots holding a non-null, non-empty feed name.
    /// </summary>
    public int getCurrentFeedLength() {
        int l = 0;
        for (int i = 0; i < currentFeed.Length; i++) 
            if (currentFeed[i] !=null && currentFeed[i] != string.Empty)
                l++;
        return l;
    }
    /// <summary>
    /// Subtracts pt and refreshes the label, but unlike setWatchPoint leaves totalWP unchanged and
    /// starts no tween.
    /// </summary>
    public void resetFeed(int pt) {
		watchPoint -= pt;
		wpLabel.text = watchPoint.ToString();
    }
    /// <summary>
    /// Adds a signed amount and clamps to 0..999999; only positive amounts also raise the lifetime
    /// total, capped at 9999999. Example: 999990 plus 20 shows 999999, while totalWP still grows by
    /// the full 20.
    /// </summary>
    public void setWatchPoint(int pt) {
		watchPoint += pt;
        if (watchPoint > 999999) {
            watchPoint = 999999;
        } else if(watchPoint < 0){ 
            watchPoint = 0;
        }

        if (pt > 0) {
            totalWP += pt;
            if (totalWP > 9999999)
                totalWP = 9999999;
        }
        wpLabel.text = watchPoint.ToString();

        addCountTween();
    }

	public int getWatchPoint(){
		return watchPoint;
	}
	public int getTotalWatchPoint(){
		return totalWP;
	}

	/// <summary>
	/// Each call adds a fresh TweenScale to the counter's parent that shrinks it from 1.2 to 1 over
	/// one second and names removeCountTween as the finish callback, so the component is destroyed
	/// afterwards; calls close together stack several tweens.
	/// </summary>
	public void addCountTween(){
  		wpTween = (TweenScale)wpCounter.parent.gameObject.AddComponent(typeof(TweenScale));
		wpTween.duration = 1;
		wpTween.eventReceiver = gameObject;
		wpTween.callWhenFinished = "removeCountTween";
 		wpTween.from = new Vector3(1.2f,1.2f,1);
		wpTween.to = new Vector3(1,1,1);
	}
	public void removeCountTween(TweenScale e){
		Destroy(e);
	}

    public void butterflySpawn() {
        // The butterfly starts at one random point and is aimed at a second, independently drawn
        // point at speed 0.5, both inside x -3.5..3.5, y 0.5..1.5, z 0..3.5, and is parented under
        // butterflyFolder.
        Vector3 targetPos = new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), UnityEngine.Random.Range(0.5f, 1.5f), UnityEngine.Random.Range(0, 3.5f));
        butterfly = (GameObject)Instantiate(Resources.Load("Others/ButterflyPrefab"), new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), UnityEngine.Random.Range(0.5f, 1.5f), UnityEngine.Random.Range(0, 3.5f)), Quaternion.identity);

        butterfly.transform.parent = butterflyFolder.transform;
        butterflyController = (ButterflyController)butterfly.GetComponent(typeof(ButterflyController));
        butterflyController.transform.LookAt( targetPos );
        butterflyController.setTargetPos( targetPos );
        butterflyController.setSpeed( 0.5f );
    }
}
