/*
 * Fills a shop entry's cost and description labels from its inspector fields and, in Start, checks
 * the shared ItemInventory array for its itemType. It finds the controller by the object name
 * "GameController" and needs child objects named "ItemCost" and "ItemExp".
 */
using UnityEngine;

public class ItemStatus : MonoBehaviour
{
	public InventoryItem itemType;
	public string exp;
	public int cost;
	public UISprite itemLock;

	ItemInventory ii;
	private int[] items;
	private GameObject gameController;
	private UILabel costLabel;
	private UILabel expLabel;
	

	public void Awake(){
	}

	public void Start(){
		//ゲームコントローラーなどの初期設定
		gameController = GameObject.Find("GameController");
		
		costLabel = (UILabel)transform.FindChild ("ItemCost").GetComponent(typeof(UILabel));
		costLabel.text = cost.ToString();
		expLabel = (UILabel)transform.FindChild ("ItemExp").GetComponent(typeof(UILabel));
		expLabel.text = exp.ToString();
		ii = (ItemInventory)gameController.GetComponent(typeof(ItemInventory));
		// Arrays are reference types, so items sees later changes made through ii, although the
		// state check below runs only once.
		items = ii.itemInventory;
		
		//未入手アイテムは選択不可に
		if (items[(int)itemType] == 0){
			// Only a state of 0 makes the entry unclickable; unlocked (1) and bought (2) items
			// stay selectable.
			transform.GetComponent<BoxCollider> ().enabled = false;
			transform.GetComponent<UIButton> ().enabled = false;
			transform.GetComponent<UIButton> ().enabled = true;
		}
		
	}

	public void Update () {	
	}

}
