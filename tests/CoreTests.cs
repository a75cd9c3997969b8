// The base: the birds' life, the factory's rules and the own helper classes, driven
// through the real scene.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

public class CoreTests
{
	// A saved game after the tutorial: these birds unlocked, `feed` on tray 1, the gauge at `gauge`.
	static void Garden(string feed, float gauge, params InventoryBird[] birds)
	{
		TestGame.StartAfterTutorial(() => {
			foreach (InventoryBird b in birds) PlayerPrefs.SetInt("bird_" + b, 1);
			PlayerPrefs.SetString("currentFeed_0", feed);
			PlayerPrefs.SetFloat("feedGage", gauge);
		});
		TestGame.Run("tap StartButton");
	}

	// Runs frames until `done` holds (at most `seconds` of game time); each frame calls `check`.
	static void Until(Func<bool> done, float seconds, Action check = null)
	{
		for (float t = 0; t < seconds && !done(); t += Host.FrameTime) {
			Host.Frame();
			if (check != null) check();
		}
	}

	static BirdController Ctrl(GameObject bird) { return bird.GetComponent<BirdController>(); }

	static bool Landed(GameObject bird) { return Ctrl(bird).getHitTarget() != ""; }

	// An angle in degrees as -180..180.
	static float Signed(float a) { a %= 360; return a > 180 ? a - 360 : a < -180 ? a + 360 : a; }

	// Run each frame: while a bird with the `species` controller flies and turns, its root bone
	// banks to that side. turns[0] counts such frames, turns[1] those banked the other way.
	static Action Banking(Type species, int[] turns)
	{
		float yaw = float.NaN;
		return () => {
			GameObject bird = TestGame.Birds().FirstOrDefault(g => g.GetComponent(species) != null);
			if (bird == null || Ctrl(bird).getActionStatus() != "Fly") { yaw = float.NaN; return; }
			float turn = Signed(bird.transform.eulerAngles.y - yaw), bank = Signed(bird.transform.Find("Root").localEulerAngles.z);
			yaw = bird.transform.eulerAngles.y;
			if (Math.Abs(turn) > 0.5f && Math.Abs(bank) > 0.5f) { turns[0]++; if (Math.Sign(turn) == Math.Sign(bank)) turns[1]++; }
		};
	}

	[Fact]
	public void AShakenBirdFleesAtOnceWithItsMark_AndIsGone()
	{
		Garden("BREAD_CRUMB", 100, InventoryBird.Passer_montanus_C, InventoryBird.Sturnus_cineraceus_M);
		Until(() => TestGame.Birds().Count(Landed) >= 2, 60);
		GameObject[] landed = TestGame.Birds().Where(Landed).ToArray();
		Assert.Contains("sprite IconExc(Clone): icon_exc", TestGame.Run("shake"));   // three frames and one second
		// Each leaves as its action ends: the sparrow's song, the longest, lasts two seconds.
		Func<GameObject, bool> leaving = b => b == null || Ctrl(b).getActionStatus() == "FlyAway";
		Until(() => landed.All(leaving), 1.5f);
		Assert.All(landed, b => Assert.True(leaving(b)));
		string screen = TestGame.Run("wait 10");
		Assert.All(landed, b => Assert.True(b == null));
		Assert.DoesNotContain("icon_exc", screen);
	}

	// The bulbul's scream (its special song, the only way to its record) achieves the record, and
	// the pop-up tells of it.
	[Fact]
	public void TheBulbulsScreamAchievesItsRecord_WithThePopUp()
	{
		Garden("NUTS", 100, InventoryBird.Hypsipetes_amaurotis_C);
		TrophyInventory ti = TestGame.Get<TrophyInventory>();
		TrophyController tc = TestGame.Get<TrophyController>();
		Until(() => ti.getTrophyValue(InventoryTrophy.Hypsipetes_amaurotis) == 3, 180);
		Assert.Equal(3, ti.getTrophyValue(InventoryTrophy.Hypsipetes_amaurotis));
		Assert.Equal(1, tc.playedSEInventory[(int)PlayedSE.Hypsipetes_amaurotis]);   // its song is now in the book
		string title = (string)tc.getTrophy(InventoryTrophy.Hypsipetes_amaurotis)["Title"];
		UILabel pop = null;
		Until(() => (pop = TestGame.Find("TrophyAchievePanel/Label")?.GetComponent<UILabel>()) != null && pop.text.EndsWith(title), 30);
		Assert.Equal("観察記録：" + title, pop.text);
	}

	// The swallow's butterfly flies in the butterfly folder: the birds folder holds birds only
	// (the records and the options read a BirdStatus from each), and a catch achieves the record.
	// The swallow aims 1.5 ahead of the butterfly (it prints that point), and banks to the side
	// it turns to.
	[Fact]
	public void TheSwallowCatchesAButterflyForItsRecord_ButterfliesStayOutOfTheBirdsFolder()
	{
		TextWriter stdout = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		TestGame.StartAfterTutorial(() => {
			PlayerPrefs.SetInt("bird_Hirundo_rustica_C", 1);
			PlayerPrefs.SetString("currentFeed_0", "INSECT");
			PlayerPrefs.SetString("currentFeed_1", "SMALL_FISH");
			PlayerPrefs.SetFloat("feedGage", 100);
		});
		TestGame.Run("tap StartButton");
		Transform folder = TestGame.Get<BirdFactory>().birdFolder.transform;
		bool butterfly = false, strangers = false;
		var aims = new System.Collections.Generic.List<float>();
		int[] turns = new int[2];
		Action banking = Banking(typeof(Hirundo_rustica), turns);
		try {
			Until(() => TestGame.Get<TrophyInventory>().getTrophyValue(InventoryTrophy.Hirundo_rustica) == 3, 600, () => {
				GameObject b = GameObject.FindGameObjectWithTag("Butterfly");
				butterfly |= b != null;
				strangers |= folder.Cast<Transform>().Any(t => t.GetComponent<BirdStatus>() == null);
				string[] lines = printed.ToString().Split('\n');
				printed.GetStringBuilder().Clear();
				string aim = lines.LastOrDefault(l => l.StartsWith("(") && l.Split(',').Length == 3);
				if (aim != null && b != null) {
					float[] v = aim.Trim('(', ')', '\r').Split(", ").Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
					aims.Add(Vector3.Distance(new Vector3(v[0], v[1], v[2]), b.transform.position + b.transform.forward * 1.5f));
				}
				banking();
			});
		} finally {
			Console.SetOut(stdout);
		}
		Assert.Equal(3, TestGame.Get<TrophyInventory>().getTrophyValue(InventoryTrophy.Hirundo_rustica));
		Assert.True(butterfly);
		Assert.False(strangers);
		Assert.NotEmpty(aims);
		Assert.All(aims, d => Assert.True(d < 0.15f));
		Assert.True(turns[0] > 10 && turns[1] == 0, turns[1] + " of " + turns[0]);
	}

	// After the ending the swift comes; in flight it banks to the side it turns to.
	[Fact]
	public void TheSwiftBanksToTheSideItTurnsTo()
	{
		TestGame.StartAfterTutorial(() => {
			PlayerPrefs.SetInt("ending", 1);
			PlayerPrefs.SetInt("bird_Apus_pacificus_C", 1);
			PlayerPrefs.SetString("currentFeed_0", "INSECT");
			PlayerPrefs.SetString("currentFeed_1", "GRAIN");
			PlayerPrefs.SetFloat("feedGage", 100);
		});
		TestGame.Run("tap StartButton");
		int[] turns = new int[2];
		Until(() => turns[0] > 30, 600, Banking(typeof(Apus_pacificus), turns));
		Assert.True(turns[0] > 30 && turns[1] == 0, turns[1] + " of " + turns[0]);
	}

	// Each active perch is handed out once; a freed one comes back; "other than num" is kept.
	[Fact]
	public void AReservedPerchIsNotHandedOutTwiceUntilFreed()
	{
		TestGame.StartAfterTutorial();
		TestGame.Run("tap StartButton", "wait 3");   // the garden shows; no feed, so no birds
		BirdFactory factory = TestGame.Get<BirdFactory>();
		Hashtable t;
		var taken = new System.Collections.Generic.List<int>();
		while ((t = factory.getBranchReservation(-1)) != null) taken.Add((int)t["num"]);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, taken.OrderBy(n => n));   // bt6, bt7 wait for the rock
		factory.setBranchReservation(3, false);
		Assert.Null(factory.getBranchReservation(3));
		t = factory.getBranchReservation(-1);
		Assert.Equal(3, (int)t["num"]);
		Assert.Equal("bt3", ((GameObject)t["target"]).name);
		Assert.True((bool)t["branch"]);
		Assert.Equal("gt", ((GameObject)factory.getGroundReservation(-1)["target"]).name.Substring(0, 2));
	}

	// The wallpaper's download (WWW_HOST on this machine) that fails prints the error and saves
	// nothing; a saved one is the wallpaper test's (OptionsSaveTests).
	[Fact]
	public void DownloaderPrintsTheErrorAndSavesNothingWhenTheDownloadFails()
	{
		string dir = Path.Combine(Path.GetTempPath(), "birdgarden-dl-" + Guid.NewGuid().ToString("N"));
		TextWriter stdout = Console.Out;
		var output = new StringWriter();
		try {
			Environment.SetEnvironmentVariable("UNITY_DATA_DIR", dir);
			Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:1");
			TestGame.StartAfterTutorial();
			Console.SetOut(output);
			TestGame.Get<ViewController>().StartCoroutine(Downloader.Download("http://www.birdgame.example/wallpaper.jpg"));
			TestGame.Run("wait 2");
			Assert.False(File.Exists(Path.Combine(dir, "wallpaper.jpg")));
			Assert.Contains("Download error: ", output.ToString());
		} finally {
			Console.SetOut(stdout);
			Environment.SetEnvironmentVariable("UNITY_DATA_DIR", null);
			Environment.SetEnvironmentVariable("WWW_HOST", null);
		}
	}
}
