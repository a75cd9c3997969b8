// Feeding and the birds on stage, driven through the player after the tutorial.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a saved game with StartAfterTutorial(Garden(...)), then enters the garden and
/// reads the results both from the screen dump and from the game objects.
/// </summary>
public class FeedingTests
{
	// A saved garden: watch points (all earned), the birds' states, usable feeds, the trays and the gauge.
	static Action Garden(int wp, string trays, float gauge, params string[] keys)
	{
		// The writes are returned as an action so that StartAfterTutorial runs them while it sets
		// up the save.
		return () => {
			PlayerPrefs.SetInt("watchPoint", wp);
			// Held and total points start equal. The tests read the amount spent as
			// getTotalWatchPoint() minus getWatchPoint().
			PlayerPrefs.SetInt("totalWP", wp);
			string[] t = trays.Split(',');
			// The trays are comma-separated by index. For example, "BREAD_CRUMB,NUTS" sets
			// currentFeed_0 and currentFeed_1 and leaves tray 2 unset.
			for (int i = 0; i < t.Length; i++) PlayerPrefs.SetString("currentFeed_" + i, t[i]);
			PlayerPrefs.SetFloat("feedGage", gauge);
			foreach (string k in keys) {
				string[] kv = k.Split('=');
				// Each key must be "name=integer". A key without '=' throws here.
				PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
			}
		};
	}

	/// <summary>
	/// These are two unlocked birds that come to bread crumbs, for tests that only need birds on
	/// stage.
	/// </summary>
	static readonly string[] SparrowsAndStarlings = { "bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1" };

	// Enters the garden and waits (at most two minutes) until n birds are on stage.
	static void EnterWithBirds(int n)
	{
		TestGame.Run("tap StartButton", "wait 3");
		// After three seconds it waits up to 120 more in one-second steps. The assert fails the
		// test if fewer than n birds came.
		for (int s = 0; s < 120 && TestGame.Birds().Length < n; s++) TestGame.Run("wait 1");
		Assert.True(TestGame.Birds().Length >= n);
	}

	static GameController Game { get { return TestGame.Get<GameController>(); } }

	static BirdStatus Status(GameObject bird) { return bird.GetComponent<BirdStatus>(); }

	[Fact]
	public void MixingFeedChargesTheTraysAndRefillsTheGauge()
	{
		TestGame.StartAfterTutorial(Garden(50, "BREAD_CRUMB", 30, "feed_NUTS=1", "feed_WORM=1",
			"bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1"));
		EnterWithBirds(2);

		string s = TestGame.Run("tap MixButton");
		Assert.Contains("sprite FeedDialogPanel/Feed01Button/Background: feed_BREAD_CRUMB", s);
		// Nothing has changed yet, so the cost is 0.
		Assert.Contains("label FeedDialogPanel/Cost: 0", s);

		// Usable and affordable: NUTS (10). Usable but dearer than 50 WP: WORM (100). Not usable: GRAIN.
		s = TestGame.Run("tap Feed02Button");
		Assert.Contains("NUTS", TestGame.Buttons(s));
		Assert.DoesNotContain("WORM", TestGame.Buttons(s));
		// WORM is shown without a lock because it is usable, but it is not tappable because it
		// costs more than the 50 points held.
		Assert.DoesNotContain("sprite FeedPanel/WORM/FeedLock", s);
		Assert.DoesNotContain("GRAIN", TestGame.Buttons(s));
		Assert.Contains("sprite FeedPanel/GRAIN/FeedLock: feed_lock_icon", s);

		s = TestGame.Run("tap NUTS");
		Assert.Contains("sprite FeedDialogPanel/Feed02Button/Background: feed_NUTS", s);
		Assert.Contains("label FeedDialogPanel/Cost: 10", s);

		TestGame.Run("tap OkButton");
		// Of the 50 points, 10 were spent, leaving 40 held against a total of 50.
		Assert.Equal(10, Game.getTotalWatchPoint() - Game.getWatchPoint());   // resetFeed charged the cost
		// The third tray was never set, so it reads null.
		Assert.Equal(new[] { "BREAD_CRUMB", "NUTS", null }, Game.getCurrentFeed());
		float f = Game.getFeedCount();
		Host.Frame();
		// After OK the gauge fills by 1 a frame.
		Assert.Equal(f + 1, Game.getFeedCount());
		TestGame.Run("wait 3");
		// Three seconds later it is full. The range allows for the slight drain by the birds on
		// stage.
		Assert.InRange(Game.getFeedCount(), 99.9f, 100f);
	}

	[Fact]
	public void ClosingTheFeedDialogKeepsTheTraysAndTheThirdTrayWaitsForVat()
	{
		TestGame.StartAfterTutorial(Garden(100, "BREAD_CRUMB,NUTS", 100, "feed_NUTS=1",
			"bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1"));
		EnterWithBirds(2);
		string s = TestGame.Run("tap MixButton");
		Assert.Contains("label FeedDialogPanel/Cost: 10", s);
		Assert.Contains("sprite FeedDialogPanel/Feed03Button/Background: feed_lock", s);
		// Without the VAT the third tray shows feed_lock and cannot be tapped.
		Assert.DoesNotContain("Feed03Button", TestGame.Buttons(s));

		// Emptying tray 2 drops the cost to 0. Closing the dialog then throws the change away: the
		// trays stay as saved, nothing is charged, and reopening shows NUTS again.
		s = TestGame.Run("tap Feed02Button", "tap EMPTY");
		Assert.Contains("sprite FeedDialogPanel/Feed02Button/Background: feed_EMPTY", s);
		Assert.Contains("label FeedDialogPanel/Cost: 0", s);
		s = TestGame.Run("tap CloseFeedDialogButton");
		Assert.Contains("view: Game  timeScale: 1", s);
		Assert.Contains("trays: BREAD_CRUMB, NUTS, -", s);
		Assert.Equal(Game.getTotalWatchPoint(), Game.getWatchPoint());
		s = TestGame.Run("tap MixButton");
		Assert.Contains("sprite FeedDialogPanel/Feed02Button/Background: feed_NUTS", s);

		// With the VAT bought the third tray opens.
		TestGame.StartAfterTutorial(Garden(100, "BREAD_CRUMB", 100, "item_VAT=2"));
		// This is a new save where the VAT is bought (item_VAT=2).
		s = TestGame.Run("tap StartButton", "wait 3", "tap MixButton");
		Assert.Contains("sprite FeedDialogPanel/Feed03Button/Background: feed_EMPTY", s);
		Assert.Contains("Feed03Button", TestGame.Buttons(s));
	}

	// The mistake the code checks: trays (saved) that cost more than the watch points held.
	[Fact]
	public void TraysDearerThanTheWatchPointsKeepOkDisabled()
	{
		// Only 20 points are held, but the saved trays include WORM at 100.
		TestGame.StartAfterTutorial(Garden(20, "BREAD_CRUMB,WORM", 100, "feed_WORM=1",
			"bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1"));
		EnterWithBirds(2);
		string s = TestGame.Run("tap MixButton");
		Assert.Contains("label FeedDialogPanel/Cost: 100", s);
		Assert.DoesNotContain("OkButton", TestGame.Buttons(s));
		// A tap on the disabled OK keeps the dialog open and charges nothing.
		s = TestGame.Run("tap OkButton");
		Assert.Contains("view: FeedDialog", s);
		Assert.Equal(Game.getTotalWatchPoint(), Game.getWatchPoint());
	}

	[Fact]
	public void TheGaugeDrainsPerBirdAndEmptyNoBirdComes()
	{
		// The gauge starts at only 0.4, so it runs dry within seconds.
		TestGame.StartAfterTutorial(Garden(0, "BREAD_CRUMB", 0.4f, SparrowsAndStarlings));
		EnterWithBirds(2);
		// Over a second with the same birds on stage.
		int n = 0;
		float f = 0;
		// The loop measures one second at a time, up to five tries, until the bird count before
		// and after the second is the same. The first pass always runs.
		for (int i = 0; i < 5 && (i == 0 || n != TestGame.Birds().Length); i++) {
			n = TestGame.Birds().Length;
			f = Game.getFeedCount();
			TestGame.Run("wait 1");
		}
		Assert.Equal(n, TestGame.Birds().Length);
		// The drain is 0.02 per bird per second. With two birds the gauge falls 0.04 in the
		// measured second.
		Assert.Equal(f - 0.02f * n, Game.getFeedCount(), 3);

		// At that rate 0.4 lasts about ten seconds, well inside the 60.
		for (int i = 0; i < 60 && Game.getFeedCount() > 0; i++) TestGame.Run("wait 1");
		Assert.Equal(0, Game.getFeedCount());
		int total = Game.getTotalBird();
		TestGame.Run("wait 120");
		// getTotalBird does not grow in two minutes, so no bird arrived with the gauge empty, and
		// those present have left.
		Assert.Equal(total, Game.getTotalBird());
		Assert.Empty(TestGame.Birds());
	}

	[Fact]
	public void BirdsComeByWhatTheyEatUpToTheCap()
	{
		// Sturnus_cineraceus_F eats crumbs but is locked; the bulbul is unlocked but eats nuts.
		TestGame.StartAfterTutorial(Garden(0, "BREAD_CRUMB", 100,
			"bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1", "bird_Hypsipetes_amaurotis_C=1"));
		TestGame.Run("tap StartButton");
		// Over three minutes this tallies the species seen, the most birds on stage at once, and
		// whether the name list closed up after a bird left.
		HashSet<InventoryBird> seen = new HashSet<InventoryBird>();
		int most = 0;
		bool listClosedUp = false;
		for (int t = 0; t < 180; t++) {
			string s = TestGame.Run("wait 1");
			GameObject[] birds = TestGame.Birds();
			foreach (GameObject b in birds) seen.Add(Status(b).birdType);
			most = Math.Max(most, birds.Length);
			string[] perches = birds.Select(b => b.GetComponent<BirdController>().getHitTarget()).Where(p => p != "").ToArray();
			// The empty string means a bird has no perch, so it is filtered out before checking
			// for duplicates.
			Assert.Equal(perches.Length, perches.Distinct().Count());   // a perch is never shared
			// One name a bird, in the list's first places, with its points and no name until recorded.
			string[] names = s.Split('\n').Where(l => l.StartsWith("label HUDPanel/BirdNameList/")).ToArray();
			Assert.Equal(birds.Length, names.Length);
			for (int i = 0; i < names.Length; i++)
				Assert.StartsWith("label HUDPanel/BirdNameList/NameLabel" + i + ": ?????・・・・・", names[i]);
			// There are fewer birds than at the peak, yet the labels above still run from
			// NameLabel0 without gaps, so the list closed up.
			if (most > birds.Length && birds.Length > 0) listClosedUp = true;
		}
		Assert.Equal(new[] { InventoryBird.Passer_montanus_C, InventoryBird.Sturnus_cineraceus_M }, seen.OrderBy(b => b));
		// No more than four birds are ever on stage.
		Assert.Equal(4, most);
		Assert.True(listClosedUp);

		BirdInventory bi = TestGame.Get<BirdInventory>();
		int sparrows = bi.getBirdCount(InventoryBird.Passer_montanus_C), starlings = bi.getBirdCount(InventoryBird.Sturnus_cineraceus_M);
		Assert.Equal(sparrows + starlings, Game.getTotalBird());
		// Points start at 0 and come at 5 per sparrow and 8 per starling. For example, 3 sparrows
		// and 2 starlings give 31.
		Assert.Equal(5 * sparrows + 8 * starlings, Game.getWatchPoint());
	}

	[Fact]
	public void BirdsFlyInPerchWalkSingTurnAndLeave()
	{
		TestGame.StartAfterTutorial(Garden(0, "BREAD_CRUMB", 100, SparrowsAndStarlings));
		TestGame.Run("tap StartButton");
		HashSet<string> acts = new HashSet<string>(), perches = new HashSet<string>(), clips = new HashSet<string>();
		HashSet<(GameObject, string)> landings = new HashSet<(GameObject, string)>();
		bool notes = false, sang = false;
		string[] clipNames = { "Walk", "Tweet", "SpecialAction", "Habit", "Turn", "Landing" };
		GameObject first = null;
		for (int frame = 0; frame < 30 * 150; frame++) {
			Host.Frame();
			foreach (GameObject b in TestGame.Birds()) {
				BirdController bc = b.GetComponent<BirdController>();
				acts.Add(bc.getActionStatus());
				string perch = bc.getHitTarget();
				// Just landed: on the perch it reserved, standing on a branch or the ground as the perch is.
				if (perch != "" && landings.Add((b, perch))) {
					Assert.True(Vector3.Distance(b.transform.position, TestGame.Find(perch).transform.position) < 0.3f);
					// Perch names starting "bt" are branches; the rest are ground.
					Assert.Equal(perch.StartsWith("bt") ? "Branch" : "Ground", bc.getStandPos());
				}
				perches.Add(perch);
				first = first ?? b;
				foreach (string c in clipNames) if (b.animation.IsPlaying(c)) clips.Add(c);
				notes |= b.GetComponentsInChildren(typeof(ParticleSystem)).Any(p => ((ParticleSystem)p).isPlaying);
			}
			// The events are cleared each frame, so every frame is checked only for its own
			// sounds.
			sang |= Host.Events.Any(e => e.EndsWith("_call"));
			Host.Events.Clear();
		}
		Assert.Subset(acts, new HashSet<string> { "Fly", "Landing", "Idle", "Walk", "Tweet", "FlyToLanding", "FlyAway" });
		Assert.Contains(perches, p => p.StartsWith("bt"));
		Assert.Contains(perches, p => p.StartsWith("gt"));
		Assert.Equal(clipNames.OrderBy(c => c), clips.OrderBy(c => c));
		Assert.True(notes);
		Assert.True(sang);
		Assert.True(first == null);   // gone, and out of the factory's list
		// first == null holds for any destroyed object. ReferenceEquals makes sure the list does
		// not still hold that exact object.
		Assert.DoesNotContain(TestGame.Get<BirdFactory>().getBirdsList(), b => ReferenceEquals(b, first));
	}

	[Fact]
	public void TappingAnUnrecordedBirdRecordsIt()
	{
		// Nuts are usable, so the bulbul is unlocked once a capture checks the feeds.
		TestGame.StartAfterTutorial(Garden(0, "BREAD_CRUMB", 100, "feed_NUTS=1",
			"bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=3"));   // the starlings are recorded
		TestGame.Run("tap StartButton");
		// It waits until at least two birds are on stage and a sparrow stands idle to be tapped.
		for (int s = 0; s < 120 && !(TestGame.Birds().Length >= 2 && TestGame.Birds().Any(b =>
			Status(b).birdType == InventoryBird.Passer_montanus_C && b.GetComponent<BirdController>().getActionStatus() == "Idle")); s++)
			TestGame.Run("wait 1");

		string screen = TestGame.Run("bird Passer_montanus_C");
		Assert.Contains("view: Capture  timeScale: 0", screen);
		Assert.Contains("label CapturePanel/BirdName: スズメ", screen);
		Assert.Contains("sound: captureSE", screen);
		BirdInventory bi = TestGame.Get<BirdInventory>();
		// The capture raises the sparrow from 1 to 2 and unlocks the bulbul from 0 to 1. Both
		// records involving the sparrow reach 2.
		Assert.Equal(2, bi.getBirdValue(InventoryBird.Passer_montanus_C));
		Assert.Equal(1, bi.getBirdValue(InventoryBird.Hypsipetes_amaurotis_C));
		TrophyInventory ti = TestGame.Get<TrophyInventory>();
		Assert.Equal(2, ti.getTrophyValue(InventoryTrophy.Passer_montanus));
		Assert.Equal(2, ti.getTrophyValue(InventoryTrophy.Passer_and_Sturnus));

		screen = TestGame.Run("tap CapturePanel/OkButton");
		Assert.Contains("view: Game  timeScale: 1", screen);
		Assert.DoesNotContain("CapturePanel", screen);
		// Once recorded, the sparrow's line shows its name and its 5 points.
		Assert.Contains("スズメ・・・・・5WP", screen);
	}

	[Fact]
	public void TappingRecordedBirdsScaresThemAway()
	{
		// Both species are saved at 3 (recorded), so a tap scares instead of capturing.
		TestGame.StartAfterTutorial(Garden(0, "BREAD_CRUMB", 100, "bird_Passer_montanus_C=3", "bird_Sturnus_cineraceus_M=3"));
		EnterWithBirds(3);
		GameObject[] birds = TestGame.Birds();
		TestGame.Run("bird " + birds[0].name);
		// That bird flies off (and may be gone already); the others stay.
		Assert.Equal(1, birds.Count(b => b == null || b.GetComponent<BirdController>().getActionStatus() == "FlyAway"));
		Assert.Equal(birds.Length - 1, birds.Count(b => b != null && !Status(b).getShaked()));
		// A second tap within 3 s scares them all.
		TestGame.Run("bird " + birds.First(b => b != null && !Status(b).getShaked()).name);
		Assert.All(birds, b => Assert.True(b == null || Status(b).getShaked()));
	}

	// Runs the garden (at most ten minutes) until every record is achieved; returns the pop-ups shown.
	static List<string> RunUntilAchieved(params InventoryTrophy[] records)
	{
		TrophyInventory ti = TestGame.Get<TrophyInventory>();
		List<string> popups = new List<string>();
		// The pop-ups come one at a time, five seconds each.
		for (int t = 0, after = 0; t < 600 && after < 5 * records.Length + 5; t++) {
			popups.AddRange(TestGame.Run("wait 1").Split('\n').Where(l => l.StartsWith("label TrophyAchievePanel/Label: ")));
			if (records.All(r => ti.getTrophyValue(r) == 3)) after++;
		}
		Assert.All(records, r => Assert.Equal(3, ti.getTrophyValue(r)));
		// This keeps only the text after "label TrophyAchievePanel/Label: ". Duplicates are
		// dropped because a pop-up stays on screen across several waits.
		return popups.Select(l => l.Substring(l.IndexOf(": ") + 2)).Distinct().ToList();
	}

	[Fact]
	public void SpecialDisplaysAwardTheirRecordsAndMarkTheSongHeard()
	{
		// The warbler displays (only a male does), the cuckoo only on a rock perch.
		TestGame.StartAfterTutorial(Garden(0, "INSECT,WORM", 100, "item_BUSH=2", "item_ROCK=2", "feed_INSECT=1", "feed_WORM=1",
			"bird_Cettia_diphone_C=1", "bird_Cuculus_poliocephalus_C=1"), 2);
		TestGame.Run("tap StartButton");
		List<string> popups = RunUntilAchieved(InventoryTrophy.Cettia_diphone, InventoryTrophy.Cuculus_poliocephalus);
		Assert.Contains("観察記録：春の訪れ", popups);
		Assert.Contains("観察記録：万葉の詩", popups);
		int[] heard = TestGame.Get<TrophyController>().playedSEInventory;
		Assert.Equal(1, heard[(int)PlayedSE.Cettia_diphone]);
		Assert.Equal(1, heard[(int)PlayedSE.Cuculus_poliocephalus]);
	}

	[Fact]
	public void FlockRecordsAreCheckedAsBirdsLandAndSing()
	{
		// Six places (bush and rock): a starling flock, then sparrows with starlings.
		TestGame.StartAfterTutorial(Garden(0, "BREAD_CRUMB", 100, "item_BUSH=2", "item_ROCK=2",
			"bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1", "bird_Sturnus_cineraceus_F=1"), 2);
		TestGame.Run("tap StartButton");
		List<string> popups = RunUntilAchieved(InventoryTrophy.Sturnus_cineraceus, InventoryTrophy.Passer_and_Sturnus);
		Assert.Contains("観察記録：押し寄せるムクドリ", popups);
		Assert.Contains("観察記録：人里の仲良し鳥", popups);
	}

	// Butterflies under the garden's "Butterfly" folder (those the game sends now and then).
	static GameObject[] Butterflies()
	{
		// Only active objects with a ButterflyController directly under an object named
		// "Butterfly" count.
		return Host.Objects().Where(g => g.activeInHierarchy && g.GetComponent<ButterflyController>() != null
			&& g.transform.parent != null && g.transform.parent.name == "Butterfly").ToArray();
	}

	[Fact]
	public void ButterfliesComeNowAndThenOnceTheBushIsBoughtAndFlyOff()
	{
		// The bush is saved at 1 and bought in the shop with the 1000 points. The assert below
		// shows the purchase raises it to 2.
		TestGame.StartAfterTutorial(Garden(1000, "BREAD_CRUMB", 100, "item_BUSH=1", "bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1"));
		EnterWithBirds(2);
		TestGame.Run("tap ItemShopButton", "tap BUSH/PurchaseButton", "tap FeedUnlockPanel/OkButton", "tap ItemShopPanel/BackButton");
		Assert.Equal(2, TestGame.Get<ItemInventory>().getItemValue(InventoryItem.BUSH));
		// It waits up to 300 seconds in half-second steps for one butterfly.
		for (int i = 0; i < 600 && Butterflies().Length == 0; i++) TestGame.Run("wait 0.5");
		// Single also asserts that exactly one came.
		GameObject butterfly = Butterflies().Single();
		Vector3 start = butterfly.transform.position;
		TestGame.Run("wait 1");
		Assert.NotEqual(start, butterfly.transform.position);
		TestGame.Run("wait 2");
		// Within three seconds of being seen moving, the butterfly is destroyed.
		Assert.True(butterfly == null);

		// Without the bush none comes.
		TestGame.StartAfterTutorial(Garden(0, "BREAD_CRUMB", 100, "bird_Passer_montanus_C=1", "bird_Sturnus_cineraceus_M=1"));
		EnterWithBirds(2);
		// Without the bush, none may appear at any point in 300 seconds.
		for (int i = 0; i < 600; i++) {
			TestGame.Run("wait 0.5");
			Assert.Empty(Butterflies());
		}
	}
}
