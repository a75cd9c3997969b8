// Records (trophies) and the item shop, run from the player.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests start from saves with given record values, watch points and item states, and then open
/// the record table or the shop. They compare rows, labels, the buttons line and the inventories.
/// PopUp and Buy are the shared steps for record pop-ups and purchases.
/// </summary>
public class RecordsShopTests
{
	// Runs the game until a record pop-up other than `shown` is up; returns its text. The screens
	// seen on the way are kept in `seen`.
	static string seen;
	/// <summary>
	/// Polls in 0.1 s steps, at most 600 times (60 s of game time), and returns null if nothing new
	/// shows. Because it compares text, a following pop-up with the same text as `shown` is not
	/// seen. seen is reset on each call.
	/// </summary>
	static string PopUp(string shown = null)
	{
		seen = "";
		for (int i = 0; i < 600; i++) {
			GameObject label = TestGame.Find("TrophyAchievePanel/Label");
			if (label != null && label.GetComponent<UILabel>().text != shown) return label.GetComponent<UILabel>().text;
			seen += TestGame.Run("wait 0.1");
		}
		return null;
	}

	/// <summary>
	/// A comma is added after the last name so that every name, the last one included, can be
	/// matched as " NAME,".
	/// </summary>
	static string Buttons(string screen) { return screen.Split('\n').First(l => l.StartsWith("buttons: ")) + ","; }

	static string Text(Transform row, string child) { return row.Find(child).GetComponent<UILabel>().text; }

	static int Trophy(InventoryTrophy t) { return TestGame.Get<TrophyInventory>().getTrophyValue(t); }

	static int Item(InventoryItem i) { return TestGame.Get<ItemInventory>().getItemValue(i); }

	// Buys an item from the open shop and closes its pop-up; returns the screen with the pop-up.
	static string Buy(string item)
	{
		// The returned screen still shows FeedUnlockPanel. The OK tap that follows closes it
		// before the next purchase.
		string screen = TestGame.Run("tap " + item + "/PurchaseButton");
		TestGame.Run("tap FeedUnlockPanel/OkButton");
		return screen;
	}

	[Fact]
	public void TrophyTable_ShowsEachRecordByItsState_AndBackReturnsToTheGame()
	{
		TestGame.StartAfterTutorial(() => {
			// Values per record: 1 shows only the title, 2 shows the title and the act without a
			// check, and 3 is achieved. Unset rows show "?????" in both.
			PlayerPrefs.SetInt("trophy_Passer_montanus", 1);
			PlayerPrefs.SetInt("trophy_Sturnus_cineraceus", 2);
			PlayerPrefs.SetInt("trophy_Watch1", 3);
		});
		string screen = TestGame.Run("tap StartButton", "wait 3", "tap TrophyButton");
		Transform[] rows = TestGame.Get<ViewController>().trophyGrid.transform.Cast<Transform>().ToArray();
		Assert.Equal(47, rows.Length);
		Assert.Equal(new[] { "No.1", "鈴なりスズメ", "?????" }, new[] { Text(rows[0], "Num"), Text(rows[0], "Title"), Text(rows[0], "Act") });
		Assert.Equal(new[] { "押し寄せるムクドリ", "4羽以上のムクドリの群れを観察する" }, new[] { Text(rows[1], "Title"), Text(rows[1], "Act") });
		Assert.Equal(new[] { "?????", "?????" }, new[] { Text(rows[2], "Title"), Text(rows[2], "Act") });
		Assert.False(rows[1].Find("Checked_JP").gameObject.activeSelf);
		// A row's index is the record's enum value minus one.
		Transform watch1 = rows[(int)InventoryTrophy.Watch1 - 1];
		Assert.Equal("野鳥を1羽観察する", Text(watch1, "Act"));
		Assert.True(watch1.Find("Checked_JP").gameObject.activeSelf);
		Assert.Equal("white_round_bg", watch1.Find("Background").GetComponent<UISprite>().spriteName);
		Assert.Contains("buttons: BackButton, ButtonFacebook, ButtonTwitter, ButtonLine", screen);
		// One record of 47 is achieved: 1/47 ≈ 2.1%, shown as 2%.
		Assert.Contains("label TrophyPanel/CompRate: 2%", screen);

		Assert.StartsWith("view: Game", TestGame.Run("tap BackButton"));
		Assert.Null(TestGame.Find("TrophyPanel"));
	}

	[Fact]
	public void RecordAchievedInTheGame_PopsUpForFiveSecondsWithItsSound()
	{
		TestGame.StartAfterTutorial(TestGame.Garden);
		TestGame.Run("tap StartButton");
		Assert.Equal("観察記録：最初の小鳥", PopUp());
		Assert.Contains("sound: trophyAchieveSE", seen);
		// The pop-up has already been up for less than 0.1 s. At 4.8 s later it is still there,
		// and 0.4 s after that it is gone, which brackets 5 s.
		TestGame.Run("wait 4.8");
		Assert.NotNull(TestGame.Find("TrophyAchievePanel"));
		Assert.Equal(2, Trophy(InventoryTrophy.Watch1000));   // the first bird reveals the 500 tier
		TestGame.Run("wait 0.4");
		Assert.Null(TestGame.Find("TrophyAchievePanel"));
	}

	[Fact]
	public void WatchCountTiers_AreAchievedFromTheSavedTotals_OnePopUpAtATime()
	{
		TestGame.StartAfterTutorial(() => {
			TestGame.Garden();
			// Both totals sit one below a tier, so one more bird crosses several tiers at once.
			// Each pop-up is awaited as different from the one before.
			PlayerPrefs.SetInt("totalBird", 4999);
			PlayerPrefs.SetInt("birdCount_Passer_montanus_C", 499);
		});
		TestGame.Run("tap StartButton");
		string first = PopUp(), second = PopUp(first), third = PopUp(second), fourth = PopUp(third);
		Assert.Equal(new[] { "観察記録：小鳥の友達", "観察記録：小鳥ウォッチャー", "観察記録：小鳥オタク", "観察記録：小鳥ストーカー" },
			new[] { first, second, third, fourth });
		// The first-bird record stays at 0 with these saved totals.
		Assert.Equal(0, Trophy(InventoryTrophy.Watch1));
	}

	[Fact]
	public void OverallChecks_FollowTheRecords_Trophy20ThenAllRecordsThenTheWallpaper()
	{
		TestGame.StartAfterTutorial(() => {
			TestGame.Garden();
			// All records are fully achieved except the first watch and the two overall ones,
			// which are reset to 0.
			for (int t = 1; t < (int)InventoryTrophy.COUNT_NUM_TROPHIES; t++) PlayerPrefs.SetInt("trophy_" + (InventoryTrophy)t, 3);
			foreach (InventoryTrophy t in new[] { InventoryTrophy.Watch1, InventoryTrophy.Trophy20, InventoryTrophy.AllTrophyAchieve })
				PlayerPrefs.SetInt("trophy_" + t, 0);
		});
		TestGame.Run("tap StartButton");
		Assert.Equal("観察記録：最初の小鳥", PopUp());
		// The two overall records follow, one at a time (either may come first: a record achieved
		// as a pop-up closes shows at once), and once both are achieved the wallpaper is offered.
		TrophyController tc = TestGame.Get<TrophyController>();
		// The second pop-up's text must match the title of either overall record, as read from
		// TrophyController.
		Assert.Contains(PopUp("観察記録：最初の小鳥"), new[] { InventoryTrophy.Trophy20, InventoryTrophy.AllTrophyAchieve }.Select(t => "観察記録：" + tc.getTrophy(t)["Title"]));
		// Waits up to 200 × 0.1 s for the wallpaper object to appear.
		for (int i = 0; i < 200 && TestGame.Find("Wallpaper") == null; i++) TestGame.Run("wait 0.1");
		Assert.Equal(3, Trophy(InventoryTrophy.Trophy20));
		Assert.Equal(3, Trophy(InventoryTrophy.AllTrophyAchieve));
		Assert.StartsWith("view: Wallpaper", TestGame.Run("wait 1"));
	}

	[Fact]
	public void Shop_ListsHeadingsAndRows_BuyButtonOnlyWhenUnlockedUnboughtAndAffordable()
	{
		TestGame.StartAfterTutorial(() => {
			PlayerPrefs.SetInt("watchPoint", 1000);
			// BASKET is saved as bought (2) and BUTTERFLY_NET as unlocked (1). The other feed
			// items keep their defaults.
			PlayerPrefs.SetInt("item_BASKET", 2);
			PlayerPrefs.SetInt("item_BUTTERFLY_NET", 1);
		});
		string screen = TestGame.Run("tap StartButton", "wait 3", "tap ItemShopButton");
		// Headings are the children whose names begin with "h". Each is followed by its items in
		// shop order.
		Assert.Equal(new[] { "hFEED", "BASKET", "BUTTERFLY_NET", "SICKLE", "TROWEL", "POND_WATER", "hITEM", "VAT", "MICROPHONE", "hSCENERY", "BUSH", "ROCK" },
			TestGame.Get<ViewController>().itemShopGrid.transform.Cast<Transform>().Select(t => t.name).ToArray());
		string grid = "ItemShopPanel/ItemShopGrid/";
		Assert.Contains("sprite " + grid + "hITEM: heading-item-ITEM", screen);
		Assert.Contains("sprite " + grid + "BUTTERFLY_NET/ItemIcon: item_BUTTERFLY_NET", screen);
		Assert.Contains("label " + grid + "BUTTERFLY_NET/ItemExp: 「昆虫」を使用できる", screen);
		Assert.Contains("label " + grid + "BUTTERFLY_NET/ItemCost: 500", screen);
		Assert.Contains("sprite " + grid + "SICKLE/LockIcon: icon_lock", screen);
		Assert.DoesNotContain(grid + "BUTTERFLY_NET/LockIcon", screen);
		Assert.Contains("sprite " + grid + "BASKET/PurchaseButton/Background: btn_bought", screen);
		// Only unlocked, unbought items within 1000 points get a PurchaseButton. Here that is
		// BUTTERFLY_NET at 500 and BUSH. SICKLE is locked, BASKET is bought, and VAT only offers
		// help.
		Assert.Equal("buttons: BackButton, BUTTERFLY_NET/PurchaseButton, VAT/HelpButton, BUSH/PurchaseButton, BUSH/HelpButton,", Buttons(screen));
	}

	[Fact]
	public void Shop_ItemCostingMoreThanTheWatchPoints_CannotBeBought()
	{
		TestGame.StartAfterTutorial(() => PlayerPrefs.SetInt("watchPoint", 6999));
		string screen = TestGame.Run("tap StartButton", "wait 3", "tap ItemShopButton", "tap VAT/PurchaseButton");
		Assert.Contains("watch points: 6999", screen);
		// The VAT keeps the 1 it has without a preset, and the balance shown stays at 6999.
		Assert.Equal(1, Item(InventoryItem.VAT));
		Assert.Null(TestGame.Find("FeedUnlockPanel"));
	}

	[Fact]
	public void BuyingTheFeedItems_ChargesUnlocksTheNextAndTheFeed_InTurn()
	{
		// The chain costs 100 + 500 + 5000 + 10000 + 50000 = 65600, so 70000 leaves 4400.
		TestGame.StartAfterTutorial(() => PlayerPrefs.SetInt("watchPoint", 70000));
		TestGame.Run("tap StartButton", "wait 3", "tap ItemShopButton");
		string[] chain = { "BASKET", "BUTTERFLY_NET", "SICKLE", "TROWEL", "POND_WATER" };
		string[] feeds = { "NUTS", "INSECT", "GRAIN", "WORM", "SMALL_FISH" };
		BirdInventory bi = TestGame.Get<BirdInventory>();
		for (int i = 0; i < chain.Length; i++) {
			// Checked before each purchase, so the kingfisher unlocks only with the fifth item.
			Assert.Equal(0, bi.getBirdValue(InventoryBird.Alcedo_atthis_F));   // eats fish only: locked until the last
			string screen = Buy(chain[i]);
			Assert.Contains("sprite FeedUnlockPanel/FeedIcon: feed_" + feeds[i], screen);
			Assert.Equal(2, Item((InventoryItem)Enum.Parse(typeof(InventoryItem), chain[i])));
			// Each purchase makes the next item in the chain buyable on the same screen.
			if (i + 1 < chain.Length) Assert.Contains(" " + chain[i + 1] + "/PurchaseButton,", Buttons(screen));
		}
		Assert.Equal(70000 - 100 - 500 - 5000 - 10000 - 50000, TestGame.Get<GameController>().getWatchPoint());
		Assert.True(TestGame.Get<ViewController>().sceneryObjects[0].GetComponent<MeshRenderer>().enabled);   // the pond
		Assert.Equal(1, bi.getBirdValue(InventoryBird.Alcedo_atthis_F));
		Assert.Equal(0, bi.getBirdValue(InventoryBird.Terpsiphone_atrocaudata_F));   // an extra bird waits for the ending
		string panel = TestGame.Run("tap BackButton", "tap MixButton", "tap Feed01Button");
		// Every bought feed now appears on the feed panel's buttons line.
		Assert.All(feeds, f => Assert.Contains(" " + f + ",", Buttons(panel)));
	}

	[Fact]
	public void BuyingBushThenRock_RaisesTheBirdCapChangesTheSceneryAndOpensPerches()
	{
		// After the bush and the rock, 50 points must remain, so the two cost 16000 together.
		TestGame.StartAfterTutorial(() => PlayerPrefs.SetInt("watchPoint", 16050));
		TestGame.Run("tap StartButton", "wait 3", "tap ItemShopButton");
		ItemController items = TestGame.Get<ItemController>();
		Assert.Contains("上限が5羽になりました", Buy("BUSH"));
		Assert.Equal(5, PlayerPrefs.GetInt("maxBird"));
		Assert.Equal("bush", items.scenery.GetComponent<MeshFilter>().mesh.name);
		Assert.True(items.groundTarget9.activeSelf);
		// The bush opens a ground perch, while the sixth branch waits for the rock.
		Assert.False(items.branchTarget6.activeSelf);
		string screen = Buy("ROCK");
		Assert.Contains("上限が6羽になりました", screen);
		Assert.Equal(6, PlayerPrefs.GetInt("maxBird"));
		Assert.Equal("rock", items.scenery.GetComponent<MeshFilter>().mesh.name);
		Assert.True(items.branchTarget6.activeSelf && items.branchTarget7.activeSelf);
		Assert.Contains("watch points: 50", screen);
		// 50 points is below the 100 that BASKET costs, so its button is gone.
		Assert.DoesNotContain("BASKET/PurchaseButton", Buttons(screen));   // the table follows the new balance (BASKET costs 100)
	}

	[Fact]
	public void BuyingVatThenMicrophone_OpensTheThirdTray_AndTheFeedDialogTellsOfUnrecordedBirds()
	{
		// 32000 points pay for both the VAT and the microphone.
		TestGame.StartAfterTutorial(() => PlayerPrefs.SetInt("watchPoint", 32000));
		TestGame.Run("tap StartButton", "wait 3", "tap ItemShopButton");
		Assert.Contains("トレイが3つになりました", Buy("VAT"));
		Assert.Contains("材料選択で効果があります", Buy("MICROPHONE"));
		string dialog = TestGame.Run("tap BackButton", "tap MixButton");
		Assert.Contains("FeedTray03", dialog);
		// With no unrecorded bird unlocked yet, the dialog reports that no unknown call is heard.
		Assert.Contains("label FeedInfoPanel/Label: 知らない鳥の声は聞こえてこない…", dialog);
		string bread = TestGame.Run("tap Feed01Button", "tap BREAD_CRUMB");   // the sparrow, unlocked by the purchase, eats bread
		Assert.Contains("label FeedInfoPanel/Label: [FFCC33]聞いたことのないさえずりが聞こえる!", bread);
	}

	[Fact]
	public void ItemsBoughtInAnEarlierSession_AreAppliedAgainAtStart()
	{
		TestGame.StartAfterTutorial(() => {
			// Only item values are saved, with no watch points, so everything checked below comes
			// from applying items at start.
			foreach (string i in new[] { "POND_WATER", "VAT", "MICROPHONE", "BUSH", "ROCK" }) PlayerPrefs.SetInt("item_" + i, 2);
		});
		// The pause keeps the game still while the cap, scenery and perches are read.
		string game = TestGame.Run("tap StartButton", "wait 3", "pause");
		ItemController items = TestGame.Get<ItemController>();
		Assert.Equal(6, PlayerPrefs.GetInt("maxBird"));
		Assert.Equal("rock", items.scenery.GetComponent<MeshFilter>().mesh.name);
		Assert.True(items.groundTarget9.activeSelf && items.branchTarget6.activeSelf && items.branchTarget7.activeSelf);
		Assert.True(TestGame.Get<ViewController>().sceneryObjects[0].GetComponent<MeshRenderer>().enabled);
		Assert.Contains("FeedTray03", game);
		Assert.Contains("label FeedInfoPanel/Label: 知らない鳥の声は聞こえてこない…", TestGame.Run("resume", "tap MixButton"));
		Transform butterflies = TestGame.Get<GameController>().butterflyFolder.transform;
		TestGame.Run("tap CloseFeedDialogButton");
		// Waits up to 600 one-second steps for any child under the butterfly folder.
		for (int i = 0; i < 600 && butterflies.Cast<Transform>().Count() == 0; i++) TestGame.Run("wait 1");
		Assert.NotEmpty(butterflies.Cast<Transform>());
	}
}
