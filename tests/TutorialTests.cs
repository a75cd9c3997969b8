// The tutorial: the prologue from a fresh save to the game, played with the player's commands.
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	// The prologue, step by step; played in this order they make the whole tutorial.
	static readonly string[] ToMix = { "tap StartButton", "wait 6",
		"tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton" };
	static readonly string[] Mix = { "tap MixButton", "tap Feed01Button", "tap BREAD_CRUMB", "tap OkButton", "wait 5" };
	static readonly string[] Capture = { "bird Passer_montanus_C_0" };
	static readonly string[] ToBook = { "tap CapturePanel/OkButton", "tap NextButton", "tap BookButton", "tap Passer_montanus_C" };
	static readonly string[] ToShake = { "tap DetailPanel/CloseButton", "tap BirdBook/BackButton",
		"tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton",
		"tap ItemShopButton", "tap ItemShopPanel/BackButton", "tap NextButton", "tap NextButton", "tap NextButton",
		"tap TrophyButton", "tap TrophyPanel/BackButton", "tap NextButton", "tap NextButton", "tap NextButton" };
	static readonly string[] ToGame = { "wait 5", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton", "tap NextButton" };

	static string[] Steps(params string[][] steps) { return steps.SelectMany(s => s).ToArray(); }

	static bool ArrowAbove(string button)
	{
		Vector3 d = TestGame.Find("Arrow").transform.position - TestGame.Find(button).transform.position;
		return System.Math.Abs(d.x) < 0.001f && d.y > 0;
	}

	[Fact]
	public void PrologueLeadsFromTheFirstStartToTheGame()
	{
		TestGame.Start();
		Assert.Contains("まずは[FF6633]調合ボタン[-]をタップだ。", TestGame.Run(ToMix));
		Assert.True(ArrowAbove("MixButton"));
		TestGame.Run(Mix[0]);
		Assert.True(ArrowAbove("Feed01Button"));   // the tray to fill
		string screen = TestGame.Run(Mix.Skip(1).ToArray());
		Assert.Contains("trays: BREAD_CRUMB, -, -", screen);
		Assert.Contains("NameLabel0: ?????・・・・・5WP", screen);
		Assert.Contains("watch points: 5", screen);
		Assert.True(TestGame.Get<GameController>().getFeedCount() > 90);   // the gauge filled
		Assert.IsType<TutorialBirdController>(TestGame.Birds().Single().GetComponent<BirdController>());
		Assert.Contains("CapturePanel/BirdName: スズメ", TestGame.Run(Capture));
		Assert.Contains("DetailPanel/BirdName: スズメ", TestGame.Run(ToBook));
		Assert.Contains("sprite ShakeSign: shake", TestGame.Run(ToShake));
		Assert.DoesNotContain("bird Passer_montanus_T_0", TestGame.Run("shake", "wait 5"));
		screen = TestGame.Run(ToGame);
		Assert.Contains("view: Game", screen);
		Assert.Contains("buttons: OptionButton, FeedTray01, FeedTray02, MixButton, BookButton, TrophyButton, ItemShopButton", screen);
		Assert.DoesNotContain("TutorialPanel", screen);
		TestGame.Run("wait 30");
		Assert.NotEmpty(TestGame.Birds());

		Program.Start(1);   // the next launch goes straight to the game
		Assert.Contains("view: Game", TestGame.Run("tap StartButton", "wait 3"));
		Assert.Equal(1, TestGame.Get<GameController>().getTutorial());
	}

	// The ending that follows the prologue in the same run speaks from its first line: every bird
	// but the starling is recorded, and it is caught after the prologue.
	[Fact]
	public void EndingAfterThePrologueSpeaksFromItsFirstLine()
	{
		TestGame.Start(() => {
			for (int b = 2; b <= 64; b++) PlayerPrefs.SetInt("bird_" + (InventoryBird)b, 3);
			PlayerPrefs.SetInt("bird_" + InventoryBird.Sturnus_cineraceus_F, 1);
		});
		TestGame.Run(Steps(ToMix, Mix, Capture, ToBook, ToShake, new[] { "shake" }, ToGame));
		for (int i = 0; i < 60 && !TestGame.Birds().Any(b => b.name.StartsWith("Sturnus_cineraceus_F")); i++) TestGame.Run("wait 2");
		TestGame.Run("bird Sturnus_cineraceus_F");
		Assert.Contains("SpeechLabel: ありがとう！", TestGame.Run("tap CapturePanel/OkButton", "tap NextButton"));
		Assert.Equal(0, TestGame.Get<GameController>().getEnding());
	}

	// The back button of the book, shop and records brings the tutorial back (view "TutorialBack"):
	// the buttons are locked again, and in the shake step a tap on the sparrow sends it away too.
	[Fact]
	public void BackButtonResumesTheTutorial()
	{
		TestGame.Start();
		TestGame.Run(Steps(ToMix, Mix, Capture, ToBook));
		string screen = TestGame.Run("tap DetailPanel/CloseButton", "tap BirdBook/BackButton");
		Assert.Contains("view: TutorialBack", screen);
		Assert.Contains("SpeechLabel: （かなり消しちゃってるな…）", screen);
		Assert.Contains("buttons: FeedTray01, NextButton", screen);
		TestGame.Run(ToShake.Skip(2).ToArray());
		Assert.Contains("bird Passer_montanus_T_0: FlyAway", TestGame.Run("bird Passer_montanus_T_0"));
		Assert.Contains("SpeechLabel: ちなみにこのデジスコは", TestGame.Run("wait 5"));
	}

	// Not shaken, the sparrow leaves by itself after 30 s and the tutorial goes on.
	[Fact]
	public void SparrowLeavesByItselfInTheShakeStep()
	{
		TestGame.Start();
		TestGame.Run(Steps(ToMix, Mix, Capture, ToBook, ToShake));
		Assert.Contains("bird Passer_montanus_T_0", TestGame.Run("wait 25"));
		Assert.Contains("SpeechLabel: ちなみにこのデジスコは", TestGame.Run("wait 10"));
	}

	// Quitting in the middle wipes the save (DataSave), so the next launch starts the tutorial afresh.
	[Fact]
	public void UnfinishedTutorialStartsAgainOnTheNextLaunch()
	{
		TestGame.Start(() => PlayerPrefs.SetInt("watchPoint", 777));
		TestGame.Run(Steps(ToMix, Mix, Capture, new[] { "tap CapturePanel/OkButton", "quit" }));
		Program.Start(1);
		Assert.Contains("SpeechLabel: やあ、よく来たね。", TestGame.Run("tap StartButton", "wait 6"));
		Assert.Equal(0, TestGame.Get<GameController>().getWatchPoint());
		Assert.Equal(0, TestGame.Get<BirdInventory>().getBirdValue(InventoryBird.Passer_montanus_C));
	}
}
