using UnityEngine;
using System.Collections;

/// <summary>
/// Trophy states, loaded from PlayerPrefs ("trophy_" + the enum name). 0 hidden, 1 awake (title
/// shown), 2 unlocked (title and act), 3 achieved. trophyIndex is the display order of the trophy
/// table's rows: the InventoryTrophy names after DEBUG_ACTION, in enum order.
/// </summary>
public class TrophyInventory : MonoBehaviour
{
	public int[] trophyInventory;
	public InventoryTrophy[] trophyDataTypes;
	public string[] trophyIndex;

	public void Awake () {
		trophyDataTypes = (InventoryTrophy[]) System.Enum.GetValues (typeof(InventoryTrophy));
		trophyInventory = new int[(int)InventoryTrophy.COUNT_NUM_TROPHIES];
		trophyIndex = new string[trophyInventory.Length - 1];
		for(int i = 0; i < trophyInventory.Length; i++) {
			trophyInventory[i] = PlayerPrefs.GetInt ("trophy_" + trophyDataTypes[i]);
			if (i > 0) trophyIndex[i - 1] = trophyDataTypes[i].ToString();
		}
	}

	public int getTrophyValue(InventoryTrophy trophy){
		return trophyInventory[(int)trophy];
	}

	public void trophyAwake(InventoryTrophy trophy){
		if (trophyInventory[(int)trophy] < 1)
			trophyInventory[(int)trophy] = 1;
	}

	public void trophyUnlock(InventoryTrophy trophy){
		if (trophyInventory[(int)trophy] < 2)
			trophyInventory[(int)trophy] = 2;
	}

	// 達成：お知らせのポップアップを出す
	public void trophyAchieve(InventoryTrophy trophy){
		if (trophyInventory[(int)trophy] >= 3) return;
		trophyInventory[(int)trophy] = 3;
		ViewController vc = (ViewController)GetComponent(typeof(ViewController));
		vc.StartCoroutine(vc.trophyAchieveInfo(trophy));
	}
}
