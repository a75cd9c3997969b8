/*
 * Persists the game state to PlayerPrefs when the application is paused or quits. Start keeps this
 * GameObject across scene loads and gathers the inventories, GameController, ViewController and
 * BirdFactory from the same GameObject. DataSave then writes every inventory array, has
 * GameController and BirdFactory write their own keys, stamps the save time and flushes with
 * PlayerPrefs.Save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class SaveSettingController : MonoBehaviour {
	
	private string filepath;
    private BirdInventory bi;
    private TrophyInventory ti;
    private FeedInventory fi;
    private ItemInventory ii;
    private GameController gameController;
    private ViewController viewController;
    private BirdFactory birdFactory;
	
	
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
		if(Application.platform == RuntimePlatform.Android){
			filepath = Application.persistentDataPath +  "/";
		}else{
			filepath = Application.dataPath + "/";
		}
        gameController = (GameController)gameObject.GetComponent(typeof(GameController));
        viewController = (ViewController)gameObject.GetComponent(typeof(ViewController));
        birdFactory = (BirdFactory)gameObject.GetComponent(typeof(BirdFactory));

        bi = (BirdInventory)gameObject.GetComponent(typeof(BirdInventory));
        fi = (FeedInventory)gameObject.GetComponent(typeof(FeedInventory));
        ii = (ItemInventory)gameObject.GetComponent(typeof(ItemInventory));
        ti = (TrophyInventory)gameObject.GetComponent(typeof(TrophyInventory));
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public IEnumerator OnApplicationPause(){
        // Time stops while saving and is set back to 1 only if the Game view is showing, or if
        // reading the view state throws; other views stay paused.
        Time.timeScale = 0;
        // Time.time is 0 before the first frame, so a pause at startup skips the save.
        if (Time.time > 0) {

		    yield return StartCoroutine(DataSave());
        }
        try
        {
            print("-----" + viewController.getViewState());
            if (viewController.getViewState() == "Game")
                Time.timeScale = 1;
        }
        catch (Exception)
        {
            Time.timeScale = 1;
        }
    }
	
	public IEnumerator OnApplicationQuit(){
        Time.timeScale = 0;
        if (Time.time > 0)
		    yield return StartCoroutine(DataSave());
	}
	
	public IEnumerator DataSave(){
        // While the tutorial flag is still 0, nothing is kept: every PlayerPrefs key is deleted
        // instead.
        if (gameController.getTutorial() == 0) {
            PlayerPrefs.DeleteAll();
            yield break;
        }
		
		for (int bird = 0; bird < bi.birdInventory.Length; bird++) {
			// Keys are a prefix plus the data type's string form; each loop runs over the
			// inventory's length, so birdDataTypes and birdCount must be at least as long as
			// birdInventory.
			PlayerPrefs.SetInt("bird_" + bi.birdDataTypes[bird], bi.birdInventory[bird]);
			PlayerPrefs.SetInt("birdCount_" + bi.birdDataTypes[bird], bi.birdCount[bird]);
		}
		
        for (int feed = 0; feed < fi.feedInventory.Length; feed++) {
			PlayerPrefs.SetInt("feed_" + fi.feedDataTypes[feed], fi.feedInventory[feed]);
		}
		
		for (int item = 0; item < ii.itemInventory.Length; item++) {
			PlayerPrefs.SetInt("item_" + ii.itemDataTypes[item], ii.itemInventory[item]);
		}
        for (int trophy = 0; trophy < ti.trophyInventory.Length; trophy++) {
			PlayerPrefs.SetInt("trophy_" + ti.trophyDataTypes[trophy], ti.trophyInventory[trophy]);
		}

        gameController.saveGameData();
        birdFactory.saveBirdData();
		
        // PlayerPrefs stores only int, float and string values, so the 64-bit tick count is saved
        // as a string, and not at all while the START view is showing.
        long date = System.DateTime.Now.Ticks;
        
        if (viewController.getViewState() != "START")
            PlayerPrefs.SetString("datetime", date.ToString());
		PlayerPrefs.Save();
		yield return null;
	}
	
	public void DataLoad(){
	
	
	}
}
