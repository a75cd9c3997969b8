// Options, saving and coming back, the update notice, the wallpaper and the ending,
// played with the player's commands on prepared saves.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes a save through TestGame's start callback and then drives the running game with
/// player commands. It reads the outcome from the screen text, PlayerPrefs and the game's
/// components. Restart launches again on the same save file, so anything asserted after it must
/// have reached PlayerPrefs before.
/// </summary>
public class OptionsSaveTests
{
	// The time of saving, `seconds` ago (ticks, as SaveSettingController writes it).
	static void Away(int seconds)
	{
		// The stored value is a tick count written as a decimal string. For example, Away(50)
		// stores now minus 50 × 10,000,000 ticks, so the game starts about 50 seconds after the
		// save.
		PlayerPrefs.SetString("datetime", (DateTime.Now.Ticks - seconds * TimeSpan.TicksPerSecond).ToString());
	}

	// Waits for a sparrow in the garden and taps it: the capture panel opens.
	static void CatchSparrow()
	{
		// Polls at most 30 times, waiting two seconds of game time each, so at most 60 s. Birds
		// are matched by name prefix. If no sparrow comes, the tap below still runs and the
		// caller's assertions fail.
		for (int i = 0; i < 30 && !TestGame.Birds().Any(b => b.name.StartsWith("Passer_montanus_C")); i++) TestGame.Run("wait 2");
		TestGame.Run("bird Passer_montanus_C");
	}

	// A check mark sits 40 units left of the button it marks.
	static bool Checked(GameObject check, string button)
	{
		// Both positions are local, so the check and the button are only comparable when they
		// share a parent. For example, a button at (100, 50, 0) expects its check at (60, 50, 0),
		// within 0.01.
		Vector3 b = TestGame.Find("OptionPanel/" + button).transform.localPosition;
		return Vector3.Distance(check.transform.localPosition, new Vector3(b.x - 40, b.y, b.z)) < 0.01f;
	}

	// What a save holds, read from the game's components.
	static string State()
	{
		GameController gc = TestGame.Get<GameController>();
		// Arrays are joined with commas and the fields with " | ". Two State strings are therefore
		// equal only if every field matches.
		Func<int[], string> j = a => string.Join(",", a);
		// The "R" format writes the float so that it reads back to the same value, so the feed
		// gauge is compared exactly. maxBird is read from PlayerPrefs, not from a component.
		return string.Join(" | ", gc.getWatchPoint(), gc.getTotalWatchPoint(), gc.getTotalBird(), gc.getFeedCount().ToString("R"),
			string.Join(",", gc.getCurrentFeed()), gc.getTutorial(), gc.getEnding(), PlayerPrefs.GetInt("maxBird"),
			j(TestGame.Get<BirdInventory>().birdInventory), j(TestGame.Get<BirdInventory>().birdCount),
			j(TestGame.Get<FeedInventory>().feedInventory), j(TestGame.Get<ItemInventory>().itemInventory),
			j(TestGame.Get<TrophyInventory>().trophyInventory));
	}

	[Fact]
	public void OptionPanelShowsTheSavedChoicesAndOkSavesAndAppliesThem()
	{
		// A saved option_mute of 0 is what makes the panel open with SE off checked. Tweet and UBM
		// are left unset and show on and off respectively.
		TestGame.StartAfterTutorial(() => { TestGame.Garden(); PlayerPrefs.SetFloat("option_mute", 0); });
		TestGame.Run("tap StartButton", "wait 20");
		OptionController opt = TestGame.Get<OptionController>();
		// Opening the panel pauses the game: timeScale drops to 0.
		Assert.Contains("view: Option  timeScale: 0", TestGame.Run("tap OptionButton"));
		Assert.True(Checked(opt.seCheck, "SEOffButton") && Checked(opt.tweetCheck, "TweetOnButton") && Checked(opt.ubmCheck, "UBMOffButton"));
		TestGame.Run("tap SEOnButton", "tap TweetOffButton", "tap UBMOnButton");
		Assert.True(Checked(opt.seCheck, "SEOnButton") && Checked(opt.tweetCheck, "TweetOffButton") && Checked(opt.ubmCheck, "UBMOnButton"));
		string screen = TestGame.Run("tap OptionPanel/OkButton");
		Assert.Contains("view: Game  timeScale: 1", screen);
		Assert.Contains("sprite IconUnknown(Clone): icon_unknown", screen);   // on the unrecorded sparrow
		// SE on is stored as option_mute 1 and tweet off as option_tweet 0. Both are floats, while
		// option_ubm is an int, so each is read with its own getter.
		Assert.Equal("1 0 1", PlayerPrefs.GetFloat("option_mute") + " " + PlayerPrefs.GetFloat("option_tweet") + " " + PlayerPrefs.GetInt("option_ubm"));
		// A choice closed without OK is dropped: the panel shows the saved one again.
		TestGame.Run("tap OptionButton", "tap UBMOffButton", "tap OptionPanel/CloseButton", "tap OptionButton");
		Assert.True(Checked(opt.ubmCheck, "UBMOnButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("option_ubm"));
	}

	[Fact]
	public void PauseSavesTheGameAndANewRunRestoresIt()
	{
		// 2000 watch points pay for the bush bought next, so the saved state also holds a changed
		// item inventory and cap.
		TestGame.StartAfterTutorial(() => { TestGame.Garden(); PlayerPrefs.SetInt("watchPoint", 2000); });
		TestGame.Run("tap StartButton", "wait 8", "tap ItemShopButton", "tap BUSH/PurchaseButton", "tap ItemShopPanel/BackButton");
		CatchSparrow();
		// The "pause" command is what writes the save here, including the datetime checked below.
		TestGame.Run("tap CapturePanel/OkButton", "wait 5", "pause");
		string saved = State();
		// The saved time must be no later than now and at most one minute earlier.
		Assert.InRange(DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("datetime")), 0, TimeSpan.TicksPerMinute);
		TestGame.Restart();
		Assert.Equal(saved, State());
	}

	[Fact]
	public void ACaptureAndARecordSaveAtOnce()
	{
		TestGame.StartAfterTutorial(TestGame.Garden);
		TestGame.Run("tap StartButton");
		CatchSparrow();
		// Nothing pauses or quits before the restart, so the capture itself must have saved: the
		// sparrow goes from 1 (unlocked) to 2, and Watch1 is fully achieved.
		TestGame.Restart();
		Assert.Equal(2, TestGame.Get<BirdInventory>().getBirdValue(InventoryBird.Passer_montanus_C));
		Assert.Equal(3, TestGame.Get<TrophyInventory>().getTrophyValue(InventoryTrophy.Watch1));
	}

	[Fact]
	public void AfterLongAwayTheAutoWatchPanelListsTheBirdsWatched()
	{
		// The starling is saved as recorded (3), the cap is lowered to 4, and the save is dated
		// 2000 s ago.
		TestGame.StartAfterTutorial(() => { TestGame.Garden(); PlayerPrefs.SetInt("bird_Sturnus_cineraceus_F", 3); PlayerPrefs.SetInt("maxBird", 4); Away(2000); });
		string screen = TestGame.Run("tap StartButton", "wait 8");
		// 2000 s on a full gauge: 20 birds, cut to the cap (4) in the garden and ten in the panel.
		Assert.Contains("view: AutoWatch  timeScale: 0", screen);
		Assert.Equal(4, TestGame.Birds().Length);
		BirdStatus[] thumbs = TestGame.Find("AutoWatchGrid").GetComponentsInChildren(typeof(BirdStatus)).Cast<BirdStatus>().ToArray();
		Assert.Equal(10, thumbs.Length);
		// The unrecorded sparrows are black and "?????".
		int unknown = thumbs.Count(t => t.birdType == InventoryBird.Passer_montanus_C);
		Assert.InRange(unknown, 1, 9);
		// Name labels are counted on screen lines under BirdName_ that end in ": ?????". This must
		// equal the number of sparrow thumbnails.
		Assert.Equal(unknown, screen.Split('\n').Count(l => l.Contains("/BirdName_") && l.EndsWith(": ?????")));
		Assert.Equal(unknown, thumbs.Count(t => t.transform.Find("Body").renderer.material.mainTexture.name == "blackout(Clone)"));
		BirdInventory bi = TestGame.Get<BirdInventory>();
		int sparrows = bi.getBirdCount(InventoryBird.Passer_montanus_C), starlings = bi.getBirdCount(InventoryBird.Sturnus_cineraceus_F);
		// The 14 watched birds are the 10 thumbnails plus the 4 kept in the garden.
		Assert.Equal(14, sparrows + starlings);
		// A sparrow is worth 5 points and a starling 8. For example, 7 and 7 give 35 + 56 = 91.
		Assert.Equal(5 * sparrows + 8 * starlings, TestGame.Get<GameController>().getWatchPoint());
		// 2000 s at 0.02 a second takes 40 from the full gauge: 100 − 40 = 60, within 1.
		Assert.Equal(60f, TestGame.Get<GameController>().getFeedCount(), 1);
		screen = TestGame.Run("tap AutoWatchPanel/OkButton");
		Assert.Contains("view: Game  timeScale: 1", screen);
		Assert.Null(TestGame.Find("AutoWatchPanel"));
	}

	[Fact]
	public void ShortlyAwayTheGaugeDrops0_02ASecond()
	{
		// No Garden here, so no feed is set. Only the gauge and the time away are saved.
		TestGame.StartAfterTutorial(() => { PlayerPrefs.SetFloat("feedGage", 80); Away(50); });
		Assert.Contains("view: Game  timeScale: 1", TestGame.Run("tap StartButton", "wait 8"));
		// 50 s × 0.02 = 1, so 80 drops to about 79. The range allows down to 78.9.
		Assert.InRange(TestGame.Get<GameController>().getFeedCount(), 78.9f, 79.001f);
	}

	[Fact]
	public void TheUpdateNoticeShowsOnceAndPointsAtTheOptionButton()
	{
		// Start is used rather than StartAfterTutorial, so updateExp and BundleVersion are unset
		// and the update notice runs.
		TestGame.Start(() => PlayerPrefs.SetInt("tutorial", 1));
		Assert.Contains("SpeechLabel: ちょっと失礼。", TestGame.Run("tap StartButton", "wait 8"));
		TestGame.Run("tap NextButton");
		Vector3 d = TestGame.Find("Arrow").transform.position - TestGame.Find("OptionButton").transform.position;
		// The arrow must sit directly below the option button: the same x and a lower y.
		Assert.True(Math.Abs(d.x) < 0.001f && d.y < 0);
		string screen = TestGame.Run("tap NextButton", "tap NextButton", "tap NextButton");
		Assert.DoesNotContain("TutorialPanel", screen);
		Assert.Contains("view: Game  timeScale: 1", screen);
		// Finishing the notice stores 120, the same value StartAfterTutorial writes to skip it.
		Assert.Equal(120, PlayerPrefs.GetInt("updateExp"));
		TestGame.Run("quit");
		TestGame.Restart();
		Assert.DoesNotContain("TutorialPanel", TestGame.Run("tap StartButton", "wait 8"));
	}

	[Fact]
	public void AllRecordsOpenTheWallpaperWhichDownloadsAndReopensFromTheTitle()
	{
		byte[] picture = { 1, 2, 3, 4 };
		// Binding port 0 lets the system choose a free loopback port. The port is released and
		// reused by the HTTP server below.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		string asked = null;
		// Every request is answered with the four test bytes, and the path of the latest one is
		// kept in asked.
		Task.Run(async () => {
			while (server.IsListening) {
				HttpListenerContext c = await server.GetContextAsync();
				asked = c.Request.Url.AbsolutePath;
				c.Response.OutputStream.Write(picture, 0, picture.Length);
				c.Response.Close();
			}
		});
		// A unique data folder per run keeps the downloaded file from mixing with other runs.
		string dir = Path.Combine(Path.GetTempPath(), "birdgarden-data-" + Guid.NewGuid().ToString("N"));
		// The game is pointed at the local server and data folder through these variables. The
		// finally block clears them so later tests start unaffected.
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("UNITY_DATA_DIR", dir);
		try {
			// Every record but the first watch and the last one: the first bird brings both.
			TestGame.StartAfterTutorial(() => {
				TestGame.Garden();
				foreach (InventoryTrophy t in Enum.GetValues(typeof(InventoryTrophy)))
					if (t > 0 && t < InventoryTrophy.COUNT_NUM_TROPHIES && t != InventoryTrophy.Watch1 && t != InventoryTrophy.AllTrophyAchieve)
						PlayerPrefs.SetInt("trophy_" + t, 3);
			});
			string screen = TestGame.Run("tap StartButton", "wait 20");
			Assert.Contains("view: Wallpaper", screen);
			screen = TestGame.Run("tap DownloadButton", "wait 1");
			Assert.Contains("label Wallpaper/Dialog/Label: ダウンロード完了", screen);
			// The download must have asked for this path and written exactly the served bytes into
			// the data folder.
			Assert.Equal("/wallpaper.jpg", asked);
			Assert.Equal(picture, File.ReadAllBytes(Path.Combine(dir, "wallpaper.jpg")));
			Assert.DoesNotContain("Wallpaper/Dialog", TestGame.Run("tap okButton"));
			screen = TestGame.Run("tap Wallpaper/BackButton", "wait 10");
			Assert.Contains("view: Game", screen);   // not opened a second time
			Assert.DoesNotContain("DownloadButton", screen);
			TestGame.Run("quit");
			TestGame.Restart();
			// After a relaunch, the title's CompleteButton reopens the wallpaper view.
			Assert.Contains("DownloadButton", TestGame.Run("tap CompleteButton"));
			// Back from there, the shop and the records have their rows.
			Assert.Contains("ItemShopGrid/BASKET/ItemCost: 100", TestGame.Run("tap Wallpaper/BackButton", "wait 3", "tap ItemShopButton"));
			Assert.Contains("TrophyGrid/TrophyRow(Clone)/Title: 鈴なりスズメ", TestGame.Run("tap ItemShopPanel/BackButton", "tap TrophyButton"));
		} finally {
			Environment.SetEnvironmentVariable("WWW_HOST", null);
			Environment.SetEnvironmentVariable("UNITY_DATA_DIR", null);
			server.Stop();
			// The server stops before the folder is removed.
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void RecordingTheLastBirdAchievesAllBirdsAndPlaysTheEnding_ThenTheExtraBirdsCome()
	{
		// This save has every feed unlocked and birds 2 to 64 recorded. Only the sparrow is left
		// to record, and AllBirds sits at 2.
		TestGame.StartAfterTutorial(() => {
			TestGame.Garden();
			PlayerPrefs.SetString("currentFeed_1", "NUTS");
			foreach (string f in new[] { "NUTS", "INSECT", "GRAIN", "WORM", "SMALL_FISH" }) PlayerPrefs.SetInt("feed_" + f, 1);
			for (int b = 2; b <= 64; b++) PlayerPrefs.SetInt("bird_" + (InventoryBird)b, 3);
			PlayerPrefs.SetInt("trophy_AllBirds", 2);
		});
		TestGame.Run("tap StartButton");
		CatchSparrow();
		// Recording that sparrow moves AllBirds from 2 to 3.
		Assert.Equal(3, TestGame.Get<TrophyInventory>().getTrophyValue(InventoryTrophy.AllBirds));
		Assert.Contains("SpeechLabel: ありがとう！", TestGame.Run("tap CapturePanel/OkButton", "tap NextButton"));
		Assert.Contains("view: Game  timeScale: 1", TestGame.Run("tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("ending"));
		// After the ending, this bird is unlocked (1) but not yet recorded.
		Assert.Equal(1, TestGame.Get<BirdInventory>().getBirdValue(InventoryBird.Accipiter_gularis_F));
		// Extra birds are the types numbered above 64. The loop waits up to 60 × 10 s for one to
		// arrive.
		Func<bool> extra = () => TestGame.Birds().Any(g => g.GetComponent<BirdStatus>().birdType > (InventoryBird)64);
		for (int i = 0; i < 60 && !extra(); i++) TestGame.Run("wait 10");
		Assert.True(extra());
	}
}
