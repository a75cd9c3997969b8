/*
 * Base for spawn rules: Awake finds the Birds and GameController objects by name, and each virtual
 * method answers whether a given bird may spawn, so subclasses can override any rule.
 */
using System;
using UnityEngine;
[Serializable]
public class SpawnCond : MonoBehaviour {
    public GameObject birdsDir;
	
    private GameObject gameMaster;
    private BirdFactory birdFactory;
    private GameController gameController;

    // Use this for initialization
    void Awake(){
        // GameObject.Find returns null if no active object has that name, and the next line would
        // then fail on gameMaster.
        birdsDir = GameObject.Find("Birds");
		gameMaster = GameObject.Find("GameController");
		gameController = (GameController)gameMaster.GetComponent(typeof(GameController));
		birdFactory = (BirdFactory)gameMaster.GetComponent(typeof(BirdFactory));
		
	}
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	// this methods judge spawn conditon(judge true , spawn)
    public	virtual 	bool spawnJadgement(string birdName){
        // By default every bird is allowed to spawn.
        return true;
	}
	
	//====== Sparrow ========
    public	virtual 	bool PasserMontanus(string birdName){
         
        
		if(object.Equals(gameController.getCurrentFeed(), "BreadCrumb")){
			return true;
		}else{
			return false;
		}
	}
	
	public	virtual 	bool PasserRutilans(string birdName){
		return true;
	}
	
	//======== Wagtail ==========
	public	virtual 	bool MotacillaCinerea(string birdName){
		return true;
	}
	
	public	virtual 	bool MotacillaAlba(string birdName){
		return true;
	}
	
	public	virtual 	bool MotacillaGrandis(string birdName){
		return true;
	}
}
