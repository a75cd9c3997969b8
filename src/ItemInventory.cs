/*
 * Keeps a state number for each InventoryItem, loaded from PlayerPrefs in Awake so other
 * components can read it in Start. itemUnlock and itemParchased step a value from 0 to 1 to 2, and
 * neither writes back to PlayerPrefs. Awake raises BASKET, VAT and BUSH to at least 1.
 */
using UnityEngine;

public class ItemInventory : MonoBehaviour
{
	public InventoryItem ii;
	//最大アイテム数に応じたサイズが必要
	public int[] itemInventory;
	public InventoryItem[] itemDataTypes;

	public void Awake () {
		// One slot per InventoryItem from DEBUG_ACTION through ROCK, leaving out COUNT_NUM_ITEMS.
		itemInventory = new int[(int)InventoryItem.COUNT_NUM_ITEMS];

		// Saveからインベントリを読み込む
		for(int i = 0; i < itemInventory.Length; i++) {
			// GetValues returns the members sorted by value, so itemDataTypes[i] is the member
			// whose value is i; the extra COUNT_NUM_ITEMS entry is never reached by this loop.
			itemDataTypes = (InventoryItem[]) System.Enum.GetValues (typeof(InventoryItem));
			// The key is "item_" plus the member name, such as "item_BASKET"; a missing key reads
			// as 0.
			int curItem = PlayerPrefs.GetInt ("item_" + itemDataTypes[i]);
			if (curItem == 0)
				itemInventory[i] = 0;
			else
				itemInventory[i] = curItem;
		}

		if(itemInventory[(int)InventoryItem.BASKET] < 1)
			itemInventory[(int)InventoryItem.BASKET] = 1;
		if(itemInventory[(int)InventoryItem.VAT] < 1 )
			itemInventory[(int)InventoryItem.VAT] = 1;
		if(itemInventory[(int)InventoryItem.BUSH] < 1)
			itemInventory[(int)InventoryItem.BUSH] = 1;
		// A purchased VAT (2) with a still-locked MICROPHONE (0) unlocks the MICROPHONE, as VAT()
		// does at purchase time.
		if(itemInventory[(int)InventoryItem.VAT] == 2 && itemInventory[(int)InventoryItem.MICROPHONE] == 0)
			itemInventory[(int)InventoryItem.MICROPHONE] = 1;
	}	
	public void Start () {

	}
	
	public void Update () {

	}

	public int getItemValue(InventoryItem item){
		return itemInventory[(int)item];
	}
	
	//購入はしていないが、条件を満たしてアイテムが利用できるようになったら
	public void itemUnlock(InventoryItem item){
		// Only raises 0 to 1; an item already unlocked or purchased keeps its value.
		if (itemInventory[(int)item] == 0)
			itemInventory[(int)item] = 1;
	}
	
	//アイテムを購入したの処理
	public void itemParchased(InventoryItem item){
		// Only an unlocked item (1) becomes purchased; a locked item (0) or a bought one (2) is
		// left as it is.
		if (itemInventory[(int)item] == 1)
			itemInventory[(int)item] = 2;
	}
}
