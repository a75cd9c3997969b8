/*
 * Runs the game view's modal screens: an auto-watch session that draws birds by current feed and
 * spawn rate, the item shop, the trophy list with its achievement popup, the wallpaper and the
 * bird book. Entering a screen sets Time.timeScale to 0 and fills or refreshes NGUI rows, and
 * OnCloseAutoWatch sets it back to 1 for the watch session. createItemTable and createTrophyTable
 * build itemRows and trophyRows. setItemTable and setTrophyTable must run after them to apply
 * lock, purchase and achievement states. ViewState holds back the achievement popup until the view
 * reads "Game".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class ViewController : MonoBehaviour {


	/// <summary>
	/// Returns at once when the feed gauge is not positive; otherwise it calls setFeedCount with
	/// -0.02*diff before anything else. The first maxBird birds drawn are spawned into the scene,
	/// and the rest become thumbnails in autoWatchPanel, two per row. Every drawn bird adds its wp
	/// and a total count, one bird per frame.
	/// </summary>
	public IEnumerator AutoWatcher () {
		GameObject row = null;
		Transform bg = null;
		float feedGageCount = gameController.getFeedCount();

		if(feedGageCount > 0){
			gameController.setFeedCount(-0.02f * diff);
		}else{
			yield break;
		}
		// The world pauses during the session, but the coroutine still advances, because yield
		// return null waits a frame and not scaled time.
		Time.timeScale = 0;

		ViewState = "AutoWatch";
		GameObject[] autoWatchedBird = null;
		enabledButtons(false);

		int watchPoint = 0;
		int maxBird = PlayerPrefs.GetInt("maxBird"); //誰も写ってない部分を含むので最大まで撮影できるバードの数を保存しておく
		// Example: when diff/100 gives 2 and the gauge holds 350, 2 * 3.5 = 7 birds.
		int watchCount = Mathf.FloorToInt((diff/100) * (feedGageCount/100));

		// Any count of maxBird+10 or more is clamped to maxBird+10, so at most ten thumbnails go
		// past the scene birds.
		if(watchCount > maxBird+9){ //最大枚数を10枚までで定義
			watchCount = maxBird + 10;
		}

		UnityScript.Lang.Array arrUnlock = new UnityScript.Lang.Array();
		UnityScript.Lang.Array arrPre = new UnityScript.Lang.Array();

		// Index 0 is skipped. For each owned bird type i its prefab is preloadBirds[i-1], so
		// preloads holds only unlocked prefabs, in bird-type order.
		for(int unlock = 1;unlock < (int)InventoryBird.COUNT_NUM_BIRDS;unlock++){
			if(birds[unlock]>0){ //とりあえずフラグで
				arrUnlock.Push(unlock);
				arrPre.Push(preloadBirds[unlock-1]);
			}
		}

		InventoryBird[] unlockedBirds = (InventoryBird[])arrUnlock.ToBuiltin(typeof(InventoryBird));
		GameObject[] preloads = (GameObject[])arrPre.ToBuiltin(typeof(GameObject));

		string[] currentFeed = gameController.getCurrentFeed();

		int p = 0;
		for(int w = 0;w < watchCount;w++){
			int cnt = 0;
			int rnd;
			BirdStatus status;
			// Draws random unlocked prefabs until one passes both the feed test and its spawn-rate
			// roll; every failure increments cnt.
			while(true){ //ゴミを2種類必ずいるようにする
                // After six failed draws preloads[0] is used without further tests, which bounds
                // the loop.
                if(cnt > 5){ //5回エサ判定を外したらゴミを出す
                        rnd = 0;
                        break;
				}
                rnd = UnityEngine.Random.Range(0,preloads.Length);
				GameObject testLoad = preloads[rnd];
		        status = (BirdStatus)testLoad.transform.GetComponent(typeof(BirdStatus));	
					
				string[] feeds = status.getFeeds();
                int feedCount = gameController.getCurrentFeedLength();
				float feedBonus = 0;
                int hit = -1;
				// Scores how many of the bird's listed feeds are among the current feeds.
				// DEBUG_ACTION, or BIRD_CAKE with at least two feeds set, makes the score 1 and
				// ends the scan. hit stops one current-feed slot from matching twice in a row:
				// feeds {A,A} against current {A} score 1, while {A,B} against {A,B} score 2.
				for(int f = 0;f < feeds.Length;f++){
                	if(feeds[f] == "DEBUG_ACTION"){
                    	feedBonus = 1;
                        break;
					}
                    if(feeds[f] == "BIRD_CAKE" && feedCount >= 2){
                    	feedBonus = 1;
                        break;
					}
					for(int c = 0;c < currentFeed.Length;c++){
						if(feeds[f] == currentFeed[c] && c != hit){
						++feedBonus;
						hit = c;
						break;
						}
					}
				}

				// The bird qualifies only when its score reaches the number of feeds it lists; a
				// score of 1 against two listed feeds retries.
				if(feedBonus < feeds.Length){
					cnt++;
                	continue;
				}

				float spawnChance = UnityEngine.Random.Range(0.0f,1.0f);
                float rate = status.getSpawnRate(birdFactory.getBirdsList());

                // A zero rate always fails. Otherwise spawnChance is uniform in [0,1], so the bird
                // is accepted with probability equal to rate.
                if(rate == 0){
                    cnt++;
                }else if(rate > spawnChance){
                    break;
				}else{
                    cnt++;
                }
			}

			GameObject birdThumb = Instantiate(preloads[rnd],Vector3.zero,Quaternion.identity) as GameObject;
			status = (BirdStatus)birdThumb.transform.GetComponent(typeof(BirdStatus));
			GameObject body = null;

			// Keeps the last child skinned mesh named "Body"; the thumbnail branch below relayers
			// it and may black it out.
			foreach(SkinnedMeshRenderer mesh in birdThumb.GetComponentsInChildren(typeof(SkinnedMeshRenderer))){
				if(mesh.gameObject.name == "Body"){
					body = mesh.gameObject;
				}
			}

			// Integer Random.Range excludes its maximum, so scene birds land at whole-number x
			// -3..2, y 2..4, z -1..3. Birds whose value in bi is under 2 are set unknown.
			if(w < maxBird){ //6方向から
					birdThumb.transform.position = new Vector3(UnityEngine.Random.Range(-3,3),UnityEngine.Random.Range(2,5),UnityEngine.Random.Range(-1,4));
                    birdFactory.spawnBirds(birdThumb);

					if(bi.getBirdValue(status.birdType) < 2){
                            status.setUnknown();
                    }
				}else{
					// p counts only thumbnails, so pos alternates 0,1 and a new AutoWatchRow is
					// made on each even p. row and bg carry over to the next iteration for slot 1.
					int pos = p%2;

					if(p%2 == 0){
					row = Instantiate(Resources.Load("GUI/AutoWatchRow"), Vector3.zero, Quaternion.identity) as GameObject;
					row.transform.parent = autoWatchGrid.transform;
					row.transform.localScale = new Vector3(1,1,1);
					}

					// Layer 16 is set on both the root and Body. Removing CharacterController and
					// any BirdController leaves the thumbnail with only its Idle animation.
					birdThumb.layer = 16;
					body.layer = 16;
					birdThumb.transform.parent = autoWatchPanel.transform;
					birdThumb.transform.localScale = new Vector3(50,50,50);
					birdThumb.transform.localEulerAngles = new Vector3(5,240,10);
					birdThumb.animation.Play("Idle");

					Destroy(birdThumb.GetComponent(typeof(CharacterController)));
					if(birdThumb.GetComponent(typeof(BirdController))){
						Destroy(birdThumb.GetComponent(typeof(BirdController)));
					}
							
					foreach(Transform t in row.transform){
						if(t.name == "BirdPoint_"+pos){
						((UILabel)t.GetComponent(typeof(UILabel))).text = status.wp.ToString();
						}else if(t.name == "BirdBG_"+pos){
						bg = t;
						}
					}
					// The name shows only when birds[type] is above 1; otherwise the label reads
					// "?????" and Body gets blackTexture.
					if(birds[(int)status.birdType] > 1){
					if(language == 0){
					((UILabel)row.transform.FindChild("BirdName_"+pos).GetComponent(typeof(UILabel))).text = status.birdName;
					}else{
					((UILabel)row.transform.FindChild("BirdName_"+pos).GetComponent(typeof(UILabel))).text = status.engName;
					}
					}else{
					((UILabel)row.transform.FindChild("BirdName_"+pos).GetComponent(typeof(UILabel))).text = "?????";
					body.renderer.material.mainTexture = blackTexture;
					}
				birdThumb.transform.parent = row.transform;
				// Puts the model at its slot background's x and y, with z -80.
				birdThumb.transform.localPosition = new Vector3(bg.localPosition.x,bg.localPosition.y,-80);
                p++;
				}

				// On the last draw, an odd thumbnail count leaves slot 1 of the final row empty,
				// so its parts are hidden. When watchCount is below maxBird the difference is
				// negative and C# % gives 0 or -1, never 1, so a null row is never reached here.
				if(w == watchCount-1 && (watchCount - maxBird) % 2 == 1){ //画像を置いていなければ空白を消す
					foreach(Transform t in row.transform){
						if(t.name == "BirdBG_1" || t.name == "BirdName_1" || t.name == "BirdPoint_1" || t.name == "WP_1" || t.name == "Background_1"){
							t.gameObject.SetActive(false);
						}
					}
				}
			// Runs for scene birds and thumbnails alike.
			gameController.setWatchPoint(status.wp);
			gameController.countUpTotalBird(1,status.birdType);
			yield return null;
			}

		// With no thumbnails there is nothing to show, so the session closes at once.
		if(watchCount > maxBird){
			autoWatchPanel.SetActive(true);
		}else{
			OnCloseAutoWatch();
		}
		yield return null;
	}

	/// <summary>
	/// Undoes AutoWatcher's buttons, ViewState and timeScale. The panel is destroyed, not hidden.
	/// </summary>
	public void OnCloseAutoWatch () {
		enabledButtons(true);
		Destroy(autoWatchPanel);
	 	ViewState = "Game";
		Time.timeScale = 1;
		UpdateInfo();
	 	CheckWallpaper();
	}

	/// <summary>
	/// Assumes createItemTable already built itemRows; only row states are refreshed here.
	/// </summary>
	public IEnumerator EnterItemShop () {
		Time.timeScale = 0;
		clickedPanel.SetActive(false);
		itemShopPanel.SetActive(true);
		yield return StartCoroutine(setItemTable());
	}

	/// <summary>
	/// Builds one row per item for InventoryItem 1..items.Length-1; slot 0 of items gets no row.
	/// The headings take their sprite for the current language first.
	/// </summary>
	public IEnumerator createItemTable () {
		itemRows = new GameObject[items.Length - 1];
		Transform hFeed = default(Transform);
		Transform hItem = default(Transform);
		Transform hScenery = default(Transform);
		UISprite hSprite = default(UISprite);
 
		foreach(Transform title in itemShopPanel.transform){ //カテゴリヘッディングの読み込み
				if(title.name == "hFEED"){
				hFeed = title;
				hSprite = hFeed.GetComponent(typeof(UISprite)) as UISprite;
				if(language == 0){
					hSprite.spriteName = "heading_item_FEED";
				}else{
					hSprite.spriteName = "heading_item_FEED_eng";
				}
				}else if(title.name == "hITEM"){
				hItem = title;
				hSprite = hItem.GetComponent(typeof(UISprite)) as UISprite;
				if(language == 0){
					hSprite.spriteName = "heading-item-ITEM";
				}else{
					hSprite.spriteName = "heading-item-ITEM_eng";
				}
				}else if(title.name == "hSCENERY"){
				hScenery = title;
				hSprite = hScenery.GetComponent(typeof(UISprite)) as UISprite;
				if(language == 0){
					hSprite.spriteName = "heading-item-SCENERY";
				}else{
					hSprite.spriteName = "heading-item-SCENERY_eng";
				}
				}
		}
		
		// A heading moves into the grid each time the category differs from the previous item's,
		// just before that category's first row. If the first item's category equals
		// default(ItemCat), that category gets no heading.
		ItemCat currentCat = default(ItemCat);
		print(currentCat);
		
		for(int r = 0;r < itemRows.Length ;r++){
			Hashtable itemData = itemController.getItem((InventoryItem)(r+1));
			ItemCat cat = (ItemCat)itemData["Cat"];

			if(cat != currentCat){ //カテゴリヘッダの配置
				if(cat == ItemCat.FEED){
					hFeed.parent = itemShopGrid.transform;
					hFeed.gameObject.SetActive(true);
				}else if(cat == ItemCat.ITEM){
					hItem.parent = itemShopGrid.transform;
					hItem.gameObject.SetActive(true);
				}else if(cat == ItemCat.SCENERY){
					hScenery.parent = itemShopGrid.transform;
					hScenery.gameObject.SetActive(true);
				}
				currentCat = cat;
			}

			itemRows[r] = Instantiate(Resources.Load("GUI/ItemRow"), Vector3.zero, Quaternion.identity) as GameObject;
			itemRows[r].transform.parent = itemShopGrid.transform;
			itemRows[r].transform.localScale = new Vector3(1,1,1);
			
			foreach(Transform t in itemRows[r].transform){
				if(t.name == "ItemExp"){
					((UILabel)t.GetComponent(typeof(UILabel))).text = ((string)itemData["Exp"]);
				}else if(t.name == "ItemCost"){
					((UILabel)t.GetComponent(typeof(UILabel))).text = itemData["Cost"].ToString();
				}else if(t.name == "ItemIcon"){
					// The row name becomes the item type string; the icon sprite and purchaseItem
					// both read it back.
					itemRows[r].name = itemData["Type"].ToString(); //アイテムNoを名称にして利用
					((UISprite)t.GetComponent(typeof(UISprite))).spriteName = "item_"+itemRows[r].name;
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Puts each row in one of three states from items[t+1]: 0 locked, 1 purchasable, 2 bought. The
	/// collider and lock icon are switched off first, so only the matching branch turns them on.
	/// </summary>
	public IEnumerator setItemTable() {
		int currentWP = gameController.getWatchPoint();

		for(int t = 0;t < itemRows.Length;t++){
			GameObject row = itemRows[t];
			Hashtable itemData = itemController.getItem((InventoryItem)(t+1));
			Transform button = row.transform.Find("PurchaseButton");
			UISprite lockIcon = row.transform.Find("LockIcon").GetComponent(typeof(UISprite)) as UISprite;
			BoxCollider collider = button.GetComponent(typeof(BoxCollider)) as BoxCollider;
			collider.enabled = false;
			lockIcon.enabled = false;

			Transform help = row.transform.Find("HelpButton"); //情報ウィンドウの表示に関して処理
			// The help button shows, with its message target and text set, whenever Dtl is not the
			// empty string.
			if(!object.Equals(itemData["Dtl"], string.Empty)){ //詳細メッセージがあれば
				((UIButtonMessage)help.GetComponent(typeof(UIButtonMessage))).target = gameObject;  //ボタンメッセージのターゲットをセット
				((ItemHelpMessage)help.GetComponent(typeof(ItemHelpMessage))).SetItemHelp((string)itemData["Dtl"]); //アイテムの詳細メッセージを渡しておく
				help.gameObject.SetActive(true); //ボタンを表示
			}else{
				help.gameObject.SetActive(false);
			}

			if(items[t+1] == 0){ //0が見えていない場合、登場（見えてない場合）
				lockIcon.enabled = true;
				help.gameObject.SetActive(false);
			}else if(items[t+1] == 1){ //1が購入せずアンロック状態、2が購入済みを表現フラグで
				((UIButtonMessage)button.GetComponent(typeof(UIButtonMessage))).target = gameObject; 
				var cost = (int)itemData["Cost"];
				// An unlocked item is clickable only when WP covers its cost; with WP 120 and cost
				// 150 the collider stays off.
				if(currentWP >= cost){ //WPが足りない場合の処理FALSE
					collider.enabled = true;
				}
            }else if(items[t+1] == 2){ //購入済み
				(button.GetComponent(typeof(UIButton)) as UIButton).disabledColor = new Color32(255,255,255,255);
				UISprite sprite = button.GetComponentInChildren(typeof(UISprite)) as UISprite;
				sprite.spriteName = "btn_bought";
			}
			row.SetActive(false);
			row.SetActive(true); //UILabel消えるバグ対処
			yield return null;
		}
		yield return null;
	}

	/// <summary>
	/// e is the purchase button, and its parent row's name is the item type set in createItemTable.
	/// The cost is parsed back from the ItemCost label, so int.Parse throws on non-integer text,
	/// and setWatchPoint receives the negated cost. Unlock checks run before the table refresh so
	/// new states appear.
	/// </summary>
	public void purchaseItem (GameObject e) {
		itemController.checkItem(e.transform.parent.name);
		string balance = ((UILabel)e.transform.parent.FindChild("ItemCost").GetComponent(typeof(UILabel))).text;
		gameController.setWatchPoint(-int.Parse(balance));
		trophyController.checkItemUnlock();
		((UnlockContnroller)this.gameObject.GetComponent(typeof(UnlockContnroller))).birdUnlockCheck();
		StartCoroutine(setItemTable());
	}

	/// <summary>
	/// Like EnterItemShop, this assumes trophyRows already exists.
	/// </summary>
	public IEnumerator EnterTrophy () {
		Time.timeScale = 0;
		clickedPanel.SetActive(false);
		trophyPanel.SetActive(true);
		yield return StartCoroutine(setTrophyTable());
	}

	/// <summary>
	/// Makes one placeholder row per trophy index 1..trophies.Length-1, numbered from 1, with title
	/// and act shown as "?????".
	/// </summary>
	public  IEnumerator createTrophyTable () {
		trophyRows = new GameObject[trophies.Length - 1];

		for(int r = 0;r < trophyRows.Length ;r++){
			trophyRows[r] = Instantiate(Resources.Load("GUI/TrophyRow"), Vector3.zero, Quaternion.identity) as GameObject;
			trophyRows[r].transform.parent = trophyGrid.transform;
			trophyRows[r].transform.localScale = new Vector3(1,1,1);

			foreach(Transform t in trophyRows[r].transform){
				if(t.name == "Num"){
					((UILabel)t.GetComponent(typeof(UILabel))).text = "No." + (r+1);
				}else if(t.name == "Title" || t.name == "Act"){
					((UILabel)t.GetComponent(typeof(UILabel))).text = "?????";
				}
			}
		}
	yield return null;
	}
	/// <summary>
	/// Row t finds its trophy through the name ti.trophyIndex[t]; Enum.Parse throws if that is not
	/// an InventoryTrophy member. Status 1 shows the title. Status 2 adds the act. Status 3 also
	/// adds the checkmark, social buttons and white background, and counts as achieved.
	/// </summary>
	public IEnumerator setTrophyTable () {
		int allTrophies = 0; //全トロフィーの数
		int achieved = 0; //達成済みのトロフィーの数

		for(int t = 0;t < trophyRows.Length;t++){
			GameObject row = trophyRows[t];
			int index = (int)Enum.Parse(typeof(InventoryTrophy), ti.trophyIndex[t]); //文字列でトロフィーの名前を取得して、そこから番号を探してindexにする
			Hashtable trophyData = trophyController.getTrophy((InventoryTrophy)index);

			if(trophies[index] == 1){ //クリアステータスであれば		
				UILabel textTitle = row.transform.FindChild("Title").GetComponent(typeof(UILabel)) as UILabel;
				textTitle.text = (string)trophyData["Title"];

			}else if(trophies[index] == 3){ //達成済みであれば			
				if(language == 0){ //言語によってcheck画像の処理を分ける
					row.transform.FindChild("Checked_JP").gameObject.SetActive(true);
				}else{
					row.transform.FindChild("Checked_EN").gameObject.SetActive(true);
				}

				GameObject fb = row.transform.FindChild("ButtonFacebook").gameObject; //3つのソーシャルボタンを表示させる
				GameObject tw = row.transform.FindChild("ButtonTwitter").gameObject;
				GameObject ln = row.transform.FindChild("ButtonLine").gameObject;
				fb.SetActive(true);
				tw.SetActive(true);
				ln.SetActive(true);

				((UIButtonMessage)fb.GetComponent(typeof(UIButtonMessage))).target = gameObject;//それぞれのターゲットを探す
				((UIButtonMessage)tw.GetComponent(typeof(UIButtonMessage))).target = gameObject;
				((UIButtonMessage)ln.GetComponent(typeof(UIButtonMessage))).target = gameObject;

				UISprite back = row.transform.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
				back.spriteName = "white_round_bg";

				achieved += 1;
			}

			if(trophies[index] > 1){ //クリア以上のステータスであれば情報をセット
				UILabel textTitle = row.transform.FindChild("Title").GetComponent(typeof(UILabel)) as UILabel;
				textTitle.text = (string)trophyData["Title"];
				UILabel textAct = row.transform.FindChild("Act").GetComponent(typeof(UILabel)) as UILabel;
				textAct.text = (string)trophyData["Act"];
			}
			// allTrophies counts every row, so the rate set after the loop is
			// floor(achieved/rows*100); 7 of 20 gives 35%.
			allTrophies += 1;
		}
		
		((UILabel)trophyCompRate.GetComponent(typeof(UILabel))).text = Mathf.FloorToInt(((float)achieved/(float)allTrophies) * 100) + "%";

		trophyPanel.SetActive(false);
		trophyPanel.SetActive(true); //レイアウトをこのタイミングでリロードさせる
		yield return null;
	}

	/// <summary>
	/// Starts a save, then waits while a popup is active or ViewState is not "Game". WaitForSeconds
	/// uses scaled time, so the five seconds pass only while timeScale is above zero. Other
	/// trophies are checked again at the end.
	/// </summary>
	public IEnumerator trophyAchieveInfo(InventoryTrophy trop){
		StartCoroutine(ssc.DataSave());
		while(trophyAchievePanel.activeInHierarchy || ViewState != "Game"){ //すでに表示されているか、ゲーム判定のウィンドウが開かれている時はしばらく待つ
			yield return null;
		}
		gameObject.SendMessage("PlayTrophyAchieveSE"); //SEとコメントを流す

		Hashtable trophy = trophyController.getTrophy(trop);
		trophyAchievePanel.SetActive(true);
		if(language == 0){
		trophyAchievePanelLabel.text = "観察記録："+trophy["Title"];
		}else{
		trophyAchievePanelLabel.text = "Achieved："+trophy["Title"];
		}
        	yield return new WaitForSeconds(5);
		trophyAchievePanel.SetActive(false);
		CheckWallpaper();
		trophyController.checkTrophyAchieve(); //期間内の他のトロフィークリアチェックは行う
	}

	/// <summary>
	/// The flag goes into both the field and PlayerPrefs so it lasts past this run. Time is paused
	/// and the complete button is shown.
	/// </summary>
	public void showWallpaper() {
		Time.timeScale = 0;
		wallpaper.SetActive(true);
		wallpaperShowed = 1;
		PlayerPrefs.SetInt("wallpaperShowed",1);
		completeButton.SetActive(true);
	}

	public IEnumerator EnterBook () {
		Time.timeScale = 0;
		clickedPanel.SetActive(false);
		delta = Time.deltaTime;
		
		// bookCreation selects a full build through createBirdBook or a refresh of existing pages
		// through activeBirdBook.
		if(bookCreation){
		print("+++++++++++++++++"); 
		yield return StartCoroutine(createBirdBook());
		}else{
		yield return StartCoroutine(activeBirdBook());
		}
		yield return null;
	}

	/// <summary>
	/// BookPage_8 stays hidden while getEnding() is 0, and its birds then count toward neither
	/// total. Only children tagged BirdBookBird are processed, and their names must parse as
	/// InventoryBird.
	/// </summary>
	public IEnumerator activeBirdBook () { //二度目以降の処理
		float allBirds = 0;
		float findBirds = 0;

		int pageCnt = 0;
	    foreach(Transform page in birdBookGrid.transform){
			pageCnt += 1;
			if(page.name == "BookPage_8" && gameController.getEnding() == 0){
			page.gameObject.SetActive(false);
			}else{
				print(page.name);
				page.gameObject.SetActive(true);
			foreach(Transform bird in page.transform){
				if(bird.tag != "BirdBookBird"){ //背景画像で起動しないように
					continue;
				}

      			InventoryBird index = (InventoryBird)Enum.Parse(typeof(InventoryBird), bird.name);
				// Birds whose inventory value is above 1 count as found. While Body still has the
				// blackout clone texture, the reveal runs: real texture, NEW marker, collider and
				// name label. The texture swap stops this from running again.
				if(bi.birdInventory[(int)index] > 1){ //レア度が１以上は公開
					Transform birdMesh = bird.FindChild("Body");
					if(birdMesh.renderer.material.mainTexture.name == "blackout(Clone)"){ //公開の初回セットがここ
						birdMesh.renderer.material.mainTexture = birdTexture[(int)index];
						bird.FindChild("New").gameObject.SetActive(true); //NEW基本IMGを有効にする
					((SphereCollider)bird.GetComponent(typeof(SphereCollider))).enabled = true; //有効にすることで初めてタッチ可能な野鳥に
					if(language == 0){
					((UILabel)page.FindChild("Label_"+bird.name).GetComponent(typeof(UILabel))).text = ((BirdStatus)bird.GetComponent(typeof(BirdStatus))).birdName; //ラベルの設置	
					}else{
					((UILabel)page.FindChild("Label_"+bird.name).GetComponent(typeof(UILabel))).text = ((BirdStatus)bird.GetComponent(typeof(BirdStatus))).engName; //ラベルの設置	
					}
					}
					findBirds += 1;
				}
				allBirds += 1;
			}
			}
		}
		// Example: 12 found of 40 gives floor(30.0) = 30%.
		print(findBirds+"/"+allBirds);
		((UILabel)bookCompRate.GetComponent(typeof(UILabel))).text = Mathf.FloorToInt((findBirds/allBirds) * 100) + "%";

		// Indicate_8 follows page 8. Before the ending it is hidden and the indicator sits at x
		// -125; after it, Indicate_8 is shown and the indicator moves to -140.
		foreach(Transform indicate in indicator.transform){ //インジケータの起動
			if(indicate.name != "Indicate_8"){ //最終ページ以外
				indicate.gameObject.SetActive(true);
			}else if(gameController.getEnding() == 0){
				indicator.transform.localPosition = new Vector3(-125,indicator.transform.localPosition.y,indicator.transform.localPosition.z);
				indicate.gameObject.SetActive(false);
			}else{ //バーを伸ばす
				indicator.transform.localPosition = new Vector3(-140,indicator.transform.localPosition.y,indicator.transform.localPosition.z);
				indicate.gameObject.SetActive(true);
			}
		}
		birdBookGrid.transform.localScale = new Vector3(1,1,1);
		birdBook.SetActive(true);
		yield return null;
	}
}
