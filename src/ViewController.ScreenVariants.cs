/*
 * Runs several paused screens of the game view as coroutines: an automatic bird-watching pass, the
 * item shop, the trophy list and popup, and the bird book. activeAutoWatch spends feed to pick
 * birds that match the current feed, then spawns them into the world or lays them out in a
 * two-column result grid. The open* methods each set Time.timeScale to 0, swap the clicked panel
 * for their own panel, and wait for a table-building coroutine to finish. updateItemCost refreshes
 * shop rows one per frame, and trophyAchievedPop queues until the game screen is free before
 * showing its popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

public partial class ViewController : MonoBehaviour
{
    public IEnumerator activeAutoWatch()
    {
        var feedGageCount = gameController.getFeedCount();
        // With no feed left the coroutine ends before it pauses the game or changes ViewState.
        // Otherwise the feed gauge is reduced by diff * 0.02 before the count below is worked out,
        // but that count uses the gauge value read before the reduction.
        if (!(feedGageCount <= 0)) gameController.setFeedCount(this.diff * -0.02f); else yield break;
        Time.timeScale = 0f;
        ViewState = "AutoWatch";
        GameObject[] watchBirds = null;
        enabledButtons(false);
        var autoWatch = 0;
        var maxBirdCount = PlayerPrefs.GetInt("maxBird");
        // The bird count grows with both diff and how full the gauge was. For example, diff 500
        // and a gauge of 50 give 5 * 0.5 = 2.5, which floors to 2 birds.
        var autoWatchCount = Mathf.FloorToInt(this.diff / 100L * (feedGageCount / 100f));
        // A count of maxBirdCount + 10 or more is cut to exactly maxBirdCount + 10. That leaves
        // room for at most ten birds in the grid after the world slots are filled.
        if (autoWatchCount > (maxBirdCount + 9)) {
            autoWatchCount = maxBirdCount + 10;
        }
        var unlockedBirdList = new UnityScript.Lang.Array();
        var watchBirdsTmp = new UnityScript.Lang.Array();
        // Index 0 is skipped. preloadBirds is shifted by one, so bird i uses prefab i - 1, and
        // only birds with a nonzero inventory entry can be drawn.
        for (var i = 1; i < (int)InventoryBird.COUNT_NUM_BIRDS; i++) {
            if (birds[i] > 0) {
                unlockedBirdList.Push(i);
                watchBirdsTmp.Push(preloadBirds[i - 1]);
            }
        }
        var unlockedBirds = (InventoryBird[]) unlockedBirdList.ToBuiltin(typeof(InventoryBird));
        watchBirds = (GameObject[]) watchBirdsTmp.ToBuiltin(typeof(GameObject));
        var currentFeed = gameController.getCurrentFeed();
        var birdPositionCount = 0;
        GameObject grid = null;
        Transform birdBackground = null;
        for (; autoWatch < autoWatchCount; autoWatch++)
        {
            var rnd = default(int);
            // The loop makes up to six random draws and keeps the first bird that matches the feed
            // and passes its spawn roll. If all six fail, it falls back to the first unlocked
            // bird.
            for (var cnt = 0; ; ++cnt)
            {
				if (cnt > 5)
				{
					rnd = 0;
					break;
				}
				rnd = UnityEngine.Random.Range(0, watchBirds.Length);
                var watchingBirdSource = watchBirds[rnd];
                var bird = (BirdStatus) watchingBirdSource.transform.GetComponent(typeof(BirdStatus));
                var feeds = bird.getFeeds();
                var currentFeedLength = gameController.getCurrentFeedLength();
                
				{
					var count = 0.0f;
					// diffCheck holds the last feed slot that matched. This stops one slot from
					// matching two of the bird's feeds in a row.
					var diffCheck = -1;
					for (var birdFeedIndex = 0; birdFeedIndex < feeds.Length; birdFeedIndex++)
					{
						// DEBUG_ACTION, and BIRD_CAKE when at least two feeds are set, make count
						// exactly 1. Such a bird therefore only passes the check below when it
						// lists a single feed.
						if (feeds[birdFeedIndex] == "DEBUG_ACTION") {
							count = 1;
							break;
						}

						if (feeds[birdFeedIndex] == "BIRD_CAKE" && currentFeedLength >= 2) {
							count = 1;
							break;
						}

						for (var feedIndex = 0; feedIndex < currentFeed.Length; feedIndex++)
						{
							if (feeds[birdFeedIndex] == currentFeed[feedIndex] && (feedIndex != diffCheck))
							{
								count += 1;
								diffCheck = feedIndex;
								break;
							}
						}
					}
					if (count >= feeds.Length)
					{
						var spawnChance = UnityEngine.Random.Range(0, 1f);
						var spawnRate = bird.getSpawnRate(birdFactory.getBirdsList());
						// A spawn rate of 0 never wins the roll. A rate of 0.3 wins when the
						// random value in [0, 1] is below 0.3.
						if (spawnRate != 0 && spawnRate > spawnChance)
						{
							break;
						}
					}
				}
            }
            var waiting = (GameObject) GameObject.Instantiate(watchBirds[rnd], Vector3.zero, Quaternion.identity);
            var waitingBird = (BirdStatus) waiting.transform.GetComponent(typeof(BirdStatus));
            GameObject waitingBirdBody = null;
            var skinnedMeshRenderers = waiting.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
            for (var i = 0; i < skinnedMeshRenderers.Length; i++) {
                if (((SkinnedMeshRenderer)skinnedMeshRenderers[i]).gameObject.name == "Body") waitingBirdBody = ((SkinnedMeshRenderer)skinnedMeshRenderers[i]).gameObject;
            }
            // The first maxBirdCount birds are placed in the world. The integer Range overload
            // excludes its maximum, so x falls in -3..2, y in 2..4 and z in -1..3.
            if (autoWatch < maxBirdCount) {
                waiting.transform.position = new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(2, 5), UnityEngine.Random.Range(-1, 4));
                birdFactory.spawnBirds(waiting);
                if (bi.getBirdValue(waitingBird.birdType) < 2) {
                    waitingBird.setUnknown();
                }
            } else {
                // Grid birds fill rows two at a time. An even position starts a new AutoWatchRow
                // and uses slot 0, and the next bird takes slot 1 of that same row.
                var gridIndex = birdPositionCount % 2;
                if ((birdPositionCount % 2) == 0) {
                    grid = (GameObject) GameObject.Instantiate(Resources.Load("GUI/AutoWatchRow"), Vector3.zero, Quaternion.identity);
                    grid.transform.parent = autoWatchGrid.transform;
                    grid.transform.localScale = new Vector3(1f, 1f, 1f);
                }
				waiting.layer = 16;
                waitingBirdBody.layer = 16;
                waiting.transform.parent = autoWatchPanel.transform;
                waiting.transform.localScale = new Vector3(50f, 50f, 50f);
                waiting.transform.localEulerAngles = new Vector3(5, 240, 10);
                waiting.animation.Play("Idle");
                // Removing the CharacterController and BirdController leaves the grid copy as a
                // still model that plays only its Idle animation.
                GameObject.Destroy((CharacterController) waiting.GetComponent(typeof(CharacterController)));
                if (waiting.GetComponent(typeof(BirdController))) GameObject.Destroy((BirdController) waiting.GetComponent(typeof(BirdController)));
                var rowEnumerator = UnityRuntimeServices.GetEnumerator(grid.transform);
                while (rowEnumerator.MoveNext()) {
                    var child = (Transform) rowEnumerator.Current;
                    if (child.name == ("BirdPoint_" + gridIndex)) {
                        ((UILabel)child.GetComponent(typeof(UILabel))).text = waitingBird.wp.ToString();
                        UnityRuntimeServices.Update(rowEnumerator, child);
                    } else if (child.name == ("BirdBG_" + gridIndex)) {
                        birdBackground = child;
                        UnityRuntimeServices.Update(rowEnumerator, child);
                    }
                }
                // A name is shown only when the inventory value for that bird type is above 1.
                // Otherwise the name reads "?????" and the body gets blackTexture, so this line
                // needs the "Body" renderer found above.
                if (birds[(int)waitingBird.birdType] > 1) if (language == 0) ((UILabel)grid.transform.FindChild("BirdName_" + gridIndex).GetComponent(typeof(UILabel))).text = waitingBird.birdName; else ((UILabel)grid.transform.FindChild("BirdName_" + gridIndex).GetComponent(typeof(UILabel))).text = waitingBird.engName; else {
                    ((UILabel)grid.transform.FindChild("BirdName_" + gridIndex).GetComponent(typeof(UILabel))).text = "?????";
                    waitingBirdBody.renderer.material.mainTexture = blackTexture;
                }
                waiting.transform.parent = grid.transform;
                // The bird takes the position of the slot's BirdBG_ child, which the loop above
                // must have found in this row. Its z is then set to -80.
                waiting.transform.localPosition = birdBackground.localPosition;
                var vector = waiting.transform.localPosition;
                vector.z = -80;
                waiting.transform.localPosition = vector;
                birdPositionCount++;
            }
            // After the last bird, a single bird in the final row hides slot 1. For example,
            // maxBirdCount 5 and a count of 8 put 3 birds in the grid, leaving one alone in row
            // two. When the count is at or below maxBirdCount the difference is zero or negative,
            // its remainder is never 1, and nothing is hidden.
            if (((autoWatch == (autoWatchCount - 1)) && ((autoWatchCount - maxBirdCount) % 2) == 1)) {
                var rowEnumerator = UnityRuntimeServices.GetEnumerator(grid.transform);
                while (rowEnumerator.MoveNext()) {
                    var child = (Transform) rowEnumerator.Current;
                    if ((((((child.name == "BirdBG_1") || (child.name == "BirdName_1")) || (child.name == "BirdPoint_1")) || (child.name == "WP_1")) || (child.name == "Background_1")))
                    {
                        child.gameObject.SetActive(false);
                        UnityRuntimeServices.Update(rowEnumerator, child);
                    }
                }
            }
            gameController.setWatchPoint(waitingBird.wp);
            gameController.countUpTotalBird(1, waitingBird.birdType);
            // Yielding null moves on each frame even while timeScale is 0, so birds show up one
            // per frame.
            yield return null;
        }
        // The grid panel opens only when at least one bird went into the grid.
        if (autoWatchCount > maxBirdCount) autoWatchPanel.SetActive(true); else OnCloseAutoWatch();	// 新マップ追加で、表示キャラ数が超えないなら自動で元の画面に戻る。
        yield return null;
    }

    public IEnumerator openItemShop()
    {
        Time.timeScale = 0;
        clickedPanel.SetActive(false);
        itemShopPanel.SetActive(true);
        yield return StartCoroutine_Auto(setItemTable());
    }

    public IEnumerator updateItemCost()
    {
        var point = gameController.getWatchPoint();
        for (var itemIndex = 0; itemIndex < itemRows.Length; itemIndex++)
        {
            var row = itemRows[itemIndex];
            // Row i stands for item i + 1, which matches the items array index used below.
            var item = itemController.getItem((InventoryItem)(itemIndex + 1));
            var button = row.transform.FindChild("PurchaseButton");
            var lockIcon = (UISprite)row.transform.FindChild("LockIcon").GetComponent(typeof(UISprite));
            var collider = (BoxCollider) button.GetComponent(typeof(BoxCollider));
            // The purchase collider and lock icon start turned off on every pass. Only the state
            // branches below turn them back on.
            collider.enabled = false;
            lockIcon.enabled = false;
            var itemHelpButton = row.transform.FindChild("HelpButton");
            if (!object.Equals(item["Dtl"], ""))
            {
				((UIButtonMessage) itemHelpButton.GetComponent(typeof(UIButtonMessage))).target = gameObject;
                ((ItemHelpMessage) itemHelpButton.GetComponent(typeof(ItemHelpMessage))).SetItemHelp((string) item["Dtl"]);
                itemHelpButton.gameObject.SetActive(true);
            }
            else
                itemHelpButton.gameObject.SetActive(false);
            
            // Item state 0 means locked, 1 means buyable, and 2 means bought. A buyable item's
            // button only accepts clicks while the watch points cover its Cost, and a bought item
            // keeps its collider off.
            if (items[itemIndex + 1] == 0)
            {
                lockIcon.enabled = true;
                itemHelpButton.gameObject.SetActive(false);
            }
            else if (items[itemIndex + 1] == 1)
            {
                ((UIButtonMessage) button.GetComponent(typeof(UIButtonMessage))).target = gameObject;
                int cost = Convert.ToInt32(item["Cost"]);
                if (point >= cost)
                    collider.enabled = true;
            }
            else if (items[itemIndex + 1] == 2)
            {
                ((UIButton)button.GetComponent(typeof(UIButton))).disabledColor = new Color32(255, 255, 255, byte.MaxValue);
                var buttonSprite = (UISprite)button.GetComponentInChildren(typeof(UISprite));
                buttonSprite.spriteName = "btn_bought";
            }
            // Deactivating and then reactivating the row fires OnDisable and OnEnable on its
            // components after the changes above.
            row.SetActive(false);
            row.SetActive(true);
            yield return null;
        }
        yield return null;
    }

    public IEnumerator openTrophy()
    {
        Time.timeScale = 0;
        clickedPanel.SetActive(false);
        trophyPanel.SetActive(true);
        yield return StartCoroutine_Auto(setTrophyTable());
    }

    public IEnumerator trophyAchievedPop(InventoryTrophy trop)
    {
        StartCoroutine_Auto(ssc.DataSave());
        // Popups wait their turn. Each waits until no trophy popup is showing and the view is back
        // on "Game", while the save started above runs alongside.
        while (trophyAchievePanel.activeInHierarchy || ViewState != "Game")
        {
            yield return null;
        }
        gameObject.SendMessage("PlayTrophyAchieveSE");
        var trophy = trophyController.getTrophy(trop);
        trophyAchievePanel.SetActive(true);
        if (language == 0)
            trophyAchievePanelLabel.text = "観察記録：" + trophy["Title"];
        else
            trophyAchievePanelLabel.text = "Achieved：" + trophy["Title"];
        // WaitForSeconds counts scaled time, so these 5 seconds only pass while Time.timeScale is
        // above zero.
        yield return new WaitForSeconds(5f);
        trophyAchievePanel.SetActive(false);
        CheckWallpaper();
        // The trophy check runs again only after this popup closes and the wallpaper has been
        // checked.
        trophyController.checkTrophyAchieve();
    }

    public IEnumerator openBirdBook()
    {
        Time.timeScale = 0;
        clickedPanel.SetActive(false);
        // delta records the frame time at the moment the book opens, before either branch runs.
        delta = Time.deltaTime;
        // bookCreation decides whether the book is built with createBirdBook or only shown with
        // activeBirdBook.
        if (bookCreation)
        {
            print("+++++++++++++++++");
            yield return StartCoroutine_Auto(createBirdBook());
        }
        else
        {
            yield return StartCoroutine_Auto(activeBirdBook());
        }
        yield return null;
    }
}
