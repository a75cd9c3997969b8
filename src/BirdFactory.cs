using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Brings birds into the garden and keeps the list of the birds on stage (six slots). It also
/// hands out the perches: each branch target and ground target is free or taken. GameController
/// disables it in Awake and the first EnterGame enables it, so birds only come once the game runs.
/// </summary>
public class BirdFactory : MonoBehaviour {

	public GameObject birdFolder;        // the "Birds" folder
	public GameObject[] branchTargets;   // bt0..bt7, index = number
	public GameObject[] groundTargets;   // gt0..gt9, index = number
	public Vector3[] spawnPoints;        // world positions off screen

	private GameObject[] birds = new GameObject[6];
	// ItemController.Start sends birdMaxIncrease again for every bought BUSH and ROCK, so the cap is
	// rebuilt from 4 before the first EnterGame; the saved "maxBird" read back in Start is the same
	// number (it is not added to the raises).
	private int maxBirdNum = 4;
	private bool[] branchTaken;
	private bool[] groundTaken;
	private GameObject tutorialBird;
	private float spawnTimer = 3;

	private GameController gameController;
	private ViewController viewController;
	private BirdInventory bi;
	private SpawnCond spawnCond;

	// Found on first use: spawnBirds can be called (auto-watch) before this component's Start.
	void findComponents() {
		if (gameController != null) return;
		gameController = (GameController)GetComponent(typeof(GameController));
		viewController = (ViewController)GetComponent(typeof(ViewController));
		bi = (BirdInventory)GetComponent(typeof(BirdInventory));
		spawnCond = (SpawnCond)GetComponent(typeof(SpawnCond));
	}

	void Start () {
		findComponents();
		maxBirdNum = (int)Mathf.Clamp(PlayerPrefs.GetInt("maxBird", maxBirdNum), 4, birds.Length);
		spawnTimer = Random.Range(3f, 8f);
	}

	// Update runs only while enabled. A new bird is tried every 3 to 8 seconds of game time.
	void Update () {
		findComponents();
		if (viewController.getViewState() != "Game" || gameController.getFeedCount() <= 0 || getBirdCount() >= maxBirdNum)
			return;
		spawnTimer -= Time.deltaTime;
		if (spawnTimer > 0) return;
		spawnTimer = Random.Range(3f, 8f);
		spawnRandomBird();
	}

	void spawnRandomBird() {
		GameObject[] preloads = gameController.getPreloadBirds();
		List<int> candidates = new List<int>();
		for (int i = 1; i < (int)InventoryBird.COUNT_NUM_BIRDS && i - 1 < preloads.Length; i++) {
			if (preloads[i - 1] == null || bi.getBirdValue((InventoryBird)i) < 1) continue;
			BirdStatus s = (BirdStatus)preloads[i - 1].GetComponent(typeof(BirdStatus));
			if (feedMatches(s.getFeeds())) candidates.Add(i);
		}
		if (candidates.Count == 0) return;
		int n = candidates[Random.Range(0, candidates.Count)];
		GameObject prefab = preloads[n - 1];
		BirdStatus status = (BirdStatus)prefab.GetComponent(typeof(BirdStatus));
		if (!spawnCond.spawnJadgement(((InventoryBird)n).ToString())) return;
		// The rule of AutoWatcher: 0 never passes, a rate above 1 always does.
		float rate = status.getSpawnRate(birds);
		if (rate == 0 || !(rate > Random.Range(0f, 1f))) return;

		Vector3 pos = spawnPoints[Random.Range(0, spawnPoints.Length)];
		GameObject bird = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
		spawnBirds(bird);
		status = (BirdStatus)bird.GetComponent(typeof(BirdStatus));
		gameController.setWatchPoint(status.wp);
		gameController.countUpTotalBird(1, status.birdType);
	}

	// The feed rule of ViewController.AutoWatcher: every feed of the bird must lie on a tray.
	// DEBUG_ACTION, or BIRD_CAKE with two or more trays filled, passes at once; no feeds passes.
	bool feedMatches(string[] feeds) {
		string[] currentFeed = gameController.getCurrentFeed();
		int feedCount = gameController.getCurrentFeedLength();
		float feedBonus = 0;
		int hit = -1;
		for (int f = 0; f < feeds.Length; f++) {
			if (feeds[f] == "DEBUG_ACTION") { feedBonus = 1; break; }
			if (feeds[f] == "BIRD_CAKE" && feedCount >= 2) { feedBonus = 1; break; }
			for (int c = 0; c < currentFeed.Length; c++) {
				if (feeds[f] == currentFeed[c] && c != hit) {
					++feedBonus;
					hit = c;
					break;
				}
			}
		}
		return !(feedBonus < feeds.Length);
	}

	// Puts an instantiated bird on stage: first free slot, the "?" mark, the name list.
	public void spawnBirds(GameObject bird) {
		findComponents();
		int slot = -1;
		for (int i = 0; i < birds.Length; i++)
			if (birds[i] == null) { slot = i; break; }
		bird.tag = "Bird";
		bird.layer = 10;
		bird.transform.parent = birdFolder.transform;
		birds[slot] = bird;
		BirdStatus status = (BirdStatus)bird.GetComponent(typeof(BirdStatus));
		if (bi.getBirdValue(status.birdType) < 2)
			status.setUnknown();
		viewController.BirdNameListUpdate(birds, bird);
	}

	public GameObject[] getBirdsList() {
		return birds;
	}

	public int getBirdCount() {
		int count = 0;
		for (int i = 0; i < birds.Length; i++)
			if (birds[i] != null) count++;
		return count;
	}

	// Called when a bird leaves the screen: its slot is cleared.
	public void setBirdsList(GameObject bird) {
		for (int i = 0; i < birds.Length; i++)
			if ((object)birds[i] == (object)bird) birds[i] = null;
	}

	// The tutorial sparrow is listed so that shakes and the feed gauge count it.
	public void addBirdsListTutorial(GameObject bird) {
		for (int i = 0; i < birds.Length; i++) {
			if (birds[i] == null) {
				birds[i] = bird;
				tutorialBird = bird;
				return;
			}
		}
	}

	public void removeBirdsListTutorial() {
		if ((object)tutorialBird == null) return;
		setBirdsList(tutorialBird);
		tutorialBird = null;
	}

	// Sent by ItemController for BUSH and ROCK (on purchase and again at start for bought items).
	public void birdMaxIncrease(int n) {
		maxBirdNum += n;
		if (maxBirdNum > birds.Length) maxBirdNum = birds.Length;
	}

	public void saveBirdData() {
		PlayerPrefs.SetInt("maxBird", maxBirdNum);
	}

	// Perches: {"num": index, "target": perch, "branch": bool} for a random free active perch other
	// than num (marked taken), or null when none is free.
	public Hashtable getBranchReservation(int num) {
		return reserve(branchTargets, ref branchTaken, num, true);
	}

	public Hashtable getGroundReservation(int num) {
		return reserve(groundTargets, ref groundTaken, num, false);
	}

	public void setBranchReservation(int num, bool taken) {
		setFlag(branchTargets, ref branchTaken, num, taken);
	}

	public void setGroundReservation(int num, bool taken) {
		setFlag(groundTargets, ref groundTaken, num, taken);
	}

	// The flags are sized on first use: the scene sets the targets after Awake.
	bool[] flags(GameObject[] targets, ref bool[] taken) {
		int len = targets == null ? 0 : targets.Length;
		if (taken == null || taken.Length != len) taken = new bool[len];
		return taken;
	}

	Hashtable reserve(GameObject[] targets, ref bool[] taken, int num, bool branch) {
		bool[] t = flags(targets, ref taken);
		List<int> free = new List<int>();
		for (int i = 0; i < t.Length; i++)
			if (!t[i] && i != num && targets[i] != null && targets[i].activeInHierarchy) free.Add(i);
		if (free.Count == 0) return null;
		int n = free[Random.Range(0, free.Count)];
		t[n] = true;
		Hashtable table = new Hashtable();
		table["num"] = n;
		table["target"] = targets[n];
		table["branch"] = branch;
		return table;
	}

	void setFlag(GameObject[] targets, ref bool[] taken, int num, bool value) {
		bool[] t = flags(targets, ref taken);
		if (num >= 0 && num < t.Length) t[num] = value;
	}
}
