/*
 * Runs the item shop's effects: it builds a description table for each item in the chosen
 * language, reapplies owned scenery and microphone effects at start, and runs each item's purchase
 * response by name. It reads GameController, FeedInventory and ItemInventory from its own
 * GameObject, so those components must sit there, and it relies on ItemInventory having filled its
 * array in Awake. Purchases chain: each response marks its item bought (state 2) and unlocks the
 * next (state 1), BASKET to BUTTERFLY_NET to SICKLE to TROWEL to POND_WATER, BUSH to ROCK, and VAT
 * to MICROPHONE. Other effects go by SendMessage to whichever component on this object handles
 * them.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

public class ItemController : MonoBehaviour
{
	public GameObject birdFolder;
	public GameObject scenery;
	/// <summary>
	/// Prefabs whose meshes replace the scenery mesh in setBush and setRock.
	/// </summary>
	public MeshFilter bushMesh;
	public MeshFilter rockMesh;
	public GameObject branchTarget6;
	public GameObject branchTarget7;
	public GameObject groundTarget9;
	ItemInventory ii;
	/// <summary>
	/// One Hashtable per item index with keys Type, Exp, Cost, Cat and Dtl; SetItem fills every
	/// slot except DEBUG_ACTION (index 0), which stays null.
	/// </summary>
	Hashtable[] item;
	object itemCond;
	FeedInventory fi;
	GameController gc;

	public void Start()
	{
		this.gc = (GameController)this.gameObject.GetComponent (typeof(GameController));
		this.fi = (FeedInventory)this.gameObject.GetComponent (typeof(FeedInventory));
		this.ii = (ItemInventory)this.gameObject.GetComponent (typeof(ItemInventory));
		// ItemInventory's array has one slot per member from DEBUG_ACTION to ROCK (10 slots), so
		// this table has the same size and indexing.
		this.item = new System.Collections.Hashtable[this.ii.itemInventory.Length];		//アイテム使用状況配列

		//アイテム説明を読み込む
		SetItem ();

		//アイテムのインベントリ上の入手状況をチェック
		if (this.ii.itemInventory[(int)InventoryItem.BUSH] > 1) {
			// Reached only when BUSH is at state 2 (purchased); state 1 is only unlocked and is
			// skipped. This repeats BUSH()'s scenery, bird limit and butterfly effects but not its
			// feedUnlockInfo message or the ROCK unlock.
			this.setBush();
			this.gameObject.SendMessage("birdMaxIncrease", 1);
			this.gameObject.SendMessage("setButterflySpawn", true);
		}
		if (this.ii.itemInventory[(int)InventoryItem.ROCK] > 1) {
			// Runs after setBush, so when both are owned the rock mesh is the one left on the
			// scenery.
			this.setRock();
			this.gameObject.SendMessage("birdMaxIncrease", 1);
		}
		if (this.ii.itemInventory[(int)InventoryItem.MICROPHONE] > 1)
			this.gameObject.SendMessage("setUnlockMicrophone");
	}
	
	public void Update () {
	}

	//購入をチェック
	public void checkItem(string item){
		// The string picks the method by name, so it must equal one of the purchase responses
		// below exactly, such as "BASKET".
		StartCoroutine (item, true);
	}

	public Hashtable getItem(InventoryItem i){
		// Returns null for DEBUG_ACTION; COUNT_NUM_ITEMS (10) is past the end of the 10-slot array
		// and throws.
		return this.item[(int)i];
	}

	//アイテム購入時の反応
	#region
	public void BASKET(){
		// itemParchased only moves state 1 to 2, so the item must already be unlocked for this
		// purchase to be recorded; the unlock of the next item comes after it.
		this.fi.feedUnlock (InventoryFeed.NUTS);
		this.ii.itemParchased (InventoryItem.BASKET);
		this.ii.itemUnlock (InventoryItem.BUTTERFLY_NET);
	}
	public void BUTTERFLY_NET(){
		this.fi.feedUnlock (InventoryFeed.INSECT);
		this.ii.itemParchased (InventoryItem.BUTTERFLY_NET);
		this.ii.itemUnlock (InventoryItem.SICKLE);
	}
	public void SICKLE(){
		this.fi.feedUnlock (InventoryFeed.GRAIN);
		this.ii.itemParchased (InventoryItem.SICKLE);
		this.ii.itemUnlock (InventoryItem.TROWEL);
	}
	public void TROWEL(){
		this.fi.feedUnlock (InventoryFeed.WORM);
		this.ii.itemParchased (InventoryItem.TROWEL);
		this.ii.itemUnlock (InventoryItem.POND_WATER);
	}
	/// <summary>
	/// Last item of the feed chain, so no itemUnlock follows.
	/// </summary>
	public void POND_WATER(){
		this.fi.feedUnlock (InventoryFeed.SMALL_FISH);
		// Sends scenery index 0 to whichever component handles ShowSceneryObject.
		this.gameObject.SendMessage("ShowSceneryObject", 0);
		this.ii.itemParchased (InventoryItem.POND_WATER);
	}
	
	/// <summary>
	/// Scenery purchases raise the bird limit by one each and swap the scenery mesh, rather than
	/// unlocking a feed.
	/// </summary>
	public void BUSH(){
		this.ii.itemParchased (InventoryItem.BUSH);
		this.gameObject.SendMessage ("feedUnlockInfo", "BUSH");
		this.gameObject.SendMessage ("birdMaxIncrease", 1);
		this.gameObject.SendMessage ("setButterflySpawn", true);
		this.setBush();
		this.ii.itemUnlock (InventoryItem.ROCK);
	}
	public void ROCK(){
		this.ii.itemParchased (InventoryItem.ROCK);
		this.gameObject.SendMessage ("feedUnlockInfo", "ROCK");
		this.gameObject.SendMessage ("birdMaxIncrease", 1);
		this.setRock();
	}
	public void VAT(){
		this.ii.itemParchased (InventoryItem.VAT);
		this.gameObject.SendMessage ("feedUnlockInfo", "VAT");
		// Sends 2 to feedPalletUnlock; the item's text describes a third tray.
		this.gameObject.SendMessage ("feedPalletUnlock", 2);
		this.ii.itemUnlock (InventoryItem.MICROPHONE);
	}
	public void MICROPHONE(){
		this.ii.itemParchased (InventoryItem.MICROPHONE);
		this.gameObject.SendMessage ("feedUnlockInfo", "MICROPHONE");
		this.gameObject.SendMessage ("setUnlockMicrophone");
	}
	#endregion
	

	//アイテム概要を初期化
	public void SetItem(){
		// Language 0 selects the Japanese table; any other value selects English.
		if (this.gc.getLanguage () == 0)
			SetItem_JP ();
		else
			SetItem_EN (); 

	}

	public void SetItem_JP(){
		// Each entry is a Boo.Lang.Hash, which fits a Hashtable[] slot; Cost is stored as a boxed
		// int and Cat as an ItemCat.
		this.item[(int)InventoryItem.BASKET] = new Hash {
			{"Type", InventoryItem.BASKET},
			{"Exp", "「木の実」を使用できる"},
			{"Cost", 100},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.BUTTERFLY_NET] = new Hash {
			{"Type", InventoryItem.BUTTERFLY_NET},
			{"Exp", "「昆虫」を使用できる"},
			{"Cost", 500},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.SICKLE] =  new Hash {
			{"Type", InventoryItem.SICKLE},
			{"Exp", "「穀物」を使用できる"},
			{"Cost", 5000},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.TROWEL] = new Hash {
			{"Type", InventoryItem.TROWEL},
			{"Exp", "「イモムシ」を使用できる"},
			{"Cost", 10000},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.POND_WATER] =  new Hash {
			{"Type", InventoryItem.POND_WATER},
			{"Exp", "「魚介類」を使用できる"},
			{"Cost", 50000},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.BUSH] = new Hash {
			{"Type", InventoryItem.BUSH},
			{"Exp", "画面内の鳥の上限+1羽"},
			{"Cost", 1000},
			{"Cat", ItemCat.SCENERY},
			{"Dtl", "画面内にやってくる鳥の上限が5羽に増えます。\n特定の鳥の観察記録の達成にも必要なアイテムです。"}
		};
		this.item[(int)InventoryItem.ROCK] =  new Hash {
			{"Type", InventoryItem.ROCK},
			{"Exp", "画面内の鳥の上限+1羽"},
			{"Cost", 15000},
			{"Cat", ItemCat.SCENERY},
			{"Dtl", "画面内にやってくる鳥の上限が6羽に増えます。\n特定の鳥の観察記録の達成にも必要なアイテムです。"}
		};
		this.item[(int)InventoryItem.VAT] =  new Hash {
			{"Type", InventoryItem.VAT},
			{"Exp", "材料を3つまで調合できる"},
			{"Cost", 7000},
			{"Cat", ItemCat.ITEM},
			{"Dtl", "トレイの数が増え、セットできるエサの数が3つになります。"}
		};
		this.item[(int)InventoryItem.MICROPHONE] =  new Hash {
			{"Type", InventoryItem.MICROPHONE},
			{"Exp", "小鳥の好むエサが分かる"},
			{"Cost", 25000},
			{"Cat", ItemCat.ITEM},
			{"Dtl", "未確認の鳥が出現するエサの組み合わせかどうか、トレイを開いたとき、またはエサをセットしたときに情報が表示されます。"}
		};
	}
	public void SetItem_EN(){
		// Mirrors SetItem_JP with the same Type, Cost and Cat per item; only Exp and Dtl strings
		// change, and some Dtl strings are kept as in the Japanese table.
		this.item[(int)InventoryItem.BASKET] = new Hash {
			{"Type", InventoryItem.BASKET},
			{"Exp", "Unlock \"Nuts\"."},
			{"Cost", 100},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.BUTTERFLY_NET] = new Hash {
			{"Type", InventoryItem.BUTTERFLY_NET},
			{"Exp", "Unlock \"Insects\"."},
			{"Cost", 500},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.SICKLE] =  new Hash {
			{"Type", InventoryItem.SICKLE},
			{"Exp", "Unlock \"Grain\"."},
			{"Cost", 5000},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.TROWEL] = new Hash {
			{"Type", InventoryItem.TROWEL},
			{"Exp", "Unlock \"Warms\"."},
			{"Cost", 10000},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.POND_WATER] =  new Hash {
			{"Type", InventoryItem.POND_WATER},
			{"Exp", "Unlock \"Fish\"."},
			{"Cost", 50000},
			{"Cat", ItemCat.FEED},
			{"Dtl", ""}
		};
		this.item[(int)InventoryItem.BUSH] = new Hash {
			{"Type", InventoryItem.BUSH},
			{"Exp", "Increase Birds."},
			{"Cost", 1000},
			{"Cat", ItemCat.SCENERY},
			{"Dtl", "this increase画面内にやってくる鳥の上限が5羽に増えます。\n特定の鳥の観察記録の達成にも必要なアイテムです。"}
		};
		this.item[(int)InventoryItem.ROCK] =  new Hash {
			{"Type", InventoryItem.ROCK},
			{"Exp", "Increase Birds."},
			{"Cost", 15000},
			{"Cat", ItemCat.SCENERY},
			{"Dtl", "画面内にやってくる鳥の上限が6羽に増えます。\n特定の鳥の観察記録の達成にも必要なアイテムです。"}
		};
		this.item[(int)InventoryItem.VAT] =  new Hash {
			{"Type", InventoryItem.VAT},
			{"Exp", "Unlock 3rd tray."},
			{"Cost", 7000},
			{"Cat", ItemCat.ITEM},
			{"Dtl", "トレイの数が増え、セットできるエサの数が3つになります。"}
		};
		this.item[(int)InventoryItem.MICROPHONE] =  new Hash {
			{"Type", InventoryItem.MICROPHONE},
			{"Exp", "Tell bird's favorite."},
			{"Cost", 25000},
			{"Cat", ItemCat.ITEM},
			{"Dtl", "Display whether the material combination that comes unregistered bird, when you open the mixing tray or set a food material on the tray."}
		};
	}
	public void setBush ()
	{
		// Order: copy the prefab, hide its renderer, give its mesh to the scenery, then destroy
		// the copy; MeshFilter.mesh returns the instance's own mesh, which the scenery keeps after
		// the copy is gone.
		MeshFilter bush = (MeshFilter)Instantiate (this.bushMesh);
		bush.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		this.scenery.transform.GetComponent<MeshFilter> ().mesh = bush.mesh;
		Destroy (bush.gameObject);
		// The bush enables ground target 9, while setRock enables branch targets 6 and 7.
		this.groundTarget9.SetActive (true);
	}
	
	public void setRock ()
	{
		MeshFilter rock = (MeshFilter)Instantiate (this.rockMesh);
		rock.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		this.scenery.transform.GetComponent<MeshFilter> ().mesh = rock.mesh;
		Destroy (rock.gameObject);
		this.branchTarget6.SetActive (true);
		this.branchTarget7.SetActive (true);
	}
}
