/*
 * Tracks and awards in-game trophies from observation counts, the set of unlocked birds and what
 * the birds under one scene folder are doing at a given moment. Start collects sibling inventory
 * and view components, fills a per-trophy table of localized title and description text, and
 * rebuilds which sound trophies are already marked. Callers then pass lists of trophy enum values
 * to checkTrophy, which dispatches each one by name to the handler method of the same name on this
 * class. Each handler scans the birds or reads inventory values and, when its condition holds,
 * records the trophy through TrophyInventory, sometimes also flagging a sound entry.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

[System.Serializable]
public class TrophyController : MonoBehaviour {

	/// <summary>
	/// Parent object whose descendants are scanned by the scene-based checks; each check collects
	/// its BirdController (or CharacterController) children afresh, so birds added or removed
	/// between calls are picked up.
	/// </summary>
	public GameObject birdFolder;
	private BirdInventory bi;
	private ItemInventory ii;
	private TrophyInventory ti;
	private ViewController vc;
	private GameController gc;
	/// <summary>
	/// Display text per trophy, indexed by the integer value of InventoryTrophy; entries that
	/// neither SetTrophy variant assigns stay null.
	/// </summary>
	private Hashtable[] trophy;
	private object trophyCond;
	/// <summary>
	/// One slot per PlayedSE value, set to 1 when that sound's trophy is achieved; index 0 is never
	/// written by checkPlayedSE.
	/// </summary>
	public int[] playedSEInventory;

	// Use this for initialization
	public virtual void Start()
	{
		// All five components are looked up on this same GameObject, so they must sit beside this
		// script; SetTrophy below needs gc and the array sizing needs ti, which is why these
		// lookups come first.
		bi = (BirdInventory)gameObject.GetComponent(typeof(BirdInventory));
		ti = (TrophyInventory)gameObject.GetComponent(typeof(TrophyInventory));
		ii = (ItemInventory)gameObject.GetComponent(typeof(ItemInventory));
		vc = (ViewController)gameObject.GetComponent(typeof(ViewController));
		gc = (GameController)gameObject.GetComponent(typeof(GameController));

		// Sized from the trophy inventory length so every InventoryTrophy index used in SetTrophy
		// fits, assuming the inventory has one entry per enum value.
		trophy = new Hashtable[ti.trophyInventory.Length];

		SetTrophy();
		// The array must exist before checkPlayedSE writes into it, and its length comes from the
		// COUNT_NUM_SE marker cast to int.
		playedSEInventory = new int[(int)PlayedSE.COUNT_NUM_SE];
		checkPlayedSE();
	}

	// Update is called once per frame
	public virtual void Update(){}

	/// <summary>
	/// Returns the Hashtable built by SetTrophy, holding the keys "Title" and "Act" and, for two
	/// entries, "Type"; returns null for a trophy with no text.
	/// </summary>
	public virtual Hashtable getTrophy(InventoryTrophy trop){
		return trophy[(int)trop];
	}

	/// <summary>
	/// Drives the count-based trophies from the total number of birds watched and a single-bird
	/// count. Thresholds are 1, 500, 2000 and 5000 for the total and 500 for bCount; a tier is
	/// skipped once its value reaches 3. Reaching one tier awakens and unlocks the next, and the
	/// later blocks back-fill lower tiers if a higher one already has a nonzero value.
	/// </summary>
	public virtual void watchCountTrophy(int totalBird, int bCount){
		// Only exactly 1 triggers this, so the first-bird award and the unlocking of Watch1000 and
		// AllBirds happen on the call where the total is 1, not on later calls.
		if(totalBird==1){
			ti.trophyUnlock(InventoryTrophy.Watch1000);
			ti.trophyAwake(InventoryTrophy.AllBirds);
			ti.trophyUnlock(InventoryTrophy.AllBirds);
			ti.trophyAchieve(InventoryTrophy.Watch1);
		}
		// Example: totalBird 500 with Watch1000 still below 3 opens Watch10000 and OneBirdMax and
		// achieves Watch1000; a later call at 2000 then opens WatchMax and achieves Watch10000.
		if(totalBird>=500 && ti.getTrophyValue(InventoryTrophy.Watch1000)<3) {
			ti.trophyAwake(InventoryTrophy.Watch10000);
			ti.trophyUnlock(InventoryTrophy.Watch10000);
			ti.trophyAwake(InventoryTrophy.OneBirdMax);
			ti.trophyUnlock(InventoryTrophy.OneBirdMax);	
			ti.trophyAchieve(InventoryTrophy.Watch1000);
		}	
		if(totalBird>=2000 && ti.getTrophyValue(InventoryTrophy.Watch10000)<3) {
			ti.trophyAwake(InventoryTrophy.WatchMax);
			ti.trophyUnlock(InventoryTrophy.WatchMax);
			ti.trophyAchieve(InventoryTrophy.Watch10000);
		}
		print( totalBird  );
		if(totalBird>=5000 && ti.getTrophyValue(InventoryTrophy.WatchMax)<3) ti.trophyAchieve(InventoryTrophy.WatchMax);
		if(bCount>=500 && ti.getTrophyValue(InventoryTrophy.OneBirdMax)<3) ti.trophyAchieve(InventoryTrophy.OneBirdMax);

		// Back-fill for saves where a higher tier is already open but the lower one was never
		// completed, for instance a total of 600 with Watch10000 nonzero still achieves Watch1000
		// here.
		if(ti.getTrophyValue(InventoryTrophy.Watch10000)>0 && ti.getTrophyValue(InventoryTrophy.Watch1000)<3){
			ti.trophyUnlock(InventoryTrophy.Watch1000);
			if(totalBird>=500)ti.trophyAchieve(InventoryTrophy.Watch1000);
		}
		if(ti.getTrophyValue(InventoryTrophy.WatchMax)>0 && ti.getTrophyValue(InventoryTrophy.Watch10000)<3){
			ti.trophyAwake(InventoryTrophy.Watch10000);
			ti.trophyUnlock(InventoryTrophy.Watch10000);
			if(totalBird>=2000)ti.trophyAchieve(InventoryTrophy.Watch10000);
		}
		// OneBirdMax is re-opened here whenever WatchMax is open, so a single-bird count of 500
		// can still achieve it even if the 500-total block above was skipped.
		if(ti.getTrophyValue(InventoryTrophy.WatchMax)>0 && ti.getTrophyValue(InventoryTrophy.OneBirdMax)<3){
			ti.trophyAwake(InventoryTrophy.OneBirdMax);
			ti.trophyUnlock(InventoryTrophy.OneBirdMax);	
			if(bCount>=500)ti.trophyAchieve(InventoryTrophy.OneBirdMax);
		}
	}

	/// <summary>
	/// Awards AllBirds when every bird entry from index 1 up to the length minus the extra-bird
	/// count has a value of at least 2. Example: 40 entries and 5 extra birds checks indices 1 to
	/// 34; index 0 and the trailing extra entries are ignored.
	/// </summary>
	public virtual void checkUnlockBirdTrophy(){
		for(int i=1; i<bi.birdInventory.Length-vc.getExtraBirdNum(); i++){
			// Any single entry below 2 ends the check without awarding anything.
			if(bi.birdInventory[i] < 2)return;
		}

		ti.trophyAchieve(InventoryTrophy.AllBirds);
	}

	public virtual void checkItemUnlock(){}

	/// <summary>
	/// Each enum name is passed to StartCoroutine as a method name with the argument false, so
	/// every trophy sent here must have a method of exactly that name on this class; DEBUG_ACTION
	/// is skipped. The overall completion check runs afterwards only while AllTrophyAchieve is
	/// below 3.
	/// </summary>
	public virtual void checkTrophy(InventoryTrophy[] trophies){
		for(int i=0; i < trophies.Length; i++)
			if(trophies[i].ToString()!="DEBUG_ACTION")StartCoroutine(trophies[i].ToString(), false);
		if(ti.trophyInventory[(int)InventoryTrophy.AllTrophyAchieve] < 3) checkTrophyAchieve();
	}

	/// <summary>
	/// Counts inventory entries equal to 3, starting at index 1 so index 0 is not counted, and
	/// drives the two meta trophies from that count.
	/// </summary>
	public virtual void checkTrophyAchieve(){
		int trophyAchieveNum = 0;
		// The total excludes index 0; with 50 inventory entries this is 49, and the loop visits
		// indices 1 to 49 inclusive.
		int trophyTotalNum = ti.trophyInventory.Length-1;
		for(int i=1; i <= trophyTotalNum; i++) if(ti.trophyInventory[i] == 3) trophyAchieveNum++;
		print(trophyAchieveNum + "/" + trophyTotalNum);
		// A single achieved entry is enough to make Trophy20 visible and unlocked.
		if(trophyAchieveNum>0) {
			ti.trophyAwake(InventoryTrophy.Trophy20);
			ti.trophyUnlock(InventoryTrophy.Trophy20);
		}
		// The twentieth achieved entry is enough.
		if(trophyAchieveNum >= 20){
			ti.trophyAchieve(InventoryTrophy.Trophy20);
			ti.trophyAwake(InventoryTrophy.AllTrophyAchieve);
			ti.trophyUnlock(InventoryTrophy.AllTrophyAchieve);
		}
		// One short of the total suffices: with a total of 49, 48 entries equal to 3 achieve
		// AllTrophyAchieve, so the meta trophy's own entry does not need to count itself.
		if(trophyAchieveNum>=trophyTotalNum-1) ti.trophyAchieve(InventoryTrophy.AllTrophyAchieve);
	}

	/// <summary>
	/// Rebuilds playedSEInventory from saved trophy values. For each PlayedSE position from 1 up,
	/// it takes that enum name and parses it as an InventoryTrophy name, so every such PlayedSE
	/// name must also exist in InventoryTrophy or Enum.Parse throws. The position-based lookup
	/// assumes enum order matches the array index.
	/// </summary>
	public virtual void checkPlayedSE(){
		for(int i=1; i<playedSEInventory.Length; i++){
			string temp = System.Enum.GetValues(typeof(PlayedSE)).GetValue(i).ToString();
			InventoryTrophy trophy = (InventoryTrophy)System.Enum.Parse(typeof(InventoryTrophy), temp);
			// Only a value of exactly 3 marks the sound; slots are never reset to 0 here, so
			// earlier marks persist.
			if(ti.getTrophyValue(trophy)==3) playedSEInventory[i] = 1;
			print(playedSEInventory[i]);
		}
	}

	/// <summary>
	/// Reverse of checkPlayedSE: converts the trophy's name into a PlayedSE value and marks that
	/// slot. Only trophies whose names also exist in PlayedSE may be passed, otherwise Enum.Parse
	/// throws ArgumentException.
	/// </summary>
	public virtual void seAchieve(InventoryTrophy trophy){
		PlayedSE SEtrophy = (PlayedSE)System.Enum.Parse(typeof(PlayedSE), trophy.ToString());//トロフィー列挙型から音源列挙型を生成
		playedSEInventory[(int)SEtrophy] = 1;//音源インベントリの数値←1
		print(SEtrophy + "/" + playedSEInventory[(int)SEtrophy]);
	}

	//A
	public virtual void Alauda_arvensis(bool @bool){
		// The one-argument handlers share this pattern: false means the triggering event did not
		// happen, so nothing is recorded; true achieves the trophy and, for sound trophies, also
		// flags the sound.
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Alauda_arvensis);
		seAchieve(InventoryTrophy.Alauda_arvensis);
	}

	//B
	public virtual void BlueBirds(){
		// All three male birds must have inventory values above 1; this reads saved inventory
		// rather than the current scene.
		if(bi.getBirdValue(InventoryBird.Tarsiger_cyanurus_M)>1 && bi.getBirdValue(InventoryBird.Cyanoptila_cyanomelana_M)>1 && bi.getBirdValue(InventoryBird.Luscinia_cyane_M)>1)ti.trophyAchieve(InventoryTrophy.BlueBirds);
	}

	//C
	public virtual void Cuculus_poliocephalus(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Cuculus_poliocephalus);
		seAchieve(InventoryTrophy.Cuculus_poliocephalus);
	}

	//D
	public virtual void Dendrocopos_kizuki(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Dendrocopos_kizuki);
	}
	/// <summary>
	/// Same guard pattern as the other boolean handlers, with no sound flag.
	/// </summary>
	public virtual void Dendrocopos_major(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Dendrocopos_major);
	}
	//E
	public virtual void Emberiza(){
		int c=0, f=0;
		BirdController[] all = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i<all.Length;i++){
			string stat = all[i].getActionStatus();
			// Birds in any other action state are skipped before their species is even looked up.
			if(stat != "SpecialTweet")continue;
			print(stat);

			GameObject obj = all[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			// Matching is by exact scientific-name string, so spelling or spacing differences make
			// a bird count as neither species.
			if(b.sciName=="Emberiza cioides")c++;else
			if(b.sciName=="Emberiza fucata")f++;
		}
		if(c>0 && f>0) ti.trophyAchieve(InventoryTrophy.Emberiza);
	}

	//Feeding_Party
	public virtual void Feeding_Party(){
		int c = 0;//6小鳥
		// One flag per group; the two Poecile varius subspecies share slot 2.
		bool[] sp = new bool[6];
		BirdController[] all = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i<all.Length; i++){
			GameObject obj = all[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			// Example: four Parus minor and two Zosterops japonicus give c = 6 but only two
			// groups, which fails; adding one Sitta europaea gives 7 birds in three groups and
			// succeeds.
			if(b.sciName=="Parus minor")				{c++;sp[0]=true;}else
			if(b.sciName=="Poecile montanus")			{c++;sp[1]=true;}else
			if(b.sciName=="Poecile varius varius" 
			|| b.sciName=="Poecile varius owstoni")		{c++;sp[2]=true;}else
			if(b.sciName=="Aegithalos caudatus")		{c++;sp[3]=true;}else
			if(b.sciName=="Zosterops japonicus")		{c++;sp[4]=true;}else
			if(b.sciName=="Sitta europaea")				{c++;sp[5]=true;}else continue;
		}
		// Counts how many of the six group flags were set.
		int spec = 0; foreach(bool b in sp)if(b)spec++;
		if(c>=6 && spec>=3)ti.trophyAchieve(InventoryTrophy.Feeding_Party);
	}

	//F
	public virtual void Ficedula_narcissina(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Ficedula_narcissina);
	}

	//H
	public virtual void Halcyon_coromando(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Halcyon_coromando);
	}
	public virtual void Hirundo_rustica(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Hirundo_rustica);
	}
	public virtual void Hypsipetes_amaurotis(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Hypsipetes_amaurotis);
		seAchieve(InventoryTrophy.Hypsipetes_amaurotis);
	}

	//L
	public virtual void Lanius(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Lanius);
		seAchieve(InventoryTrophy.Lanius);
	}
	public virtual void Lanius_Hunting(bool @bool){
		if(!@bool) return;
		ti.trophyAchieve(InventoryTrophy.Lanius_Hunting);
	}

	//M
	public virtual void Monticola_solitarius(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Monticola_solitarius);
	}

	//P
	public virtual void Passer_and_Sturnus(){
		int passer = 0; int sturn = 0; int all = 0;
		BirdController[] BCs = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i<BCs.Length; i++){
			GameObject obj = BCs[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			if(b.sciName=="Passer montanus")passer++;else
			if(b.sciName=="Sturnus cineraceus")sturn++;
		}
		all = passer + sturn;
		if(passer>0 && sturn>0 && all >= 6)ti.trophyAchieve(InventoryTrophy.Passer_and_Sturnus);
	}
	/// <summary>
	/// Counts Passer montanus whose hit target is one of the six names bt0 to bt5; four or more
	/// achieve the trophy.
	/// </summary>
	public virtual void Passer_montanus(){
		int c = 0;
		BirdController[] all = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i<all.Length; i++){
			GameObject obj = all[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			if(b.sciName!="Passer montanus")continue;
			// Birds with any other hit target, including none, are not counted.
			string pos = all[i].getHitTarget();
			if(pos=="bt0" || pos=="bt1" || pos=="bt2" || pos=="bt3" || pos=="bt4" || pos=="bt5") c++;
		}
		if(c>=4) ti.trophyAchieve(InventoryTrophy.Passer_montanus);
	}
	/// <summary>
	/// Needs at least three Passer montanus together with at least one bird of each Passer_rutilans
	/// sex type. This scan collects CharacterController components rather than BirdController, so
	/// only children carrying that component are checked.
	/// </summary>
	public virtual void Passer_rutilans(){
		int f = 0; int m = 0; int sp = 0;
		CharacterController[] all = birdFolder.transform.GetComponentsInChildren<CharacterController>();
		for(int i=0; i<all.Length; i++){
			GameObject obj = all[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			if(b.sciName=="Passer montanus")sp++;
			// The sex check compares the birdType enum's name, while the species check above
			// compares the scientific-name string.
			if(b.birdType.ToString()=="Passer_rutilans_F") f++;
			if(b.birdType.ToString()=="Passer_rutilans_M") m++;
		}
		if(sp>=3 && f>=1 && m>=1) ti.trophyAchieve(InventoryTrophy.Passer_rutilans);
	}
	public virtual void Pitta_nympha(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Pitta_nympha);
	}
	/// <summary>
	/// Tit flock check over three groups, with the two Poecile varius subspecies pooled into h.
	/// </summary>
	public virtual void Poecile(){
		int g = 0; int e = 0; int h = 0; int all = 0;
		BirdController[] BCs = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i<BCs.Length; i++){
			GameObject obj = BCs[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			if(b.sciName=="Parus minor")g++;else
			if(b.sciName=="Poecile montanus")e++;else
			if(b.sciName=="Poecile varius varius" || b.sciName=="Poecile varius owstoni")h++;
		}
		all = g+e+h;
		// Returns if any two groups are both empty, which is the case whenever fewer than two
		// groups are present. Example: three Parus minor alone gives e + h = 0 and exits; two
		// Parus minor plus one Poecile montanus passes and, totalling 3, achieves the trophy.
		if(g+e==0 || e+h==0 || g+h==0) return;
		if(all>=3)ti.trophyAchieve(InventoryTrophy.Poecile);
	}

	//S
	public virtual void Sitta_europaea(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Sitta_europaea);
	}
	/// <summary>
	/// Four or more Sturnus cineraceus anywhere under the folder achieve the trophy; position and
	/// action are ignored.
	/// </summary>
	public virtual void Sturnus_cineraceus(){
		int c = 0;
		BirdController[] all = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i < all.Length; i++){
			GameObject obj = all[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			if(b.sciName == "Sturnus cineraceus") c++;
		}
		if(c >= 4) ti.trophyAchieve(InventoryTrophy.Sturnus_cineraceus);
	}

	//T
	public virtual void Troglodytes_troglodytes(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Troglodytes_troglodytes);
		seAchieve(InventoryTrophy.Troglodytes_troglodytes);
	}

	//Z
	public virtual void Zosterops_japonicus(){
		//地面にいるやつを外して積層を判定
		BirdController[] BCs = birdFolder.transform.GetComponentsInChildren<BirdController>();//all birds with BirdController script
		// One flag per hit target bt0 to bt5, set as each perched white-eye is seen; the trophy is
		// awarded when a new flag lands next to an already-set one.
		bool[] odd_eye = new bool[6];//odd Eyefringe
		bool b = false;
		// The pairs treated as adjacent are bt0 with bt1, bt2 with bt3, bt3 with bt4 and bt4 with
		// bt5; bt1 and bt2 are not paired. Order does not matter, because each branch checks its
		// neighbours after setting its own flag.
		foreach(BirdController bc in BCs){
			if(bc.getStandPos() == "Ground")continue;//remove bird if he's on the ground
			BirdStatus bird = (BirdStatus)bc.gameObject.GetComponent(typeof(BirdStatus));//get bird status
			if(bird.sciName != "Zosterops japonicus")continue;//remove bird if he's not a Zosterops japonicus
			// Example: a white-eye on bt3 followed by one on bt4 sets odd_eye[3], then odd_eye[4]
			// finds odd_eye[3] set and stops the loop with b = true.
			string pos = bc.getHitTarget();
			if(pos == "bt0"){
				odd_eye[0] = true;
				if(odd_eye[1]){
					b = true;
					break;
				}
				continue;
			}else
			if(pos == "bt1"){
				odd_eye[1] = true;
				if(odd_eye[0]){
					b = true;
					break;
				}
				continue;
			}else
			if(pos == "bt2"){
				odd_eye[2] = true;
				if(odd_eye[3]){
					b = true;
					break;
				}
				continue;
			}else
			if(pos == "bt3"){
				odd_eye[3] = true;
				if(odd_eye[2] || odd_eye[4]){
					b = true;
					break;
				}
				continue;
			}else
			if(pos == "bt4"){
				odd_eye[4] = true;
				if(odd_eye[3] || odd_eye[5]){
					b = true;
					break;
				}
				continue;
			}else
			if(pos == "bt5"){
				odd_eye[5] = true;
				if(odd_eye[4]){
					b = true;
					break;
				}
				continue;
			}else continue;
		}
		// If no adjacent pair is found, or every white-eye is on the ground, nothing is recorded.
		if(b) ti.trophyAchieve(InventoryTrophy.Zosterops_japonicus);
	}



	/// <summary>
	/// Same boolean guard as the other event handlers, with no sound flag.
	/// </summary>
	public virtual void Accipiter_gularis(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Accipiter_gularis);
	}
	public virtual void Apus_pacificus(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Apus_pacificus);
	}
	/// <summary>
	/// Also flags the sound entry; Cettia_diphone must therefore be a PlayedSE name as well.
	/// </summary>
	public virtual void Cettia_diphone(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Cettia_diphone);
		seAchieve(InventoryTrophy.Cettia_diphone);
	}
	public virtual void Cyanoptila_cyanomelana(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Cyanoptila_cyanomelana);
		seAchieve(InventoryTrophy.Cyanoptila_cyanomelana);
	}
	/// <summary>
	/// At least two Cyanopica cyanus in the "Tweet" action state during the same scan achieve the
	/// trophy.
	/// </summary>
	public virtual void Cyanopica_cyanus(){
		int c = 0;//オナガの数
		BirdController[] all = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i < all.Length; i++){
			string a = all[i].getActionStatus();
			// Birds not in "Tweet" are skipped before their species is read.
			if(a != "Tweet") continue;
			GameObject obj = all[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			if(b.sciName == "Cyanopica cyanus") c++;
		}
		if(c >= 2) ti.trophyAchieve(InventoryTrophy.Cyanopica_cyanus);
	}
	public virtual void Eurystomus_orientalis(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Eurystomus_orientalis);
	}
	/// <summary>
	/// Looks only at birds standing on the "Ground". The two Motacilla alba subspecies count as one
	/// group, and all three groups must be present.
	/// </summary>
	public virtual void Motacilla(){
		int o = 0; int w = 0; int g = 0;
		BirdController[] BCs = birdFolder.transform.GetComponentsInChildren<BirdController>();
		for(int i=0; i<BCs.Length; i++){
			GameObject obj = BCs[i].gameObject;
			BirdStatus b = (BirdStatus)obj.GetComponent(typeof(BirdStatus));
			// Birds not on the ground are ignored entirely, whatever their species.
			string pos = BCs[i].getStandPos();
			if(pos == "Ground"){
				// Any ground bird outside the four wagtail names returns immediately, so a single
				// other species on the ground prevents the award for this scan.
				if(b.sciName=="Motacilla alba lugens")o++;else
				if(b.sciName=="Motacilla alba leucopsis")o++;else
				if(b.sciName=="Motacilla grandis")w++;else
				if(b.sciName=="Motacilla cinerea")g++;else return;
			}
		}
		if(o>0 && w>0 && g>0)ti.trophyAchieve(InventoryTrophy.Motacilla);
	}
	public virtual void Turdus_chrysolaus(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Turdus_chrysolaus);
	}
	public virtual void Terpsiphone_atrocaudata(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Terpsiphone_atrocaudata);
		seAchieve(InventoryTrophy.Terpsiphone_atrocaudata);
	}
	public virtual void Regulus_regulus(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Regulus_regulus);
	}
	public virtual void Picus_awokera(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Picus_awokera);
	}
	public virtual void Alcedo_atthis(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Alcedo_atthis);
	}
	/// <summary>
	/// Depends on the three singer trophies all already equal to 3, so it must be dispatched after
	/// those handlers have recorded their results.
	/// </summary>
	public virtual void ThreeSingers(){
		if(ti.getTrophyValue(InventoryTrophy.Cyanoptila_cyanomelana) == 3
			&& ti.getTrophyValue(InventoryTrophy.Luscinia_akahige) == 3
			&& ti.getTrophyValue(InventoryTrophy.Cettia_diphone) == 3)
		ti.trophyAchieve(InventoryTrophy.ThreeSingers);
	}
	public virtual void Aegithalos_caudatus(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Aegithalos_caudatus);
	}
	/// <summary>
	/// Also flags the sound entry; Luscinia_akahige is also one of the three prerequisites read by
	/// ThreeSingers.
	/// </summary>
	public virtual void Luscinia_akahige(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Luscinia_akahige);
		seAchieve(InventoryTrophy.Luscinia_akahige);
	}
	public virtual void Pyrrhula_pyrrhula(bool @bool){
		if(!@bool)return;
		ti.trophyAchieve(InventoryTrophy.Pyrrhula_pyrrhula);
	}

	/// <summary>
	/// Language code 0 selects the Japanese table; any other value selects English. Both variants
	/// fill the same trophy indices, so later lookups do not depend on the language chosen.
	/// </summary>
	public virtual void SetTrophy(){
		if(gc.getLanguage() == 0) SetTrophy_JP(); else SetTrophy_EN();
	}

	/// <summary>
	/// Assigns a new Hashtable per trophy with "Title" and "Act" text; only Watch10000 and AllBirds
	/// also get a "Type" entry. Trophies not listed stay null in the array.
	/// </summary>
	private void SetTrophy_JP(){
		trophy[(int)InventoryTrophy.Watch1] = new Hashtable{{"Title", "最初の小鳥"}, {"Act", "野鳥を1羽観察する"}};
		trophy[(int)InventoryTrophy.Watch1000] = new Hashtable{{"Title", "小鳥の友達"}, {"Act", "野鳥を500羽観察する"}};
		trophy[(int)InventoryTrophy.Watch10000] = new Hashtable{{"Type", "BirdCount"}, {"Title", "小鳥ウォッチャー"}, {"Act", "野鳥を2000羽観察する"}};
		trophy[(int)InventoryTrophy.WatchMax] = new Hashtable{{"Title", "小鳥オタク"}, {"Act", "野鳥を5000羽観察する"}};
		trophy[(int)InventoryTrophy.OneBirdMax] = new Hashtable{{"Title", "小鳥ストーカー"}, {"Act", "特定の野鳥を500羽観察する"}};
		trophy[(int)InventoryTrophy.AllBirds] = new Hashtable{{"Type", "BirdUnlock"}, {"Title", "小鳥マスター"}, {"Act", "すべての野鳥を観察する"}};
		trophy[(int)InventoryTrophy.Trophy20] = new Hashtable{{"Title", "フィールドワーカー"}, {"Act", "観察記録を20項目達成する"}};
		trophy[(int)InventoryTrophy.AllTrophyAchieve] = new Hashtable{{"Title", "レジェンド・オブ・とりおっち"}, {"Act", "観察記録をすべて達成する"}};
		trophy[(int)InventoryTrophy.Passer_montanus] = new Hashtable{{"Title", "鈴なりスズメ"}, {"Act", "スズメが4羽木にとまる"}};
		trophy[(int)InventoryTrophy.Sturnus_cineraceus] = new Hashtable{{"Title", "押し寄せるムクドリ"}, {"Act", "4羽以上のムクドリの群れを観察する"}};
		trophy[(int)InventoryTrophy.Passer_and_Sturnus] = new Hashtable{{"Title", "人里の仲良し鳥"}, {"Act", "スズメとムクドリの6羽の混群を観察する"}};
		trophy[(int)InventoryTrophy.Hypsipetes_amaurotis] = new Hashtable{{"Title", "こずえの絶叫"}, {"Act", "ヒヨドリの大きな鳴き声を聞く"}};
		trophy[(int)InventoryTrophy.Zosterops_japonicus] = new Hashtable{{"Title", "目白おし"}, {"Act", "2羽のメジロが枝にとなりどうし"}};
		trophy[(int)InventoryTrophy.Troglodytes_troglodytes] = new Hashtable{{"Title", "王者の求愛"}, {"Act", "ミソサザイのさえずりを聞く"}};
		trophy[(int)InventoryTrophy.Poecile] = new Hashtable{{"Title", "カラの集会"}, {"Act", "ヤマガラ、シジュウカラ、コガラの2種3羽以上の群れ"}};
		trophy[(int)InventoryTrophy.Motacilla] = new Hashtable{{"Title", "水辺に集うセキレイ"}, {"Act", "地面にハクセキレイ、セグロセキレイ、キセキレイのみ"}};
		trophy[(int)InventoryTrophy.Alauda_arvensis] = new Hashtable{{"Title", "ヒバリの縄張り"}, {"Act", "「揚げひばり」を観察する"}};
		trophy[(int)InventoryTrophy.Emberiza] = new Hashtable{{"Title", "紅白歌合戦"}, {"Act", "ホオアカとホオジロが同時にさえずる"}};
		trophy[(int)InventoryTrophy.Pyrrhula_pyrrhula] = new Hashtable{{"Title", "口笛を吹く鳥"}, {"Act", "ウソの鳴き声を聞く"}};
		trophy[(int)InventoryTrophy.Aegithalos_caudatus] = new Hashtable{{"Title", "飛び交うわたぼうし"}, {"Act", "エナガの採餌を観察する"}};
		trophy[(int)InventoryTrophy.Feeding_Party] = new Hashtable{{"Title", "小鳥のパーティー"}, {"Act", "カラ類、エナガ、メジロ、ゴジュウカラの3種以上6羽の混群"}};
		trophy[(int)InventoryTrophy.Cyanopica_cyanus] = new Hashtable{{"Title", "騒がしい貴人"}, {"Act", "2羽以上のオナガが同時に鳴く"}};
		trophy[(int)InventoryTrophy.Sitta_europaea] = new Hashtable{{"Title", "樹上の曲芸師"}, {"Act", "ゴジュウカラが木の幹に逆さにとまる"}};
		trophy[(int)InventoryTrophy.Turdus_chrysolaus] = new Hashtable{{"Title", "下生えの美声"}, {"Act", "草むらでさえずるアカハラを観察する"}};
		trophy[(int)InventoryTrophy.Monticola_solitarius] = new Hashtable{{"Title", "断崖の美声"}, {"Act", "岩場でさえずるイソヒヨドリを観察する"}};
		trophy[(int)InventoryTrophy.Regulus_regulus] = new Hashtable{{"Title", "空中サッポウ"}, {"Act", "キクイタダキの採餌を観察する"}};
		trophy[(int)InventoryTrophy.Ficedula_narcissina] = new Hashtable{{"Title", "フライキャッチャー"}, {"Act", "キビタキの空中採餌を観察する"}};
		trophy[(int)InventoryTrophy.BlueBirds] = new Hashtable{{"Title", "幸せの青い鳥"}, {"Act", "『瑠璃』色の鳥3種類を観察する"}};
		trophy[(int)InventoryTrophy.ThreeSingers] = new Hashtable{{"Title", "三鳴鳥のさえずり"}, {"Act", "三鳴鳥のさえずりを観察する"}};
		trophy[(int)InventoryTrophy.Cyanoptila_cyanomelana] = new Hashtable{{"Title", "幸せを呼ぶ歌声"}, {"Act", "オオルリのさえずりを聞く"}};
		trophy[(int)InventoryTrophy.Luscinia_akahige] = new Hashtable{{"Title", "馬のいななき"}, {"Act", "コマドリのさえずりを聞く"}};
		trophy[(int)InventoryTrophy.Cettia_diphone] = new Hashtable{{"Title", "春の訪れ"}, {"Act", "ウグイスのさえずりを聞く"}};
		trophy[(int)InventoryTrophy.Lanius] = new Hashtable{{"Title", "縄張りの宣言"}, {"Act", "モズの高鳴きを観察する"}};
		trophy[(int)InventoryTrophy.Lanius_Hunting] = new Hashtable{{"Title", "小さな猛禽"}, {"Act", "モズの狩りを観察する"}};
		trophy[(int)InventoryTrophy.Cuculus_poliocephalus] = new Hashtable{{"Title", "万葉の詩"}, {"Act", "ホトトギスのさえずりを聞く"}};
		trophy[(int)InventoryTrophy.Dendrocopos_kizuki] = new Hashtable{{"Title", "小さな木こり"}, {"Act", "コゲラのドラミングを観察する"}};
		trophy[(int)InventoryTrophy.Dendrocopos_major] = new Hashtable{{"Title", "山の木こり"}, {"Act", "アカゲラのドラミングを観察する"}};
		trophy[(int)InventoryTrophy.Picus_awokera] = new Hashtable{{"Title", "森の木こり"}, {"Act", "アオゲラのドラミングを観察する"}};
		trophy[(int)InventoryTrophy.Passer_rutilans] = new Hashtable{{"Title", "間違い探し"}, {"Act", "3羽以上のスズメの群れに、ニュウナイスズメのオスとメスが交じる"}};
		trophy[(int)InventoryTrophy.Pitta_nympha] = new Hashtable{{"Title", "さえずる妖精"}, {"Act", "ヤイロチョウのさえずりを聞く"}};
		trophy[(int)InventoryTrophy.Alcedo_atthis] = new Hashtable{{"Title", "小さな漁師"}, {"Act", "カワセミの狩猟を観察する"}};
		trophy[(int)InventoryTrophy.Halcyon_coromando] = new Hashtable{{"Title", "森の猟師"}, {"Act", "アカショウビンの狩猟を観察する"}};
		trophy[(int)InventoryTrophy.Eurystomus_orientalis] = new Hashtable{{"Title", "霊鳥の正体"}, {"Act", "樹上で鳴くブッポウソウを観察する"}};
		trophy[(int)InventoryTrophy.Terpsiphone_atrocaudata] = new Hashtable{{"Title", "三つの光"}, {"Act", "サンコウチョウのさえずりを聞く"}};
		trophy[(int)InventoryTrophy.Accipiter_gularis] = new Hashtable{{"Title", "頭上の恐怖"}, {"Act", "ツミの狩猟を観察する"}};
		trophy[(int)InventoryTrophy.Hirundo_rustica] = new Hashtable{{"Title", "疾風採餌"}, {"Act", "ツバメの空中採餌を観察する"}};
		trophy[(int)InventoryTrophy.Apus_pacificus] = new Hashtable{{"Title", "空中睡眠術"}, {"Act", "アマツバメの飛翔中の睡眠を観察する"}};
	}

	/// <summary>
	/// English counterpart with the same keys and the same set of indices as the Japanese table,
	/// including the "Type" entries on Watch10000 and AllBirds.
	/// </summary>
	private void SetTrophy_EN(){
		trophy[(int)InventoryTrophy.Watch1] = new Hashtable{{"Title", "The First Bird"}, {"Act", "Watch a bird."}};
		trophy[(int)InventoryTrophy.Watch1000] = new Hashtable{{"Title", "The Friend of Birds"}, {"Act", "Watch 500 birds."}};
		trophy[(int)InventoryTrophy.Watch10000] = new Hashtable{{"Type", "BirdCount"}, {"Title", "The Birdwatcher"}, {"Act", "Watch 2000 Birds"}};
		trophy[(int)InventoryTrophy.WatchMax] = new Hashtable{{"Title", "The Bird Otaku"}, {"Act", "Watch 5000 birds."}};
		trophy[(int)InventoryTrophy.OneBirdMax] = new Hashtable{{"Title", "The Bird Stalker"}, {"Act", "Watch 500 birds in any one of the birds."}};
		trophy[(int)InventoryTrophy.AllBirds] = new Hashtable{{"Type", "BirdUnlock"}, {"Title", "The Master of Birding"}, {"Act", "Watch all kinds of birds."}};
		trophy[(int)InventoryTrophy.Trophy20] = new Hashtable{{"Title", "The Fieldworker"}, {"Act", "Achieve the 20 records."}};
		trophy[(int)InventoryTrophy.AllTrophyAchieve] = new Hashtable{{"Title", "The Legend of ToriWatch"}, {"Act", "Achieve all records."}};
		trophy[(int)InventoryTrophy.Passer_montanus] = new Hashtable{{"Title", "Sparrows Spawned Tree"}, {"Act", "Observe four Tree Sparrows on the branches."}};
		trophy[(int)InventoryTrophy.Sturnus_cineraceus] = new Hashtable{{"Title", "The Starling Surge"}, {"Act", "Observe a flock of four Gray Starlings."}};
		trophy[(int)InventoryTrophy.Passer_and_Sturnus] = new Hashtable{{"Title", "The Friendship in Hamlet"}, {"Act", "A flock of six Tree Sparrows and Gray Starlings."}};
		trophy[(int)InventoryTrophy.Hypsipetes_amaurotis] = new Hashtable{{"Title", "A Scream in the Yard"}, {"Act", "Hear the call of Brown-eared bulbul."}};
		trophy[(int)InventoryTrophy.Zosterops_japonicus] = new Hashtable{{"Title", "The Grooming White-eye"}, {"Act", "Two Japanese White-eyes sit next to each other on branch."}};
		trophy[(int)InventoryTrophy.Troglodytes_troglodytes] = new Hashtable{{"Title", "The King's Courtship"}, {"Act", "Hear song of the Eurasian Wren."}};
		trophy[(int)InventoryTrophy.Poecile] = new Hashtable{{"Title", "The Tits Meeting"}, {"Act", "Observe a flock contains 3 birds of at least 2 species : the Willow Tit, the Japanese Tit, and the Varied Tit."}};
		trophy[(int)InventoryTrophy.Motacilla] = new Hashtable{{"Title", "The Wagging Encounter"}, {"Act", "All birds on the ground are the White Wagtail, the Gray Wagtail, and the Japanese Wagtail."}};
		trophy[(int)InventoryTrophy.Alauda_arvensis] = new Hashtable{{"Title", "The Territory Guard"}, {"Act", "Observe the ascending skylark."}};
		trophy[(int)InventoryTrophy.Emberiza] = new Hashtable{{"Title", "The Red-White Song Match"}, {"Act", "The Chestnut-eared Bunting and the Meadow Bunting sing at the same time."}};
		trophy[(int)InventoryTrophy.Pyrrhula_pyrrhula] = new Hashtable{{"Title", "The fluting bird"}, {"Act", "Hear song of the Common Bullfinch."}};
		trophy[(int)InventoryTrophy.Aegithalos_caudatus] = new Hashtable{{"Title", "The Flying Fluff-ball"}, {"Act", "Observe hover-foraging by the Long-tailed Tit."}};
		trophy[(int)InventoryTrophy.Feeding_Party] = new Hashtable{{"Title", "The Party of small birds"}, {"Act", "Observe a flock contains 6 birds of at least 3 species of the Tits, the Japanese white-eye, and the Eurasian Nuthatch."}};
		trophy[(int)InventoryTrophy.Cyanopica_cyanus] = new Hashtable{{"Title", "The Noisy Aristocrat"}, {"Act", "Observe calling of the Azure-winged Magpie."}};
		trophy[(int)InventoryTrophy.Sitta_europaea] = new Hashtable{{"Title", "The Trunk Tumbler"}, {"Act", "Observe the Eurasian Nuthatch on the tree trunk headfirst."}};
		trophy[(int)InventoryTrophy.Turdus_chrysolaus] = new Hashtable{{"Title", "The Music from Bush"}, {"Act", "Observe song of the Brown-headed Thrush in the bush."}};
		trophy[(int)InventoryTrophy.Monticola_solitarius] = new Hashtable{{"Title", "The Music from Cliff"}, {"Act", "Observe song of the Blue Rock Thrush on the rock."}};
		trophy[(int)InventoryTrophy.Regulus_regulus] = new Hashtable{{"Title", "The Aerial Assalut"}, {"Act", "Observe hover-foraging by the Goldcrest."}};
		trophy[(int)InventoryTrophy.Ficedula_narcissina] = new Hashtable{{"Title", "The Flycatcher"}, {"Act", "Observe foraging flight by the Narcissus Flycatcher."}};
		trophy[(int)InventoryTrophy.BlueBirds] = new Hashtable{{"Title", "Bluebirds of Happiness"}, {"Act", "Observe three \"CYAN\" Flycatchers."}};
		trophy[(int)InventoryTrophy.ThreeSingers] = new Hashtable{{"Title", "The Trio"}, {"Act", "Hear the beautiful song of the three major songbird in Japan."}};
		trophy[(int)InventoryTrophy.Cyanoptila_cyanomelana] = new Hashtable{{"Title", "Call the Happiness"}, {"Act", "Hear the song of the Blue-and-white Flycatcher."}};
		trophy[(int)InventoryTrophy.Luscinia_akahige] = new Hashtable{{"Title", "The Neigh"}, {"Act", "Hear the call of the Japanese Robin."}};
		trophy[(int)InventoryTrophy.Cettia_diphone] = new Hashtable{{"Title", "Japanese Spring"}, {"Act", "Hear the warbling of the Japanese Bush Warbler."}};
		trophy[(int)InventoryTrophy.Lanius] = new Hashtable{{"Title", "The Territory Declaration"}, {"Act", "Observe the harsh call of the shrike on perch."}};
		trophy[(int)InventoryTrophy.Lanius_Hunting] = new Hashtable{{"Title", "The Little Raptor"}, {"Act", "Observe the preying of the shrike."}};
		trophy[(int)InventoryTrophy.Cuculus_poliocephalus] = new Hashtable{{"Title", "The Manyō Song"}, {"Act", "Hear the song of the Lesser Cuckoo."}};
		trophy[(int)InventoryTrophy.Dendrocopos_kizuki] = new Hashtable{{"Title", "The Little Lumberjack"}, {"Act", "Observe the drumming of the Japanese Pygmy Woodpecker."}};
		trophy[(int)InventoryTrophy.Dendrocopos_major] = new Hashtable{{"Title", "The Mountain Lumberjack"}, {"Act", "Observe the drumming of the Great Spotted Woodpecker"}};
		trophy[(int)InventoryTrophy.Picus_awokera] = new Hashtable{{"Title", "The Forest Lumberjack"}, {"Act", "Observe the drumming of the Japanese Green Woodpecker"}};
		trophy[(int)InventoryTrophy.Passer_rutilans] = new Hashtable{{"Title", "Spot the Difference"}, {"Act", "Observe a pair of Russet Sparrow in a flock of three Tree Sparrows."}};
		trophy[(int)InventoryTrophy.Pitta_nympha] = new Hashtable{{"Title", "The Tweeting Fairy"}, {"Act", "Hear song of the Fairy Pitta."}};
		trophy[(int)InventoryTrophy.Alcedo_atthis] = new Hashtable{{"Title", "The Small Fisher"}, {"Act", "Observe hunting by the Common Kingfisher."}};
		trophy[(int)InventoryTrophy.Halcyon_coromando] = new Hashtable{{"Title", "The Hunter in Forest"}, {"Act", "Observe hunting by the Ruddy Kingfisher."}};
		trophy[(int)InventoryTrophy.Eurystomus_orientalis] = new Hashtable{{"Title", "The Sacred Bird?"}, {"Act", "Observe the Oriental Dollarbird singing on the branch."}};
		trophy[(int)InventoryTrophy.Terpsiphone_atrocaudata] = new Hashtable{{"Title", "The Three Lights"}, {"Act", "Hear song of the Japanese Paradise Flycatcher."}};
		trophy[(int)InventoryTrophy.Accipiter_gularis] = new Hashtable{{"Title", "The Overhead Fear"}, {"Act", "Observe preying by the Japanese Sparrowhawk."}};
		trophy[(int)InventoryTrophy.Hirundo_rustica] = new Hashtable{{"Title", "The Swift Swallowing"}, {"Act", "Observe the foraging by the Barn Swallow."}};
		trophy[(int)InventoryTrophy.Apus_pacificus] = new Hashtable{{"Title", "Aerial Sleeping Method"}, {"Act", "Observe the Pacific Swift's sleeping in flight."}};
	}

}
