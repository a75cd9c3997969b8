using UnityEngine;
using System.Collections;

/// <summary>
/// Feed states, loaded from PlayerPrefs ("feed_" + the enum name). 0 locked, 1 usable.
/// BREAD_CRUMB is always usable; the others are unlocked by items (ItemController).
/// </summary>
public class FeedInventory : MonoBehaviour
{
	public int[] feedInventory;
	public InventoryFeed[] feedDataTypes;

	public void Awake () {
		// One slot per InventoryFeed, leaving out the last (count) entry.
		feedDataTypes = (InventoryFeed[]) System.Enum.GetValues (typeof(InventoryFeed));
		feedInventory = new int[(int)InventoryFeed.COUNT_NUM_BIRDS];
		for(int i = 0; i < feedInventory.Length; i++)
			feedInventory[i] = PlayerPrefs.GetInt ("feed_" + feedDataTypes[i]);
		if (feedInventory[(int)InventoryFeed.BREAD_CRUMB] < 1)
			feedInventory[(int)InventoryFeed.BREAD_CRUMB] = 1;
	}

	// 材料が使えるようになった：ViewController.feedUnlockInfo がお知らせを出す
	public void feedUnlock(InventoryFeed feed){
		if (feedInventory[(int)feed] != 0) return;
		feedInventory[(int)feed] = 1;
		gameObject.SendMessage ("feedUnlockInfo", feed.ToString());
	}
}
