using UnityEngine;
using System.Collections;

/// <summary>
/// Bird states, loaded from PlayerPrefs ("bird_" and "birdCount_" + the enum name; SaveSettingController
/// writes them). The values are 0 locked, 1 unlocked (can come, shown as "?????"), 2 captured and
/// new, 3 seen in the book. birdCount holds how many times each bird was watched.
/// </summary>
public class BirdInventory : MonoBehaviour
{
	public int[] birdInventory;
	public int[] birdCount;
	public InventoryBird[] birdDataTypes;

	public void Awake () {
		// One slot per InventoryBird from DEBUG_ACTION up to, but not including, COUNT_NUM_BIRDS.
		birdDataTypes = (InventoryBird[]) System.Enum.GetValues (typeof(InventoryBird));
		birdInventory = new int[(int)InventoryBird.COUNT_NUM_BIRDS];
		birdCount = new int[birdInventory.Length];
		for(int i = 0; i < birdInventory.Length; i++) {
			birdInventory[i] = PlayerPrefs.GetInt ("bird_" + birdDataTypes[i]);
			birdCount[i] = PlayerPrefs.GetInt ("birdCount_" + birdDataTypes[i]);
		}
	}

	public int getBirdValue(InventoryBird bird){
		return birdInventory[(int)bird];
	}

	// 捕獲した（新しい鳥）
	public void birdCapture(InventoryBird bird){
		if (birdInventory[(int)bird] < 2)
			birdInventory[(int)bird] = 2;
	}

	// 図鑑で詳細を見た
	public void birdChecked(InventoryBird bird){
		if (birdInventory[(int)bird] == 2)
			birdInventory[(int)bird] = 3;
	}

	// 観察回数を1つ増やす
	public void setBirdCount(InventoryBird bird){
		birdCount[(int)bird]++;
	}

	public int getBirdCount(InventoryBird bird){
		return birdCount[(int)bird];
	}
}
