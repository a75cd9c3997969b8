/*
 * Runs the modal dialogs and panels of the game view: the feed tray, the bird-capture popup, help,
 * item help, sharing and the wallpaper download. Opening a modal usually sets Time.timeScale to 0,
 * sets ViewState, and disables the main buttons through enabledButtons(false). The matching close
 * handler undoes all three. Feed choices are staged in feedOnTray while the dialog is open and are
 * only written to gameController by OnCalcFeed. Capture and name-label code share currentBirds and
 * nameLabels slot by slot, and panel tweens call back methods named after the panel plus "Showed".
 */
using System;
using Boo.Lang;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;


public partial class ViewController : MonoBehaviour
{
	/// <summary>
	/// Pauses the game and fills the feed dialog from gameController's current feed. Each slot's
	/// cost is added to a total, and the OK button is disabled when the total exceeds the held
	/// watch points. For example, costs 30 and 50 against 70 points give 80 &gt; 70, so OK is
	/// disabled. The loop indexes feedDialogButtons and feedOnTray by currentFeed.Length, so both
	/// must be at least that long.
	/// </summary>
	public virtual void OnActiveFeedDialog()
	{
		Time.timeScale = 0;
		ViewState = "FeedDialog";
		enabledButtons(false);
		feedDialogPanel.SetActive(true);
		int holding_wp = ((GameController) gameObject.GetComponent(typeof(GameController))).getWatchPoint();
		BoxCollider bc = (BoxCollider) feedDialogPanel.transform.FindChild("OkButton").GetComponent(typeof(BoxCollider));
		
		int sum;
		sum = 0;
		String[] currentFeed = gameController.getCurrentFeed();
		for (int i = 0; i < currentFeed.Length; ++i)
		{
			UISprite us = (UISprite) feedDialogButtons[i].transform.GetComponentInChildren(typeof(UISprite));
			int cost;
			// Empty and null both count as an empty slot. The feed name must match a child of
			// feedPanel carrying a FeedStatus, or FindChild returns null and the lookup fails.
			if ((currentFeed[i] != String.Empty) && (currentFeed[i] != null))
			{
				cost = ((FeedStatus) feedPanel.transform.FindChild(currentFeed[i]).GetComponent(typeof(FeedStatus))).cost;
				// Language 0 uses the base sprite names; any other value uses the "_eng" variants.
				if (this.language == 0)
					us.spriteName = "feed_"+currentFeed[i];
				else	
					us.spriteName = "feed_"+currentFeed[i]+"_eng";
					
				feedOnTray[i] = feedPanel.transform.FindChild(currentFeed[i]).gameObject;
			}
			else
			{
				// A slot showing the lock sprite keeps it, so locked slots never turn into empty
				// ones here.
				if (us.spriteName != "feed_lock")
				{
					if (this.language == 0)
						us.spriteName = "feed_EMPTY";
					else
						us.spriteName = "feed_EMPTY_eng";
				}
				feedOnTray[i] = null;
				cost = 0;
			}
			sum += cost;
		}
		((UILabel) feedDialogPanel.transform.FindChild("Cost").GetComponent(typeof(UILabel))).text = sum.ToString();
		if (sum > holding_wp)
		{
			bc.enabled = false;
		}
		else
		{
			bc.enabled = true;
			// The microphone hint only appears when the tray is affordable; its text depends on
			// checkUncapturedBirdFeed.
			if (microphone)
			{
				if (this.language == 0)
				{
					if (checkUncapturedBirdFeed())
						((UILabel) feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "[FFCC33]聞いたことのないさえずりが聞こえる!";
					else
						((UILabel) feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "知らない鳥の声は聞こえてこない…";
				}
				else
				{
					if (checkUncapturedBirdFeed())
						((UILabel) feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "[FFCC33]I can hear tweets I've never heard!";
					else
						((UILabel) feedInfoPanel.transform.FindChild("Label").GetComponent(typeof(UILabel))).text = "There are no unknown tweets…";
				}
				feedInfoPanel.SetActive(true);
			}
		}
		// Deactivating and reactivating the OK button re-runs the OnDisable/OnEnable callbacks of
		// its components after the collider change.
		bc.gameObject.SetActive(false);
		bc.gameObject.SetActive(true);
	}

	public virtual void OnShowFeedDialog()
	{
	}

	/// <summary>
	/// Cancels the feed dialog without touching gameController, so whatever was staged in
	/// feedOnTray is dropped.
	/// </summary>
	public virtual void OnCloseFeedDialog()
	{
		Time.timeScale = 1;
		ViewState = "Game";
		feedInfoPanel.SetActive(false);
		feedDialogPanel.SetActive(false);
		enabledButtons(true);
	}

	/// <summary>
	/// Commits the staged tray. Each filled slot is written to gameController with setCurrentFeed
	/// and charged through resetFeed with its cost. Each empty slot is cleared with null.
	/// countUpFeed then starts as a coroutine, after the slots are set.
	/// </summary>
	public virtual void OnCalcFeed()
	{
		feedInfoPanel.SetActive(false);
		feedDialogPanel.SetActive(false);
		Time.timeScale = 1;
		ViewState = "Game";
		for (int i = 0; i < feedOnTray.Length; ++i)
		{
			UISprite us = (UISprite) feedButton[i].transform.GetComponentInChildren(typeof(UISprite));
			if (feedOnTray[i] != null)
			{
				gameController.setCurrentFeed(i,feedOnTray[i].name);
				FeedStatus fs = (FeedStatus) feedOnTray[i].GetComponent(typeof(FeedStatus));
				gameController.resetFeed(fs.cost);
				us.spriteName = "feed_s_" + feedOnTray[i].name;
				feedButton[i].SetActive(false);
				feedButton[i].SetActive(true);
			}
			else
			{
				gameController.setCurrentFeed(i,null);
				// As in the dialog, a locked small-button sprite is left as it is.
				if (us.spriteName != "feed_s_lock")
				{
					us.spriteName = "feed_s_EMPTY";
					feedButton[i].SetActive(false);
					feedButton[i].SetActive(true);
				}
			}
		}
		StartCoroutine(gameController.countUpFeed());
		ViewState = "Game";
		enabledButtons(true);
	}

	/// <summary>
	/// Opens slot n in both the main feed buttons and the dialog buttons by enabling their
	/// colliders. Each button is then toggled off and on to refresh its components.
	/// </summary>
	public virtual void feedPalletUnlock(int n)
	{
		((BoxCollider) feedButton[n].GetComponent(typeof(BoxCollider))).enabled = true;
		feedButton[n].SetActive(false);
		feedButton[n].SetActive(true);
		((BoxCollider) feedDialogButtons[n].GetComponent(typeof(BoxCollider))).enabled = true;
		feedDialogButtons[n].SetActive(false);
		feedDialogButtons[n].SetActive(true);
	}

	/// <summary>
	/// Shows a newly captured bird on capturePanel. The passed bird is cloned, moved to layer 16
	/// together with its Body child, parented to the panel and posed, and the game is paused. The
	/// scale tween later calls CapturePanelShowed when the panel is named CapturePanel, which
	/// finishes the capture.
	/// </summary>
	public virtual void OnBirdCapture(GameObject bird, System.String birdName, System.String engName)
	{
		Time.timeScale = 0;
		bird = (GameObject) UnityEngine.Object.Instantiate(bird, Vector3.zero, Quaternion.identity);
		bird.layer = 16;
		bird.transform.FindChild("Body").gameObject.layer = 16;
		bird.tag = "BirdBookBird";
		bird.transform.parent = capturePanel.transform;
		bird.transform.localPosition = new Vector3(0, 0, -85);
		bird.transform.localScale = new Vector3(80, 80, 80);
		bird.transform.localEulerAngles = new Vector3(5, 240, 10);
		bird.animation.Play("Idle");
		capturePanel.SetActive(true);
		enabledButtons(false);
		addPanelScaleTween(capturePanel);
		BirdStatus birdData = (BirdStatus) bird.transform.GetComponent(typeof(BirdStatus));
		birdData.unlockTrophy();
		
		// For this bird type, blend shape 1 is set to full weight and shapes 0 and 2 to zero.
		if (birdData.birdType == InventoryBird.Apus_pacificus_C)
		{
			SkinnedMeshRenderer renderer = bird.GetComponentInChildren<SkinnedMeshRenderer>();
			renderer.SetBlendShapeWeight(0,0f);
			renderer.SetBlendShapeWeight(1,100f);
			renderer.SetBlendShapeWeight(2,0f);
		}

		UILabel text = (UILabel) capturePanel.GetComponentInChildren(typeof(UILabel));
		if (this.language == 0)
		{
			// These two names are replaced by half-width katakana forms before display.
			if (birdName == "ホオジロハクセキレイ ♀")
				birdName = "ﾎｵｼﾞﾛﾊｸｾｷﾚｲ ♀";
			else if (birdName == "ホオジロハクセキレイ ♂")
				birdName = "ﾎｵｼﾞﾛﾊｸｾｷﾚｲ ♂";
			text.text = birdName;
		}
		else
			text.text = engName;

		// Label refresh runs after unlockTrophy, so existing name labels can pick up a bird that
		// just became known.
		this.refreshLabelText();
	}

	/// <summary>
	/// Tween callback for the capture panel: it saves data, runs the unlock and trophy checks, and
	/// enables OK only once the panel has finished growing. Destroy(e) removes just the tween
	/// component, not the panel.
	/// </summary>
	public virtual void CapturePanelShowed(TweenScale e)
	{
		StartCoroutine(ssc.DataSave());
		ViewState = "Capture";
		UnlockContnroller unlock = (UnlockContnroller) gameObject.GetComponent(typeof(UnlockContnroller));
		unlock.birdUnlockCheck();
		trophyController.checkUnlockBirdTrophy();

		BoxCollider okButton = (BoxCollider) e.transform.FindChild("OkButton").GetComponent(typeof(BoxCollider));
		okButton.enabled = true;
		UnityEngine.Object.Destroy(e);
	}

	/// <summary>
	/// Rewrites the on-screen name label of every occupied slot whose bird type has a count above
	/// 1. Empty slots are skipped.
	/// </summary>
	public virtual void refreshLabelText()
	{
		for (int i = 0; i < currentBirds.Length; ++i)
		{
			if (currentBirds[i] == null)
				continue;
	
			BirdStatus birdData = (BirdStatus) currentBirds[i].GetComponent(typeof(BirdStatus));
			if (birds[(int) birdData.birdType] > 1)
			{
				String wp = birdData.wp.ToString();
				// Left-pads the watch points with "・" to six characters, so 350 becomes "・・・350"
				// and the label reads name + "・・・350WP".
				for (;wp.Length < 6; wp = "・" + wp) {}
				UILabel s = (UILabel) nameLabels[i].GetComponentInChildren(typeof(UILabel));
				if (this.language == 0)
					s.text = (birdData.birdName + wp + "WP");
				else
					s.text = (birdData.engName + wp + "WP");
				birdData.deleteUnknown();
			}
		}
	}

	/// <summary>
	/// Coroutine behind the capture OK button. It removes the displayed clone, then possibly runs
	/// the ending before the game resumes. timeScale stays 0 until the end, so the whole ending
	/// sequence runs while the game is paused.
	/// </summary>
	public virtual IEnumerator OnCloseBirdCapture(GameObject e)
	{
			UnityEngine.Object.Destroy(((BirdStatus) e.transform.parent.gameObject.GetComponentInChildren(typeof(BirdStatus))).gameObject);
			BoxCollider okButton = (BoxCollider) e.transform.parent.FindChild("OkButton").GetComponent(typeof(BoxCollider));
			okButton.enabled = false;
			capturePanel.SetActive(false);
			
			// The ending starts only when the AllBirds trophy is at 3 and the ending flag has not been set
			// yet.
			if (ti.trophyInventory[(int)InventoryTrophy.AllBirds] == 3 && gameController.getEnding() == 0)
			{
				StartCoroutine(
					((TutorialController) transform.GetComponent(typeof(TutorialController))).StartTutorial("Ending"));
				// Polls once per frame until the ending tutorial sets the ending flag. yield
				// return null advances per frame, so it still proceeds at timeScale 0.
				while (gameController.getEnding() == 0)
					yield return null;

				// The last extraBirdNum entries of preloadBirds receive their feed lists.
				// extraBirdNum is read before setExtraBirdNum(0) resets it, and this order is
				// required for the loop bounds.
				int exLength = preloadBirds.Length;
	
				for (int ex = exLength - extraBirdNum; ex < exLength; ++ex)
				{
					BirdStatus status = (BirdStatus) preloadBirds[ex].GetComponent(typeof(BirdStatus));
					birdFeed[ex] = status.getFeeds();
				}
	
				setExtraBirdNum(0);
				((OnSwipe) birdBookGrid.GetComponent(typeof(OnSwipe))).setMaxPage((int) Mathf.Ceil((birds.Length-1) / 8f));
				StartCoroutine(((SaveSettingController)gameObject.GetComponent(typeof(SaveSettingController))).DataSave());
			}

			enabledButtons(true);
			ViewState = "Game";
			Time.timeScale = 1;
	}

	/// <summary>
	/// Adds a name label for the bird just placed. The target slot si is the last filled index
	/// before the first null in birds; with A, B, null… it is 1. When no slot is null, si becomes
	/// 5, so six slots are assumed. An empty first slot would give -1.
	/// </summary>
	public virtual void BirdNameListUpdate(GameObject[] birds, GameObject bird)
	{
		currentBirds = birds;
		BirdStatus status = (BirdStatus) bird.GetComponent(typeof(BirdStatus));
		int i;
		int si= 0;
		for(i=0; i<currentBirds.Length; i++)
		{
			if(currentBirds[i] == null)
			{
				si = i - 1;
				break;
			}
			si = 5;
		}
		GameObject names = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("GUI/NameLabel"), Vector3.zero, Quaternion.identity);
		names.transform.parent = birdNameList.transform;
		names.transform.localPosition = new Vector3(0, nameLabelPos[si], -0.2f);
		names.transform.localScale = new Vector3(18, 18, 1f);
		names.name = "NameLabel" + si.ToString();
		nameLabels[si] = names;
		UILabel label = (UILabel)names.GetComponentInChildren(typeof(UILabel));
		String wp = status.wp.ToString();
		for (;wp.Length < 6; wp = "・" + wp) {}
		// Birds with a count of 1 or less appear as "?????" plus their padded watch points.
		if (this.birds[(int) status.birdType] > 1)
			if (this.language == 0)
				label.text = status.birdName + wp + "WP";
			else
				label.text = status.engName + wp + "WP";
		else
			label.text = "?????" + wp + "WP";
		// Shrinks the new label from 18 to 14 over 0.5 s, then calls the empty OnIntoView.
		TweenScale fs = (TweenScale)names.AddComponent(typeof(TweenScale));
		fs.method = UITweener.Method.Linear;
		fs.duration = 0.5f;
		fs.eventReceiver = gameObject;
		fs.callWhenFinished = "OnIntoView";
		fs.from = new Vector3 (18, 18, 1);
		fs.to   = new Vector3 (14, 14, 1);
	}

	public virtual void OnIntoView(TweenScale e)
	{
	}

	/// <summary>
	/// Closes gaps after birds leave. The label of every null slot is destroyed, and each later
	/// filled slot moves down one index, with its label renamed and tweened to nameLabelPos[i - 1].
	/// With A, null, C, label 1 is destroyed and C moves to slot 1. Callers must null the departed
	/// entries of currentBirds first.
	/// </summary>
	public virtual void updateBirdNameList(int index)
	{
		System.Boolean tweenFlag = false;
		int i;
		for(i=0; i<currentBirds.Length; i++)
		{
			if(currentBirds[i] == null)
			{
				UnityEngine.Object.Destroy(nameLabels[i]);
				tweenFlag = true;
				continue;
			}
			if(tweenFlag)
			{
				if(nameLabels[i] == null)
					continue;
				nameLabels[i].name = "NameLabel"+(i-1).ToString();
				TweenPosition tp = (TweenPosition) nameLabels[i].AddComponent(typeof(TweenPosition));
				tp.method = UITweener.Method.Linear;
				tp.duration = 0.3f;
				tp.from = nameLabels[i].transform.localPosition;
				tp.to = new Vector3(nameLabels[i].transform.localPosition.x, nameLabelPos[i - 1], nameLabels[i].transform.localPosition.z);
				nameLabels[i - 1] = nameLabels[i];
				nameLabels[i] = null;
				currentBirds[i - 1] = currentBirds[i];
				currentBirds[i] = null;
			}
		}
	}
	
	public virtual void OnUpdateList(TweenPosition e)
	{
	}
	
	/// <summary>
	/// Replaces any existing position tween on the panel with a 0.2 s move. When it finishes, it
	/// calls panel.name + "Showed" on this object.
	/// </summary>
	public virtual void addPanelPositionTween( GameObject panel, Vector3 fromPos, Vector3 toPos)
	{
		
		UnityEngine.Object.Destroy(panel.GetComponent(typeof(TweenPosition)));
		TweenPosition tween = (TweenPosition) panel.AddComponent(typeof(TweenPosition));
		tween.duration = 0.2f;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = panel.name + "Showed";
		tween.from = fromPos;
		tween.to = toPos;
	}

	/// <summary>
	/// Opens a panel by stretching its width from 0.1 to full over 0.1 s. Height and depth stay at
	/// 1, and the finished callback is panel.name + "Showed".
	/// </summary>
	public virtual void addPanelScaleTween(GameObject panel)
	{
		UnityEngine.Object.Destroy(panel.GetComponent(typeof(TweenScale)));
		TweenScale tween = (TweenScale) panel.AddComponent(typeof(TweenScale));
		tween.duration = 0.1f;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = panel.name + "Showed";
		tween.from = new Vector3(0.1f, 1, 1);
		tween.to = new Vector3(1, 1, 1);
	}

	public virtual IEnumerator EnterHelp()
	{
		helpPanel.SetActive(true);
		startPanel.SetActive(false);
		yield return null;
	}

	public virtual IEnumerator OnCloseHelp()
	{
		ViewState = ("START");
		helpPanel.SetActive(false);
		startPanel.SetActive(true);
		yield return null;
	}

	/// <summary>
	/// Searches the web for the text of the sibling BirdName label, appended to the query as it is.
	/// </summary>
	public virtual void OnGoogle(GameObject e)
	{
		UILabel text = (UILabel) e.transform.parent.FindChild("BirdName").GetComponent(typeof(UILabel));
		Application.OpenURL("http://www.google.co.jp/search?q=" + text.text);
	}

	/// <summary>
	/// Builds a share message from the share button's parent panel: trophy row, capture panel, bird
	/// detail or feed unlock. It then sends the message by the button's name. Each message starts
	/// with platform, and the Twitter post also gets hashtags. An unknown parent or button only
	/// prints "No Value!".
	/// </summary>
	public virtual void OnSNS(GameObject e)
	{
		System.String tweetMsg = null;
		UILabel text = null;
		System.String parentName = e.transform.parent.name;
		if (parentName == "TrophyRow(Clone)")
		{
			text = (UILabel) e.transform.parent.FindChild("Title").GetComponent(typeof(UILabel));
			tweetMsg = String.Format("{0}"
				      + "ゲーム【とりおっち】で" + "『"
				      + "{1}" + "』を"
				      + "達成しました。", platform, text.text);
		}
		else if (parentName == "CapturePanel")
		{
			text = (UILabel) capturePanel.GetComponentInChildren(typeof(UILabel));
			tweetMsg = String.Format("{0}"
				      + "ゲーム【とりおっち】で "
				      + "{1}" + " を"
				      + "観察しました。", platform, text.text);
		}
		else if (parentName == "DetailPanel")
		{
			text = (UILabel) e.transform.parent.FindChild("BirdName").GetComponent(typeof(UILabel));
			UILabel count = (UILabel) e.transform.parent.FindChild("Watch").GetComponent(typeof(UILabel));
			tweetMsg = String.Format("{0}"
				      + "ゲーム【とりおっち】で "
				      + "{1}" + " を"
				      + "{2}" + "羽"
				      + "観察しました。", platform, text.text, count.text);
		}
		else if (parentName == "FeedUnlockPanel")
		{
			// The feed name comes from the unlock icon's sprite name through getFeedItemName.
			GameObject go = feedUnlockPanel.transform.FindChild("FeedIcon").gameObject;
			UISprite us = (UISprite) go.GetComponent(typeof(UISprite));
			tweetMsg = String.Format("{0}"
						+ "ゲーム【とりおっち】で "
						+ "{1}" + " を"
						+ "手に入れました。", platform, getFeedItemName(us.spriteName));
		}
		else
			print("No Value!");

		System.String buttonName = e.name;
		
		if (buttonName == "ButtonTwitter")
			OnTwitter(tweetMsg + " #tori_watch #とりおっち ");
		else if (buttonName == "ButtonFacebook")
			OnFacebook(tweetMsg);
		else if (buttonName == "ButtonLine")
			OnLine(tweetMsg);
		else
			print("No Value!");
	}
	
	public virtual void OnLine(System.String txt)
	{
        // "%0D%0A" is a URL-encoded CR LF, which puts the link on its own line after the message.
        Application.OpenURL("line://msg/text/" + txt + "%0D%0A" + "http://www.birdgame.example/toriwatch/");
	}

	public virtual void OnTwitter(System.String txt)
	{
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, txt, "http://www.birdgame.example/toriwatch/");
	}

	public virtual void OnFacebook(System.String txt)
	{
		Application.OpenURL("https://m.facebook.com/sharer.php?u=http://www.birdgame.example/toriwatch&t=" + txt);
	}

	/// <summary>
	/// Maps a feed sprite name to its display name in the current language. Any key not listed,
	/// including null, falls through to the last default name.
	/// </summary>
	public virtual System.String getFeedItemName(System.String key)
	{
		String s;
		if (this.language == 0)
		{
			s = key == "feed_NUTS" ? "木の実" : key == "feed_INSECT" ? "昆虫" : key == "feed_GRAIN" ? "穀物" : key == "feed_WORM" ? "イモムシ" : key == "feed_SMALL_FISH" ? "魚介類" : key == "feed_BUSH" ? "草むら" : key == "feed_ROCK" ? "岩のオブジェ" : key == "feed_VAT" ? "調合トレイ" : key == "feed_MICROPHONE" ? "集音機" : "パンくず";
		}
		else
		{
			s = key == "feed_NUTS" ? "NUTS" : key == "feed_INSECT" ? "INSECTS" : key == "feed_GRAIN" ? "GRAIN" : key == "feed_WORM" ? "WORMS" : key == "feed_SMALL_FISH" ? "FISH" : key == "feed_BUSH" ? "BUSH" : key == "feed_ROCK" ? "ROCK" : key == "feed_VAT" ? "TRAY" : key == "feed_MICROPHONE" ? "DIRECTIONAL MIC" : "CRUMBS";
		}
		return s;
	}
	
    /// <summary>
    /// Locks the wallpaper screen's back button and the pressed button, shows a progress dialog,
    /// and waits for Downloader.Download to finish. It then shows the completion text and enables
    /// the dialog's OK button.
    /// </summary>
    public virtual IEnumerator DownloadWallpaper(GameObject e)
    {
        GameObject back = wallpaper.transform.FindChild("BackButton").gameObject;
        BoxCollider bb = (BoxCollider) back.GetComponent(typeof(BoxCollider));
        bb.enabled = false;
        BoxCollider bc = (BoxCollider) e.GetComponent(typeof(BoxCollider));
        bc.enabled = false;
        GameObject dialog = wallpaper.transform.FindChild("Dialog").gameObject;
        dialog.SetActive(true);
        UILabel dialogText = (UILabel) dialog.transform.GetComponentInChildren(typeof(UILabel));
        print(dialogText);
        dialogText.text = "ダウンロードしています";
        yield return StartCoroutine(Downloader.Download("http://www.birdgame.example/wallpaper.jpg"));
        print("End");
        dialogText.text = "ダウンロード完了\n/sdcard/com.example.toriwatch";
        GameObject okButton = dialog.transform.FindChild("okButton").gameObject;
        BoxCollider okBc = (BoxCollider) okButton.GetComponent(typeof(BoxCollider));
        okBc.enabled = true;
        okButton.SetActive(false);
        okButton.SetActive(true);
    }
	
    /// <summary>
    /// Hides the dialog, clears its text, and re-enables the back button and DownloadButton by
    /// name. This undoes DownloadWallpaper when the pressed button was DownloadButton.
    /// </summary>
    public virtual void OnCloseDownloadDialog(GameObject e)
    {
        UILabel dialogText = (UILabel) e.transform.parent.GetComponentInChildren(typeof(UILabel));
        dialogText.text = string.Empty;
        e.transform.parent.gameObject.SetActive(false);
        BoxCollider bb = (BoxCollider) wallpaper.transform.FindChild("BackButton").GetComponent(typeof(BoxCollider));
        bb.enabled = true;
        BoxCollider bc = (BoxCollider) wallpaper.transform.FindChild("DownloadButton").GetComponent(typeof(BoxCollider));
        bc.enabled = true;
    }
    
    public virtual void setUpdateExplain(System.Boolean b)
    {
    	this.updateExp = b;
    }
    
    /// <summary>
    /// Shows the update tutorial only when the flag is set. The flag is cleared and 120 is stored
    /// under "updateExp" in both cases, so the tutorial runs at most once per call sequence.
    /// </summary>
    public virtual void UpdateInfo()
    {
    	if(updateExp)
		{
			StartCoroutine(((TutorialController)transform.GetComponent(typeof(TutorialController))).StartTutorial("Update1.2.0"));
		}
		updateExp = false;
		PlayerPrefs.SetInt("updateExp", 120);
    }

	public virtual void OnOpenItemHelpPanel (GameObject button)
	{
		// The help text comes from the pressed button's own ItemHelpMessage component.
		itemHelpLabel.text = ((ItemHelpMessage)button.GetComponent(typeof(ItemHelpMessage))).GetItemHelp();
		itemHelpPanel.SetActive(true);
	}

	public virtual void OnCloseItemHelpPanel ()
	{
		itemHelpPanel.SetActive(false);
	}

	public virtual void OnPlayVoice()
	{
		// Does nothing when btc is null; otherwise btc's voice playback runs as a coroutine here.
		if (btc != null)
		{
			StartCoroutine(btc.OnPlayVoice());
		}
	}

	public virtual void Main()
	{
	}
}
