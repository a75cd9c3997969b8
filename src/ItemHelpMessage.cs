/*
 * Holds one help string for an item: SetItemHelp stores it and GetItemHelp returns it, null until
 * first set.
 */
using UnityEngine;

public class ItemHelpMessage : MonoBehaviour
{
	string itemHelp;
	
	public void Start () {
	
	}
	
	public void Update () {

	}

	public void SetItemHelp(string txt){
		this.itemHelp = txt;
	}
	public string GetItemHelp(){
		return this.itemHelp;
	}
}
