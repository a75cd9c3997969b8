/*
 * Builds the browsable bird book and runs the detail popup and the feed-tray selection panels.
 * createBirdBook is a coroutine that fills one page per eight species with thumbnails, labels and
 * page indicator buttons, yielding between steps; it also records each species' feeds in birdFeed,
 * which checkUncapturedBirdFeed reads later. OnClick clones a clicked thumbnail into the detail
 * panel and OnCloseDetail removes it, with ViewState moving between "Detail" and "Book" to block
 * repeat clicks. The feed flow runs from OnOpenFeed (gate each feed button by cost) through
 * OnSetFeed (store the tray choice and total the cost) or OnCloseFeed, and the unlock popup runs
 * from feedUnlockInfo through FeedUnlockPanelShowed to OnCloseFeedUnlock.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ViewController : MonoBehaviour
{
	// Creates the birdbook used to browse collected and uncollected species.
	public virtual IEnumerator createBirdBook()
	{
		loadingIcon.SetActive(true);
		birdBook.SetActive(true);


		// pageNum indexes bookPages and indicateButtons; y counts rows across the whole book, two
		// birds to a row, and the row within a page is y - pageNum * 4.
		int pageNum = 0;
		int y = 0;
		int birdKindCount = birds.Length;
		// Entry 0 of birds is skipped, so birdKindCount - 1 species are shown, eight to a page.
		// For example, a length of 17 gives 16 / 8 = 2 pages, and a length of 18 gives ceil(2.125)
		// = 3 pages.
		int bookPageCount = (int)Mathf.Ceil ((birdKindCount - 1) / 8.0F);

		// Indexed by i - 1, so it must hold at least birdKindCount - 1 entries; it only keeps each
		// thumbnail's Body object for the texture swap below.
		GameObject[] birdBodys = new GameObject[bi.birdInventory.Length];
		for (int i = 1; i < birdKindCount; i++)
		{
			// True for i = 1, 9, 17 and so on, the first slot of each page, so a new page and its
			// indicator are created once per eight birds.
			if (i % 8 == 1) {

				// Yielding a frame before each page spreads the instantiation work over several
				// frames instead of building the whole book in one.
				yield return null;

				// Disabled active state of last page.
				if (pageNum > 0) bookPages[pageNum-1].SetActive(false);
				
				// Create BookPage by Resource Loaded.
				bookPages[pageNum] = (GameObject)Instantiate(Resources.Load("GUI/BookPage"),Vector3.zero, Quaternion.identity);

				// Get Button Event.
				UIButtonMessage buttonEvent = (UIButtonMessage) bookPages[pageNum].transform.GetComponent(typeof(UIButtonMessage));
				// Button messages from the page go to the birdBook object.
				buttonEvent.target = birdBook;

				// Set Book Page Position.
				bookPages[pageNum].transform.parent = birdBookGrid.transform;
				bookPages[pageNum].transform.localScale = new Vector3(1, 1, 1);
				bookPages[pageNum].transform.localPosition = new Vector3();
				bookPages[pageNum].transform.localPosition = new Vector3(
					bookPages[pageNum].transform.localPosition.x,
					bookPages[pageNum].transform.localPosition.y,
					0);
					
				// Set Book Page Name.
				bookPages[pageNum].name = "BookPage_" + pageNum;

				// Create Indicator Button by Resource Loaded.
				indicateButtons[pageNum] = (GameObject)Instantiate(Resources.Load("GUI/IndicateButton"), Vector3.zero, Quaternion.identity);

				// Set Indicate Page Label.
				UILabel pageLabel = (UILabel) indicateButtons[pageNum].transform.GetComponentInChildren(typeof(UILabel));
				pageLabel.text = (pageNum + 1).ToString();

				// Get Indicator Button Event.
				UIButtonMessage indicateEvent = (UIButtonMessage)indicateButtons[pageNum].transform.GetComponent(typeof(UIButtonMessage));
				indicateEvent.target = birdBookGrid;

				// Set Indicator Position.
				indicateButtons[pageNum].transform.parent = indicator.transform;
				indicateButtons[pageNum].transform.localScale = new Vector3(1, 1, 1);
				indicateButtons[pageNum].transform.localPosition = new Vector3();
				// Indicators sit 35 units apart along x, and the next line zeroes z.
				indicateButtons[pageNum].transform.localPosition = new Vector3(35*pageNum, 0, 0);
				indicateButtons[pageNum].transform.localPosition = new Vector3(
					indicateButtons[pageNum].transform.localPosition.x,
					indicateButtons[pageNum].transform.localPosition.y,
					0);

				// Set Indicator Name.
				indicateButtons[pageNum].name = "Indicate_" + pageNum;

				// Inactive current Indicator Button.
				if(onSwipe.getCurrentPage() == pageNum + 1) ((BoxCollider)indicateButtons[pageNum].GetComponent(typeof(BoxCollider))).enabled = false;
			}

			// Set Posion of Indicator.
			indicator.transform.localPosition = new Vector3((-35) * bookPageCount / 2 + 17.5F, 295, 0);

			// Send Indicator Button Array to OnSwipe Class.
			onSwipe.setIndicateButtons(indicateButtons);

			// Create Bird BG Sprite by Resource Loaded.
			GameObject bg = (GameObject)Instantiate(Resources.Load("GUI/BirdThumbBG"), Vector3.zero, Quaternion.identity);
			bg.transform.parent = bookPages[pageNum].transform;
			bg.transform.localScale = new Vector3(64, 25, 0);
			// i % 2 * 160 groups as (i % 2) * 160, so odd i goes to x = -80 (left) and even i to x
			// = 80 (right). Rows step 130 down from 190. Example: i = 3 comes after y was raised
			// at i = 2, giving row 1 at (-80, 60); i = 9 has pageNum 1 and y 4, giving row 0 on
			// the new page.
			bg.transform.localPosition = new Vector3(80 - i % 2 * 160, 190 - ((y - pageNum * 4) * 130), 0);
				
			// Create Bird Thumnail.
			GameObject birdThumb = null;
			BirdStatus birdStatus;
			try {
				// A null prefab slot falls back to preloadBirds[1]. Any exception in this block
				// instead rebuilds the prefab from Resources, using the same path scheme as
				// getBirdResourcePath.
				if(preloadBirds[i-1] != null)birdThumb = (GameObject)Instantiate(preloadBirds[i-1], Vector3.zero, Quaternion.identity);
				else birdThumb = (GameObject)Instantiate(preloadBirds[1], Vector3.zero, Quaternion.identity);
				birdStatus = (BirdStatus)birdThumb.transform.GetComponent(typeof(BirdStatus)); 
				// Removing the CharacterController and, if present, the BirdController leaves a
				// display-only copy that is positioned by hand below.
				Destroy(birdThumb.GetComponent(typeof(CharacterController)));
				if(birdThumb.GetComponent(typeof(BirdController))!=null) Destroy(birdThumb.GetComponent(typeof(BirdController)));
			} catch (System.Exception ignored){
				// The name is split on underscores and its first two parts form the folder. For
				// example, "A_B_C" loads "Birds/A_B/A_B_C"; a name with fewer than two parts
				// throws here.
				string[] selectBirdString = preloadBirds[i-1].name.Split("_"[0]);
				string selectBirdType = selectBirdString[0] + "_" + selectBirdString[1];
				birdThumb = (GameObject)Instantiate(Resources.Load("Birds/" + selectBirdType + "/" + preloadBirds[i-1].name), Vector3.zero, Quaternion.identity);
				birdStatus = (BirdStatus)birdThumb.transform.GetComponent(typeof(BirdStatus)); 
				Destroy(birdThumb.GetComponent(typeof(CharacterController)));
				if(birdThumb.GetComponent(typeof(BirdController))!=null) Destroy(birdThumb.GetComponent(typeof(BirdController)));
				Debug.Log("Error: " + ignored.Message);
			}
		
			// birdFeed[i - 1] keeps this species' feed list for checkUncapturedBirdFeed.
			birdFeed[i-1] = birdStatus.getFeeds();

			Component[] bodys = birdThumb.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
			// Looks for a child named "Body"; if there are several, the last one found wins. One
			// must exist, because the next lines and the blackout branch dereference it.
			for (int c = 0; c < bodys.Length; c++) if (((SkinnedMeshRenderer)bodys[c]).gameObject.name=="Body") birdBodys[i-1] = ((SkinnedMeshRenderer)bodys[c]).gameObject;
			// Only the root and the Body object are moved to layer 16; other children keep their
			// layer.
			birdThumb.layer = 16;
			birdBodys[i-1].layer = 16;
			// Set Bird Tag to BirdBookBird.
			birdThumb.tag = "BirdBookBird";
			// Set Bird Name as Bird Type.
			birdThumb.name = birdStatus.birdType.ToString();

			// Set Bird Thumnail Position.
			birdThumb.transform.parent = bookPages[pageNum].transform;
			birdThumb.transform.localScale = new Vector3(50, 50, 50);
			birdThumb.transform.localEulerAngles = new Vector3(5, 240, 10);
			// Uses the same formula as the background's position, so the thumbnail sits 5 units
			// above its background and 80 units nearer in z. birdBookPos keeps that spot.
			Vector3 bgPos = (new Vector3(80 - i % 2 * 160, 190 - ((y - pageNum * 4) * 130), 0));
			birdThumb.transform.localPosition = new Vector3(bgPos.x, bgPos.y + 5, -80);
			birdStatus.birdBookPos = new Vector3(bgPos.x, bgPos.y + 5, -80);

			// Create Bird Label by Resource Loaded.
			GameObject label = (GameObject)Instantiate(Resources.Load("GUI/BirdLabel"), Vector3.zero, Quaternion.identity);
			UILabel labelText = (UILabel)label.transform.GetComponent(typeof(UILabel));
			label.transform.parent = bookPages[pageNum].transform;
			label.transform.localScale = new Vector3(14, 14, 0);
			label.transform.localPosition = bgPos + new Vector3(0, -17, -80);
			label.name = "Label_"+birdThumb.name;

			// Animation Setting.
			birdThumb.animation.Play("Idle");

			//New Icon.
			GameObject newIcon = (GameObject)Instantiate(Resources.Load("GUI/IconNew"), Vector3.zero, Quaternion.identity);
			newIcon.transform.parent = birdThumb.transform;
			newIcon.transform.localScale = new Vector3(0.86f, 0.54f, 0);
			// Placed in world space, offset 0.1 right and up and 0.15 nearer than the bird; it
			// starts hidden and only known, flagged birds show it.
			newIcon.transform.position = new Vector3(birdThumb.transform.position.x+0.1f, birdThumb.transform.position.y+0.1f, birdThumb.transform.position.z-0.15f);
			newIcon.name = "New";
			newIcon.SetActive(false);

			// Set Bird Collider.
			SphereCollider collider = (SphereCollider)birdThumb.AddComponent(typeof(SphereCollider));
			collider.isTrigger = true;
			collider.radius= 1;

			// Set Bird Button Event.
			UIButtonMessage onClick = (UIButtonMessage)birdThumb.AddComponent(typeof(UIButtonMessage));
			// Clicking the thumbnail sends OnClick to this controller with the thumbnail as the
			// argument.
			onClick.target = gameObject;
			onClick.functionName = "OnClick";
			

			// Check the bird name should display in the Thumb Label, but unread birds not display.
			if(birds[i]> 1) {
				if(language == 0) labelText.text = birdStatus.birdName;
				else labelText.text = birdStatus.engName;
				if(birds[i] == 2) newIcon.SetActive(true);
			} else {
				// If the bird was not found yet, set Collider not active.
				collider.enabled = false;
				birdTexture[i] = (Texture2D)birdBodys[i-1].renderer.material.mainTexture;
				if(blackTexture == null)blackTexture = (Texture2D)Instantiate(Resources.Load("Birds/blackout"));
				birdBodys[i-1].renderer.material.mainTexture = blackTexture;
				labelText.text = "?????";
			}

			// Incline the thumnail of bird position per BookPage.
			if (i % 2 == 0) y++;

			// Turn to next page.
			if (i % 8 == 0) pageNum++;

			yield return null;
		}

		// Set Book Page Positions
		for(int page = 0; page < bookPageCount; page++){
			// Each page after the first was deactivated while the next one was built, so this
			// turns all of them back on and lays them out one screen width apart horizontally for
			// swiping.
			bookPages[page].SetActive(true);
			bookPages[page].transform.localPosition = new Vector3(Screen.width * page, 0, 0);
			yield return null;
		}

		// Set bookCreation to false.
		bookCreation = false;

		birdBodys = null;

		yield return null;
	}



	// Destroy BirdBook
	public virtual IEnumerator destroyBirdBook()
	{
		// Only resets the grid scale and hides the book; the pages and thumbnails stay in place
		// for the next opening.
		birdBookGrid.transform.localScale = new Vector3(1, 1, 1);
		birdBook.SetActive(false);

		yield return null;
	}

	/// <summary>
	/// Ignores clicks during a page swipe or while a detail is already open, then shows a copy of
	/// the clicked thumbnail with its text fields, feed list and voice button state.
	/// </summary>
	public virtual void OnClick( GameObject obj )
	{

		// Check the Button was pressed while swiping page.
		if(((OnSwipe)birdBookGrid.GetComponent(typeof(OnSwipe))).isSwipe || ViewState == "Detail") return;

		// Disable UI Event.
		ViewState = "Detail";

		// Get the Selected Bird Name.
		gameObject.SendMessage("PlayOkeySE");
		// getCurrentPage is 1-based, hence the - 1 when indexing bookPages.
		int currentPage = onSwipe.getCurrentPage();
		UILabel[] birdLabels = bookPages[currentPage-1].transform.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in birdLabels) label.enabled = false;
		indicator.SetActive(false);
		bird = (GameObject) Instantiate(obj, Vector3.zero, Quaternion.identity);
		bird.transform.parent = detailPanel.transform;

		
		// Both the book thumbnail and its copy carry the "New" child added by createBirdBook;
		// hiding both clears the marker once the bird has been viewed.
		GameObject oldIcon = obj.transform.FindChild("New").gameObject;
		oldIcon.SetActive(false);
		GameObject newIcon = bird.transform.FindChild("New").gameObject;
		newIcon.SetActive(false);

		// Show the Detail UI.
		detailPanel.SetActive(true);
		addPanelScaleTween(detailPanel);

		// Get the bird detail from BirdDetail class.
		BirdStatus target = (BirdStatus)bird.transform.GetComponent(typeof(BirdStatus));
		// obj.name is the bird type string assigned in createBirdBook, and it is the key for the
		// detail lookup.
		Hashtable detailData = birdDetail.Detail(obj.name);

		// This one type gets its own thumbnail component, and btc is set to null; every other type
		// gets a BirdThumbController stored in btc.
		if(target.birdType == InventoryBird.Apus_pacificus_C) {
			btc = null;
			bird.AddComponent(typeof(Thumb_Apus_pacificus));
		}
		else btc = (BirdThumbController) bird.AddComponent(typeof(BirdThumbController));

		print(birdDetailName.transform.localScale);

		// Print Bird Detail.
		birdDetailName.text = (string) detailData["Name"];
		birdDetailSci.text = (string) detailData["Sci"];
		birdDetailExp.text = (string) detailData["Exp"];

		// Only the x scale of the name label changes, to 24 for language 0 and 22 otherwise; y and
		// z keep their values.
		if(language == 0) {
			int nameLabelScale = 24;
			Vector3 nameScale = birdDetailName.transform.localScale;
			nameScale.x = nameLabelScale;
			birdDetailName.transform.localScale = nameScale;
		}
		else {
			int nameLabelScale = 22;
			Vector3 nameScale = birdDetailName.transform.localScale;
			nameScale.x = nameLabelScale;
			birdDetailName.transform.localScale = nameScale;
		}
		birdDetailSeason.text = getSeasonText(target.season);
		birdDetailRare.spriteName = "icon_rare_" + target.rareLevel.ToString();
		birdDetailRare.MakePixelPerfect();

		// The watch count is read from bi.birdCount using the bird type's integer value as the
		// index.
		birdDetailWatch.text = bi.birdCount[(int)target.birdType].ToString();
		birdDetailWP.text = target.wp.ToString();
		string text = string.Empty;


		// Feed names are joined with " + ". For example, NUTS and INSECT in English give "Nuts +
		// Insects".
		for(int i = 0; i < target.feeds.Length ; i++) {
			text += getFeedName(target.feeds[i]);
			if(i < target.feeds.Length-1) text += " + ";
		}
		// These three scientific names get one more item appended, in the current language, after
		// the joined feed list.
		if(target.sciName == "Lanius bucephalus" || target.sciName == "Lanius cristatus" ||target.sciName == "Accipiter gularis") {
			if(language == 0) text += ", 小鳥";
			else text += ", Bird";
		}

		birdDetailFeed.text = text;

		// Mark the bird as checked.
		bi.birdChecked(target.birdType);

		// If a trophy fails to parse, birdSE keeps the previous value (the default on the first
		// pass). The loop stops at the first trophy whose sound is marked 1, leaving the button
		// shown; an empty trophy list leaves the button as the previous detail left it.
		PlayedSE birdSE = default(PlayedSE);
		for(int i = 0 ; i < target.trophies.Length; i++) {
			try{
			birdSE = (PlayedSE)System.Enum.Parse(typeof(PlayedSE), target.trophies[i].ToString());
			} catch(System.Exception e) {
				print(e.Message);
			}
			if(trophyController.playedSEInventory[(int)birdSE] == 1) {
				birdVoiceButton.collider.enabled = true;
				birdVoiceButton.SetActive(true);
				break;
			} else {
				birdVoiceButton.collider.enabled = false;
				birdVoiceButton.SetActive(false);
			}
		}
		
		// For this species, tutorial state 1 forces the voice button on whatever the trophies say.
		if(target.birdType == InventoryBird.Passer_montanus_C && gameController.getTutorial() == 1) {
			birdVoiceButton.collider.enabled = true;
			birdVoiceButton.SetActive(true);
		}
	}

	// EditorInterface.
	public virtual void DetailPanelShowed() {

	}

	/// <summary>
	/// Any season outside the three named cases falls through to the last label of the chosen
	/// language.
	/// </summary>
	public virtual string getSeasonText(Seasons s) {

		if(language == 0) {
			switch(s) {
			case Seasons.YEARLY: return "[留鳥]";
			case Seasons.SUMMER: return "[夏鳥]";
			case Seasons.WINTER: return "[冬鳥]";
			}
			return "[迷鳥・旅鳥]";
		} else {
			switch(s) {
			case Seasons.YEARLY: return "[RB]";
			case Seasons.SUMMER: return "[MB]";
			case Seasons.WINTER: return "[WV]";
			}
			return "[AV/PV]";
		}
	}

	/// <summary>
	/// Any feed not listed falls through to the catch-all text of the chosen language.
	/// </summary>
	public virtual string getFeedName(InventoryFeed feed) {
		if(language == 0) {
			switch(feed) {
				case InventoryFeed.BREAD_CRUMB: return "パンくず";
				case InventoryFeed.NUTS: return "木の実";
				case InventoryFeed.GRAIN: return "穀物";
				case InventoryFeed.WORM: return "イモムシ";
				case InventoryFeed.INSECT: return "昆虫";
				case InventoryFeed.SMALL_FISH: return "魚介類";
				case InventoryFeed.BIRD_CAKE: return "材料2つ以上";
			}
			return "なんでも食べる";
		} else {
			switch(feed) {
				case InventoryFeed.BREAD_CRUMB: return "Crumbs";
				case InventoryFeed.NUTS: return "Nuts";
				case InventoryFeed.GRAIN: return "Grain";
				case InventoryFeed.WORM: return "Worms";
				case InventoryFeed.INSECT: return "Insects";
				case InventoryFeed.SMALL_FISH: return "Fish";
				case InventoryFeed.BIRD_CAKE: return "More than two materials";
			}
			return "Eat anything";
		}
	}

	/// <summary>
	/// Turns the page labels and indicator back on, destroys the detail copy and returns to the
	/// "Book" state, while keeping Time.timeScale at 0.
	/// </summary>
	public virtual void OnCloseDetail() {

		int currentPage = onSwipe.getCurrentPage();
		UILabel[] birdLabels = bookPages[currentPage-1].transform.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in birdLabels) label.enabled = true;
		indicator.SetActive(true);
		
		Time.timeScale = 0;
		
		ViewState = "Book";
		Destroy(bird);
		bird = null;
		detailPanel.SetActive(false);
		
	}

	// Return the bird prefab path as string.
	public virtual string getBirdResourcePath(string birdName) {
		// Same scheme as the fallback in createBirdBook: "A_B_C" becomes "Birds/A_B/A_B_C", and
		// fewer than two underscore parts throws.
		string[] selectBirdString = birdName.Split("_"[0]);
		string selectBirdType = selectBirdString[0] + "_" + selectBirdString[1];
		return "Birds/" + selectBirdType + "/" + birdName;
	}

	// Opens the feeding panel.
	public virtual void OnOpenFeed( GameObject e ) {
		// Returns early if the panel is already open; otherwise it pauses time and records the
		// clicked tray slot for OnSetFeed.
		if(feedPanel.active == true)return;
		Time.timeScale = 0;
		ViewState = "Feed";
		feedPanel.SetActive(true);
		selectFeedSlot = e;
		
		int tray = 0;
		// An unknown slot name prints an error and keeps tray 0.
		switch(selectFeedSlot.name) {
			case "Feed01Button": tray = 0; break;
			case "Feed02Button": tray = 1; break;
			case "Feed03Button": tray = 2; break;
			default: print("Error"); break;
		}
		int trayCost;
		// trayCost is the cost of the feed now on this tray; it is subtracted below because
		// choosing another feed replaces it.
		if(feedOnTray[tray]!=null)trayCost = ((FeedStatus)feedPanel.transform.FindChild(feedOnTray[tray].name).GetComponent(typeof(FeedStatus))).cost;
		else trayCost = 0;

		// Disable UI Event.
		enabledButtons(false);

		// Move the Panel.
		addPanelPositionTween(feedPanel, new Vector3(-Screen.width/2, 0, -1.5F), new Vector3(0, 0, -1.5F));

		// The loop below assumes feeds[i] and the i-th InventoryFeed value refer to the same feed;
		// index 0 is skipped here and shown through the "EMPTY" child above it.
		InventoryFeed[] feedDatas = (InventoryFeed[])System.Enum.GetValues(typeof(InventoryFeed));

		// Get Watching Point.
		int wp = ((GameController)gameObject.GetComponent(typeof(GameController))).getWatchPoint();

		// Check which feeding materials do you have.
		Transform type = feedPanel.transform.FindChild("EMPTY");
		UISprite sprite = (UISprite)type.FindChild("Background").GetComponent(typeof(UISprite));
		if(language == 0) sprite.spriteName = "feed_" + "EMPTY";
		else sprite.spriteName = "feed_" + "EMPTY" + "_eng";

		// Each owned feed (count above 0) has its lock sprite hidden and its collider enabled,
		// then is switched off again if it cannot be paid for.
		for(int i = 1; i < feeds.Length; i++) {
			
			type = feedPanel.transform.FindChild(((InventoryFeed)feedDatas[i]).ToString());
			
			// Changes the background of the panel.
			if(type != null){
				UISprite feedSprite = (UISprite)type.FindChild("Background").GetComponent(typeof(UISprite));
				if(language == 0) feedSprite.spriteName = "feed_" + type.name;
				else feedSprite.spriteName = "feed_" + type.name + "_eng";
				print(feedSprite.spriteName);
			}

			if(feeds[i] > 0) {								
				UIButton button = (UIButton)type.GetComponent(typeof(UIButton));
				BoxCollider collider = (BoxCollider)type.GetComponent(typeof(BoxCollider));
				UISprite unlock = (UISprite)type.FindChild("FeedLock").GetComponent(typeof(UISprite));
				unlock.enabled = false;

				collider.enabled = true;

				// Update the button display.
				button.enabled = false;
				button.enabled = true;
				
				// Check is possible to pay.
				UILabel label = (UILabel)feedDialogPanel.transform.FindChild("Cost").GetComponent(typeof(UILabel));
				// The Cost label holds the total for all trays. This tray's current cost is
				// subtracted because picking a new feed replaces it. Example: total 30, tray 10,
				// feed cost 25, wp 40 gives 25 + 30 - 10 = 45 > 40, so the button is disabled; a
				// feed costing 0 is never disabled.
				int current = UnityBuiltins.parseInt(label.text);
				int cost = ((FeedStatus)type.gameObject.GetComponent(typeof(FeedStatus))).cost;
				if(cost + current - trayCost > wp && cost > 0) {
					collider.enabled = false;								
					// Update the button display.
					button.enabled = false;
					button.enabled = true;
				}
			}
		}

		// Turn on the center button collider.
		if(selectFeedSlot.name == "Feed01Button") empty.enabled = false;
		else empty.enabled = true;
		
		// Update the button display.
		empty.gameObject.SetActive(false);
		empty.gameObject.SetActive(true);

		// Hides the FeedDialog.
		feedDialogPanel.SetActive(false);
	}
	
	// EditorInterface.
	public virtual void FeedPanelShowed() {
	}

	/// <summary>
	/// Closes the panel without changing any tray and returns to the feed dialog.
	/// </summary>
	public virtual void OnCloseFeed() {
		feedPanel.SetActive(false);
		feedDialogPanel.SetActive(true);
		ViewState = "FeedDialog";
	}


	/// <summary>
	/// The feed string picks the icon sprite ("feed_" plus the name, plus "_eng" for other
	/// languages) and a message; BUSH, ROCK, VAT and MICROPHONE have their own text and every other
	/// name gets the generic material text.
	/// </summary>
	public virtual void feedUnlockInfo(string feed) {

		// Disable UI Event.
		Time.timeScale = 0;
		feedUnlockPanel.SetActive(true);

		GameObject type = feedUnlockPanel.transform.FindChild("FeedIcon").gameObject;
		UISprite sprite = (UISprite) type.GetComponent(typeof(UISprite));

		UILabel title = (UILabel)feedUnlockPanel.transform.FindChild("Title").GetComponent(typeof(UILabel));
		UILabel label = (UILabel)feedUnlockPanel.transform.FindChild("Label").GetComponent(typeof(UILabel));

		if(language == 0) {
			sprite.spriteName = "feed_" + feed;
			title.text = "手に入れました";
			switch(feed) {
				case "BUSH":
					label.text = "上限が5羽になりました";
					break;
				case "ROCK":
					label.text = "上限が6羽になりました";
					break;
				case "VAT":
					label.text = "トレイが3つになりました";
					break;
				case "MICROPHONE":
					label.text = "材料選択で効果があります";
					break;
				default:
					label.text = "調合パネルで使用できます";
					break;
			}
		}
		else {
			sprite.spriteName = "feed_" + feed + "_eng";
			title.text = "UNLOCKED";
			switch(feed) {
				case "BUSH":
					label.text = "Max bird count is now 5.";
					break;
				case "ROCK":
					label.text = "Max bird count is now 6.";
					break;
				case "VAT":
					label.text = "Third tray was unlocked.";
					break;
				case "MICROPHONE":
					label.text = "Useful on material selection.";
					break;
				default:
					label.text = "New material was unlocked.";
					break;
			}
		}
		// Unlock the material and open popup panel.
		addPanelScaleTween(feedUnlockPanel);
	}

	/// <summary>
	/// Runs once the popup's scale tween ends: saves data, enables the OK button and removes the
	/// tween component so it cannot play again.
	/// </summary>
	public virtual void FeedUnlockPanelShowed( TweenScale tween )
	{	
		ViewState = "FeedUnlock";

		// Save the Option setting.
		StartCoroutine(ssc.DataSave());

		// Enable Button Collider.
		((BoxCollider) tween.transform.FindChild("OkButton").GetComponent(typeof(BoxCollider))).enabled = true;

		// Destroy this Tween.
		Destroy(tween);
		
	}

	/// <summary>
	/// Time resumes and the state returns to "Game" only when the item shop is closed; with the
	/// shop open the state becomes "Shop" and timeScale is left untouched.
	/// </summary>
	public virtual void OnCloseFeedUnlock() {

		// Enable UI Event.
		if(!itemShopPanel.active) {
			Time.timeScale = 1;
			ViewState = "Game";
		} else ViewState = "Shop";

		feedUnlockPanel.SetActive(false);
	}
	
	/// <summary>
	/// Puts the chosen feed on the tray recorded by OnOpenFeed, totals the cost of all trays and
	/// enables OK only if the total is within the watch points.
	/// </summary>
	public virtual void OnSetFeed( GameObject e ) {

		// Show the FeedDialog.
		feedDialogPanel.SetActive(true);

		// Differentiated prefab name.
		string spriteName = null;
		if(language == 0) spriteName = "feed_" + e.name;
		else spriteName = "feed_" + e.name + "_eng";

		// Set the icons on the buttons at the FeedPanel visible.
		int index;
		// Any slot name other than the first two maps to tray 2.
		if(selectFeedSlot.name == "Feed01Button") index = 0;
		else if(selectFeedSlot.name == "Feed02Button") index = 1;
		else index = 2;
		UISprite sprite = (UISprite)feedDialogButtons[index].transform.FindChild("Background").GetComponent(typeof(UISprite));
		sprite.spriteName = spriteName;
		
		if(e.name != "EMPTY")feedOnTray[index] = e;
		else feedOnTray[index] = null;

		// Get the sum of material.
		int cost = 0;
		// Any filled tray enables OK here, but the check against wp below sets its final state,
		// even when every tray is empty.
		for(int i = 0; i < feedOnTray.Length ; i++) {
			if(feedOnTray[i]!=null) {
				((BoxCollider) feedDialogPanel.transform.FindChild("OkButton").GetComponent(typeof(BoxCollider))).enabled = true;
				cost += ((FeedStatus)feedOnTray[i].GetComponent(typeof(FeedStatus))).cost;	
			}
		}
		UILabel label = (UILabel)feedDialogPanel.transform.FindChild("Cost").GetComponent(typeof(UILabel));
		label.text = cost+"";		

		// Hide the FeedPanel.
		feedPanel.SetActive(false);

		// Enable CheckButton if current feed materials cost is under watchPoints.
		int wp = ((GameController)gameObject.GetComponent(typeof(GameController))).getWatchPoint();
		BoxCollider checkButton = (BoxCollider)feedDialogPanel.transform.FindChild("OkButton").GetComponent(typeof(BoxCollider));
		if (cost > wp) {
			checkButton.enabled = false;
		}
		else {
			checkButton.enabled = true;		
			
			// In microphone mode a hint line reports whether checkUncapturedBirdFeed finds a
			// matching bird.
			if(microphone){
				if(language == 0) {
					if (checkUncapturedBirdFeed()) 		((UILabel)feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "[FFCC33]聞いたことのないさえずりが聞こえる!";
					else 								((UILabel)feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "知らない鳥の声は聞こえてこない…";
				}
				else {
					if (checkUncapturedBirdFeed()) 		((UILabel)feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "[FFCC33]I can hear tweets I've never heard!";
					else 								((UILabel)feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "There are no unknown tweets…";
				}
				feedInfoPanel.SetActive(true);
			}
			
		}

		// Update the button display.
		checkButton.gameObject.SetActive(false);
		checkButton.gameObject.SetActive(true);
		
	}

	// Check can be displayed bird for microphone.
	public virtual bool checkUncapturedBirdFeed () {

		// Start from 1, because if I start from 0.
		// 0 is RandomBird.
		for(int i = 1; i < bi.birdInventory.Length - extraBirdNum; i++) {
			// Entry 0 is skipped, and so are the last extraBirdNum entries; only birds whose
			// inventory entry is 1 are tested.
			if(bi.birdInventory[i] == 1) {
			
				// Get Birds Feed Comination Array.
				string[] feedArray = (string[])birdFeed[i-1].ToBuiltin(typeof(string));
				
				// Get the number of match feed.
				int match = 0;
				// Check Feed On Trays is equal that birds feed array.
				bool[] check = new bool[3];
				// Each tray can match only one feed entry, tracked in check, so duplicates need
				// separate trays. Example: the list [NUTS, NUTS] matches trays NUTS, NUTS, null,
				// but not a single NUTS tray (match 1 < 2). An empty feed list never returns true.
				for(int j = 0; j < feedArray.Length; j++) {
					for(int k = 0;k < feedOnTray.Length; k++) {
						if(feedOnTray[k] == null) continue;
						if((feedArray[j] == feedOnTray[k].name) && (check[k] == false)) {
							check[k] = true;
							match++;
							break;
						}
					}				
					// check match count is equal to feedArray size.
					if(match >= feedArray.Length) return true;
				}
			}
		}
		// No bird's whole feed list is covered by the current trays.
		return false;
	}

}
