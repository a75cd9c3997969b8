// The bird book and the bird detail, driven through the player's commands.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a fresh saved game through Open and then drives text commands through
/// TestGame.Run. The string it returns is the screen dump, and the assertions match lines in it
/// such as "label path: text". TestGame.Buttons(s) gives the names that can be tapped.
/// </summary>
public class BookTests
{
	// A saved game with recorded birds (2 new, 3 seen in the book) and unrecorded ones (0 locked, 1 unlocked).
	static void Open(Action more = null)
	{
		TestGame.StartAfterTutorial(() => {
			PlayerPrefs.SetInt("bird_Passer_montanus_C", 3);
			PlayerPrefs.SetInt("bird_Sturnus_cineraceus_F", 2);
			PlayerPrefs.SetInt("bird_Parus_minor_M", 2);
			PlayerPrefs.SetInt("bird_Lanius_bucephalus_M", 2);
			PlayerPrefs.SetInt("bird_Hypsipetes_amaurotis_C", 1);
			PlayerPrefs.SetInt("bird_Apus_pacificus_C", 2);
			// This count is what the detail later shows as "Watch: 3" and what the shared text
			// gives as "3羽".
			PlayerPrefs.SetInt("birdCount_Parus_minor_M", 3);
			// The extra keys are written inside the same setup callback, so values such as ending,
			// another bird or a trophy are in place before the game loads the save.
			if (more != null) more();
		});
		// Every test starts in the running garden, five seconds after the start button.
		TestGame.Run("tap StartButton", "wait 5");
	}

	static int Count(string screen, string text) { return Regex.Matches(screen, Regex.Escape(text)).Count; }

	[Fact]
	public void BookPausesAndShowsRecordedBirdsNewBadgesUnknownsAndRate()
	{
		Open();
		string s = TestGame.Run("tap BookButton");
		Assert.Contains("view: Book  timeScale: 0", s);
		Assert.Contains("label BirdBook/BookGrid/BookPage_0/Label_Passer_montanus_C: スズメ", s);
		// The sparrow is saved at 3 (seen) and has no New badge. The tit, saved at 2, gets
		// icon_new.
		Assert.DoesNotContain("Passer_montanus_C/New", s);
		Assert.Contains("sprite BirdBook/BookGrid/BookPage_0/Parus_minor_M/New: icon_new", s);
		// The bulbul is saved at 1 (unlocked but unrecorded). It shows ????? and a blackout body,
		// and it is not among the buttons.
		Assert.Contains("label BirdBook/BookGrid/BookPage_0/Label_Hypsipetes_amaurotis_C: ?????", s);
		Assert.Equal("blackout(Clone)", TestGame.Find("Hypsipetes_amaurotis_C/Body").renderer.material.mainTexture.name);
		Assert.Contains("Parus_minor_M", TestGame.Buttons(s));
		Assert.DoesNotContain("Hypsipetes_amaurotis_C", TestGame.Buttons(s));
		// Recorded birds are those at 2 or 3, but the swift is left out before the ending. That
		// gives 4 / 64 = 6.25, shown as 6.
		Assert.Contains("label BirdBook/CompRate: 6%", s);   // 4 of the 64 birds before the ending
		// Before the ending there is no ninth page and no indicator for it.
		Assert.Null(TestGame.Find("BookPage_8"));
		Assert.DoesNotContain("Indicate_8", s);

		TestGame.Run("back");
		// The capture goes straight to BirdInventory while the book is closed. Reopening the book
		// then shows the bulbul named, badged New and tappable.
		TestGame.Get<BirdInventory>().birdCapture(InventoryBird.Hypsipetes_amaurotis_C);
		s = TestGame.Run("tap BookButton");
		Assert.Contains("label BirdBook/BookGrid/BookPage_0/Label_Hypsipetes_amaurotis_C: ヒヨドリ", s);
		Assert.Contains("sprite BirdBook/BookGrid/BookPage_0/Hypsipetes_amaurotis_C/New: icon_new", s);
		Assert.Contains("Hypsipetes_amaurotis_C", TestGame.Buttons(s));
		// Five of 64 is 7.81, shown as 7%, so the rate is cut down to a whole number and not
		// rounded.
		Assert.Contains("label BirdBook/CompRate: 7%", s);
	}

	[Fact]
	public void AfterTheEndingTheLastPageShowsTheSwiftWhoOnlyIdles()
	{
		Open(() => PlayerPrefs.SetInt("ending", 1));
		string s = TestGame.Run("tap BookButton");
		// With ending set, the swift counts too: 5 / 70 = 7.14, shown as 7.
		Assert.Contains("label BirdBook/CompRate: 7%", s);   // 5 of all 70
		// The indicator jumps straight to the last page, which has no right button.
		s = TestGame.Run("tap Indicate_8");
		Assert.Contains("label BirdBook/BookGrid/BookPage_8/Label_Apus_pacificus_C: アマツバメ", s);
		Assert.DoesNotContain("ButtonRight", TestGame.Buttons(s));
		TestGame.Run("tap Apus_pacificus_C");
		Assert.IsType<Thumb_Apus_pacificus>(TestGame.Find("DetailPanel/BirdThumb").GetComponent<BirdThumbController>());
		Assert.Contains("detail bird Apus_pacificus_C: Idle", TestGame.Run("wait 6"));
	}

	[Fact]
	public void PagingBySwipeButtonsAndIndicator()
	{
		Open();
		TestGame.Run("tap BookButton");
		// On the first page there is no left button.
		Assert.DoesNotContain("ButtonLeft", TestGame.Buttons(TestGame.Run("show")));
		string s = TestGame.Run("swipe -300");
		Assert.Contains("BookPage_1/Label_Zosterops_japonicus_C", s);
		// Only the current page's labels are in the dump, and its own indicator is not tappable
		// while the others are.
		Assert.DoesNotContain("BookPage_0/", s);
		Assert.DoesNotContain("Indicate_1", TestGame.Buttons(s));
		Assert.Contains("Indicate_0", TestGame.Buttons(s));
		Assert.Contains("ButtonLeft", TestGame.Buttons(s));
		Assert.Contains("BookPage_2/Label_Turdus_chrysolaus_M", TestGame.Run("tap ButtonRight"));
		s = TestGame.Run("tap Indicate_7");
		Assert.Contains("BookPage_7/Label_Pitta_nympha_C", s);
		Assert.DoesNotContain("ButtonRight", TestGame.Buttons(s));
		Assert.Contains("BookPage_6/Label_Lanius_bucephalus_M: モズ ♂", TestGame.Run("tap ButtonLeft"));
		Assert.Contains("BookPage_5/", TestGame.Run("swipe 300"));
		Assert.Contains("BookPage_5/", TestGame.Run("swipe 100"));   // less than a quarter screen: stays
		// The grid reports 6 while BookPage_5 is shown. After indicator 7, left and swipe 300 it
		// is on the sixth page counting from 1, and the 100-pixel swipe did not move it.
		Assert.Equal(6, TestGame.Find("BookGrid").GetComponent<OnSwipe>().getCurrentPage());
	}

	[Fact]
	public void TappingARecordedBirdOpensItsDetailWithTheTurningBird()
	{
		Open();
		TestGame.Run("tap BookButton");
		string s = TestGame.Run("tap Parus_minor_M");
		Assert.Contains("view: Detail  timeScale: 0", s);
		// The detail gives the long name "（オス）". The book label uses "♂" instead.
		Assert.Contains("label DetailPanel/BirdName: シジュウカラ（オス）", s);
		Assert.Contains("label DetailPanel/SciName: Parus minor", s);
		// The explanation is compared with BirdDetail's own "Exp" text, not a literal.
		Assert.Contains("label DetailPanel/Explain: " + TestGame.Get<BirdDetail>().Detail("Parus_minor_M")["Exp"], s);
		Assert.Contains("label DetailPanel/Season: [留鳥]", s);
		Assert.Contains("sprite DetailPanel/RareIcon: icon_rare_", s);
		Assert.Contains("label DetailPanel/Feed: 木の実 + 昆虫", s);
		Assert.Contains("label DetailPanel/Watch: 3", s);
		Assert.Contains("label DetailPanel/WP: " + TestGame.Find("Parus_minor_M").GetComponent<BirdStatus>().wp, s);
		// Opening the detail of a new bird clears its New badge and raises its saved value from 2
		// to 3.
		Assert.DoesNotContain("Parus_minor_M/New", s);
		Assert.Equal(3, TestGame.Get<BirdInventory>().getBirdValue(InventoryBird.Parus_minor_M));
		Assert.Contains("detail bird Parus_minor_M: Walk (facing 240)", s);
		// The waits add up: HabitAction at 4 s, Tweet at 7 s and Idle at 9.5 s after the detail
		// opened.
		Assert.Contains("detail bird Parus_minor_M: HabitAction", TestGame.Run("wait 4"));
		Assert.Contains("detail bird Parus_minor_M: Tweet", TestGame.Run("wait 3"));
		Assert.Contains("detail bird Parus_minor_M: Idle", TestGame.Run("wait 2.5"));
		// A 60-pixel drag turns the thumbnail from facing 240 to facing 180.
		Assert.Contains("(facing 180)", TestGame.Run("drag BirdThumb 60 0"));
	}

	[Fact]
	public void HuntersEatSmallBirdsToo()
	{
		Open();
		// The shrike is on the seventh page, so Indicate_6 comes before tapping it.
		TestGame.Run("tap BookButton", "tap Indicate_6");
		Assert.Contains("label DetailPanel/Feed: 昆虫 + イモムシ, 小鳥", TestGame.Run("tap Lanius_bucephalus_M"));
	}

	[Fact]
	public void SongButtonPlaysTheCallOncePerPress()
	{
		Open(() => PlayerPrefs.SetInt("bird_Tarsiger_cyanurus_F", 2));
		TestGame.Run("tap BookButton");
		string s = TestGame.Run("tap Passer_montanus_C");
		Assert.Contains("SongButton", TestGame.Buttons(s));
		// Each press must give the call exactly once. Count matches the text literally through
		// Regex.Escape.
		Assert.Equal(1, Count(TestGame.Run("tap SongButton"), "sound: Passer_montanus_C_call"));
		Assert.Equal(1, Count(TestGame.Run("tap SongButton"), "sound: Passer_montanus_C_call"));
		// A bird opened next shows its own state, not the sparrow's.
		Assert.DoesNotContain("SongButton", TestGame.Buttons(TestGame.Run("tap CloseButton", "tap Tarsiger_cyanurus_F")));
	}

	[Fact]
	public void SongButtonShowsOnceTheSongTrophyIsWonAndIsSilentWithTweetsOff()
	{
		Open(() => {
			// The bulbul is recorded and its trophy is at 3, so the button shows. With
			// option_tweet at 0, a press plays no "_call" sound.
			PlayerPrefs.SetInt("bird_Hypsipetes_amaurotis_C", 2);
			PlayerPrefs.SetInt("trophy_Hypsipetes_amaurotis", 3);
			PlayerPrefs.SetFloat("option_tweet", 0);
		});
		TestGame.Run("tap BookButton");
		Assert.Contains("SongButton", TestGame.Buttons(TestGame.Run("tap Hypsipetes_amaurotis_C")));
		Assert.DoesNotContain("_call", TestGame.Run("tap SongButton"));
	}

	[Fact]
	public void SearchAndShareUseTheDetailsText()
	{
		Open();
		TestGame.Run("tap BookButton", "tap Parus_minor_M");
		// The name and the count 3 saved in Open end every shared text.
		string shared = " シジュウカラ（オス） を3羽観察しました。";
		Assert.Contains("open URL: http://www.google.co.jp/search?q=シジュウカラ（オス）", TestGame.Run("tap SearchButton"));
		Assert.Matches("share Twitter: .*" + shared, TestGame.Run("tap DetailPanel/ButtonTwitter"));
		// These are regular expressions, so the "?" of the URL is escaped.
		Assert.Matches("open URL: https://m.facebook.com/sharer.php\\?u=.*&t=.*" + shared, TestGame.Run("tap DetailPanel/ButtonFacebook"));
		Assert.Matches("open URL: line://msg/text/.*" + shared, TestGame.Run("tap DetailPanel/ButtonLine"));
	}

	[Fact]
	public void CloseReturnsToTheBookAndBackToTheRunningGame()
	{
		Open();
		TestGame.Run("tap BookButton", "tap Parus_minor_M");
		// Close goes back to the still-paused book on its first page and removes the thumbnail.
		string s = TestGame.Run("tap CloseButton");
		Assert.Contains("view: Book  timeScale: 0", s);
		Assert.Contains("label BirdBook/BookGrid/BookPage_0/Label_Parus_minor_M: シジュウカラ ♂", s);
		Assert.Null(TestGame.Find("BirdThumb"));
		Assert.Contains("Indicate_1", TestGame.Buttons(s));
		// Back from the book restarts time and destroys the book.
		s = TestGame.Run("back");
		Assert.Contains("view: Game  timeScale: 1", s);
		Assert.Contains("BookButton", TestGame.Buttons(s));
		Assert.Null(TestGame.Find("BirdBook"));
		float t = Time.time;
		TestGame.Run("wait 2");
		// Time.time must have moved about two seconds. 1.9 leaves room for the stepping of frames.
		Assert.True(Time.time - t > 1.9f);
	}
}
