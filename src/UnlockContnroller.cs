using UnityEngine;
using System.Collections;

/// <summary>
/// Unlocks (0 -> 1) every bird whose feeds are all usable. "DEBUG_ACTION" always counts as usable,
/// "BIRD_CAKE" when at least two real feeds are usable. The extra birds (the last
/// ViewController.getExtraBirdNum() types) only after the ending; the check runs once more when the
/// ending flag is first seen, since no capture may be left to trigger it.
/// </summary>
public class UnlockContnroller : MonoBehaviour
{
	private bool endingChecked;

	public void Update () {
		if (endingChecked) return;
		GameController gc = (GameController)GetComponent(typeof(GameController));
		if (gc.getEnding() == 0) return;
		GameObject[] pre = gc.getPreloadBirds();
		// Waits until the preloading (one prefab a frame) has finished.
		if (pre == null || pre.Length == 0 || pre[pre.Length - 1] == null) return;
		endingChecked = true;
		birdUnlockCheck();
	}

	public void birdUnlockCheck () {
		BirdInventory bi = (BirdInventory)GetComponent(typeof(BirdInventory));
		FeedInventory fi = (FeedInventory)GetComponent(typeof(FeedInventory));
		GameController gc = (GameController)GetComponent(typeof(GameController));
		ViewController vc = (ViewController)GetComponent(typeof(ViewController));
		GameObject[] pre = gc.getPreloadBirds();

		int usable = 0;
		for (int f = 0; f < fi.feedInventory.Length; f++)
			if (f != (int)InventoryFeed.DEBUG_ACTION && f != (int)InventoryFeed.BIRD_CAKE && fi.feedInventory[f] > 0) usable++;

		int last = bi.birdInventory.Length;
		if (gc.getEnding() == 0) last -= vc.getExtraBirdNum();
		for (int i = 1; i < last; i++) {
			if (bi.birdInventory[i] != 0 || pre[i - 1] == null) continue;
			BirdStatus status = (BirdStatus)pre[i - 1].GetComponent(typeof(BirdStatus));
			bool ok = true;
			for (int f = 0; f < status.feeds.Length && ok; f++) {
				InventoryFeed feed = status.feeds[f];
				if (feed == InventoryFeed.DEBUG_ACTION) continue;
				if (feed == InventoryFeed.BIRD_CAKE) ok = usable >= 2;
				else ok = fi.feedInventory[(int)feed] > 0;
			}
			if (ok) bi.birdInventory[i] = 1;
		}
	}
}
