using UnityEngine;
using System.Collections;

/// <summary>
/// The data of one bird type (set on each bird prefab from Data/birds.tsv) and the state of one
/// bird on stage: shaken ("!" icon), not yet identified ("?" icon), where it came in. The icons
/// are GUI objects that follow the bird on screen.
/// </summary>
public class BirdStatus : MonoBehaviour
{
	public InventoryBird birdType;
	public string birdName;
	public string engName;
	public string sciName;
	public int wp;
	public int rareLevel;
	public Seasons season;
	public InventoryFeed[] feeds;
	public InventoryTrophy[] trophies;
	public float tweetRate;
	public float groundRate;
	public float bodySize;
	public float spawnRate;
	public SexTypes sex;   // the type's suffix, but M for the warbler's one entry (C): the singing male
	public Vector3 birdBookPos;

	private bool shaked;
	private bool unknown;
	private bool hasSpawnPoint;
	private Vector3 spawnPoint;
	private GameObject excIcon;
	private GameObject unknownIcon;

	// アイコンを鳥の頭の上に出す
	private Vector3 iconOffset = new Vector3(0, 0.6f, 0);

	public void Start () {
		spawnPoint = transform.position;
		hasSpawnPoint = true;
	}

	public void LateUpdate () {
		if (excIcon == null && unknownIcon == null) return;
		// Viewport (0..1) to the UI root's local coordinates (pixels from the screen centre).
		Vector3 v = Camera.main.WorldToViewportPoint(transform.position + iconOffset * bodySize);
		Vector3 pos = new Vector3((v.x - 0.5f) * Screen.width, (v.y - 0.5f) * Screen.height, 0);
		if (excIcon != null)
			excIcon.transform.localPosition = pos;
		if (unknownIcon != null)
			unknownIcon.transform.localPosition = excIcon != null ? pos + new Vector3(0, 30, 0) : pos;
	}

	public void OnDestroy () {
		deleteIcons();
	}

	public string[] getFeeds () {
		string[] names = new string[feeds.Length];
		for (int i = 0; i < feeds.Length; i++)
			names[i] = feeds[i].ToString();
		return names;
	}

	// 同じ種類の鳥がステージにいるほど来にくくなる。0 は来ない
	public float getSpawnRate (GameObject[] birds) {
		if (spawnRate <= 0) return 0;
		int same = 0;
		for (int i = 0; i < birds.Length; i++) {
			if (birds[i] == null) continue;
			BirdStatus s = (BirdStatus)birds[i].GetComponent(typeof(BirdStatus));
			if (s.birdType == birdType) same++;
		}
		return spawnRate / (1 + same);
	}

	public SexTypes getBirdSex () {
		return sex;
	}

	public Vector3 getSpawnPoint () {
		return hasSpawnPoint ? spawnPoint : transform.position;
	}

	// BirdFactory のリストの何番目か（いなければ -1）
	public int getBirdIndex () {
		GameObject[] list = ((BirdFactory)GameObject.Find("GameController").GetComponent(typeof(BirdFactory))).getBirdsList();
		for (int i = 0; i < list.Length; i++)
			if (list[i] == gameObject) return i;
		return -1;
	}

	public bool getShaked () {
		return shaked;
	}

	public void setShaked (bool b) {
		shaked = b;
		if (excIcon == null)
			excIcon = makeIcon("GUI/IconExc");
	}

	public void deleteExc () {
		if (excIcon != null) Destroy(excIcon);
		excIcon = null;
	}

	// まだ識別していない鳥：オプションがオンなら「？」を出す
	public void setUnknown () {
		unknown = true;
		setUnknownOption(((OptionController)GameObject.Find("GameController").GetComponent(typeof(OptionController))).GetOptionUBM());
	}

	public void setUnknownOption (int option) {
		if (unknown && option > 0) {
			if (unknownIcon == null)
				unknownIcon = makeIcon("GUI/IconUnknown");
		} else {
			if (unknownIcon != null) Destroy(unknownIcon);
			unknownIcon = null;
		}
	}

	public void deleteUnknown () {
		unknown = false;
		setUnknownOption(0);
	}

	// 捕獲した鳥のトロフィーを見えるようにする
	public void unlockTrophy () {
		TrophyInventory ti = (TrophyInventory)GameObject.Find("GameController").GetComponent(typeof(TrophyInventory));
		for (int i = 0; i < trophies.Length; i++) {
			ti.trophyAwake(trophies[i]);
			ti.trophyUnlock(trophies[i]);
		}
	}

	private GameObject makeIcon (string path) {
		return (GameObject)Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity);
	}

	private void deleteIcons () {
		deleteExc();
		if (unknownIcon != null) Destroy(unknownIcon);
		unknownIcon = null;
	}
}
