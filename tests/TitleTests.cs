// The title screen: launch, the banner, help, the back key and quit, sounds, layout helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test and disposes it afterwards. Dispose therefore clears
/// BANNER_URL after every test, and each banner test sets it again.
/// </summary>
public class TitleTests : IDisposable
{
	public void Dispose() { Environment.SetEnvironmentVariable("BANNER_URL", null); }

	static int FreePort()
	{
		// Binding port 0 picks a free loopback port. It is closed again, so nothing listens there
		// until it is reused.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// The banner list (and any image) on this machine; BANNER_URL names its list.
	sealed class BannerServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		/// <summary>
		/// Request paths are added from handler tasks under a lock and read by the test afterwards.
		/// </summary>
		public readonly List<string> Requests = new List<string>();
		public readonly int Port = FreePort();

		// The list is answered once `answer` (if any) completes.
		public BannerServer(Func<int, string> list, Task answer = null)
		{
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			listener.Start();
			Environment.SetEnvironmentVariable("BANNER_URL", "http://127.0.0.1:" + Port + "/banner.txt");
			// The list is built with this server's port so that its image lines point back here.
			byte[] text = Encoding.UTF8.GetBytes(list(Port));
			Task.Run(async () => {
				while (true) {
					HttpListenerContext c;
					// GetContextAsync throws once the listener is closed, which ends this loop.
					try { c = await listener.GetContextAsync(); } catch (Exception) { return; }
					// Each request runs on its own task, so a held list answer does not block
					// image requests.
					_ = Task.Run(async () => {
						string path = c.Request.Url.AbsolutePath;
						lock (Requests) Requests.Add(path);
						try {
							// Only the list path waits for `answer`. Other paths reply at once.
							if (path == "/banner.txt" && answer != null) await answer;
							// Any path other than the list gets the same fixed four bytes.
							byte[] body = path == "/banner.txt" ? text : new byte[] { 137, 80, 78, 71 };
							await c.Response.OutputStream.WriteAsync(body, 0, body.Length);
							c.Response.Close();
						} catch (Exception) { }
					});
				}
			});
		}

		public void Dispose() { listener.Close(); }
	}

	static ViewController View() { return TestGame.Get<ViewController>(); }

	[Fact]
	public void LaunchFadesInTheTitleWithVersionAndHelpNotes()
	{
		TestGame.Start();
		Assert.Contains("label StartPanel/VersionLabel: version 1.2.0", TestGame.Run());
		string notes = View().helpPanel.transform.FindChild("HelpText").GetComponent<UILabel>().text;
		// The help text must hold exactly five ▼ marks.
		Assert.Equal(5, notes.Count(c => c == '▼'));
		Assert.True(View().startPanel.activeSelf);   // only the curtain's OnBlackOut "START" shows it
		Assert.Equal(0f, View().curtain.GetComponent<UISprite>().alpha);
		Assert.Null(View().curtain.GetComponent<TweenAlpha>());
	}

	[Fact]
	public void BannerShowsARandomLineAndItsLinkThenGivesWayToTheAdOnStart()
	{
		// The list's first line is a count, followed by one "image,link" line per banner.
		using (var server = new BannerServer(p => "1\nhttp://127.0.0.1:" + p + "/img1.png,http://link.example/1\n"
			+ "http://127.0.0.1:" + p + "/img2.png,http://link.example/2")) {
			TestGame.Start();
			string screen = TestGame.Run("tap LineBanner");
			string image = server.Requests.Last();
			// The last request is an image path such as "/img2.png", whose character at index 4 is
			// "2". The link opened must end in that same digit.
			Assert.Contains("open URL: http://link.example/" + image.Substring(4, 1), screen);
			Assert.Contains("sprite AdMob: ad", TestGame.Run("tap StartButton", "wait 5"));
			Assert.False(View().lineBanner.activeSelf);
		}
	}

	[Fact]
	public void BannerListOfZeroShowsNothingMore()
	{
		using (var server = new BannerServer(p => "0\nhttp://127.0.0.1:" + p + "/img1.png,http://link.example/1")) {
			TestGame.Start();
			string screen = TestGame.Run("wait 3");
			// With a count of 0, only the list is requested and no image.
			Assert.Equal(new[] { "/banner.txt" }, server.Requests);
			Assert.DoesNotContain("LineBanner", screen);
			Assert.DoesNotContain("AdMob", screen);
			Assert.True(View().lineBanner.activeSelf);
		}
	}

	// The harmless mistake: the banner server is not running.
	[Fact]
	public void BannerWithoutServerShowsTheAd()
	{
		// Nothing listens on this fresh port, so the list request fails and the ad is shown
		// instead.
		Environment.SetEnvironmentVariable("BANNER_URL", "http://127.0.0.1:" + FreePort() + "/banner.txt");
		TestGame.Start();
		Assert.Contains("sprite AdMob: ad", TestGame.Run());
		Assert.False(View().lineBanner.activeSelf);
	}

	// After 2.5 s of game time the download is stopped and the ad shows: the list that comes
	// later is never used.
	[Fact]
	public void BannerTimeoutDropsALateList()
	{
		var answer = new TaskCompletionSource<bool>();
		using (var server = new BannerServer(p => "1\nhttp://127.0.0.1:" + p + "/img1.png,http://link.example/1", answer.Task)) {
			TestGame.Start();
			Assert.Contains("sprite AdMob: ad", TestGame.Run("wait 3"));
			// The list is released only after 3 s of game time, past the timeout.
			answer.SetResult(true);
			string screen = TestGame.Run("wait 1");
			// The late list is never read, because no image request follows it.
			Assert.Equal(new[] { "/banner.txt" }, server.Requests);
			Assert.DoesNotContain("LineBanner", screen);
		}
	}

	[Fact]
	public void HelpOpensFromTitleLinksOutAndReturnsByBackOrClose()
	{
		TestGame.Start();
		string screen = TestGame.Run("tap HelpButton", "tap LinkButton");
		Assert.Contains("view: Help", screen);
		Assert.Contains("open URL: http://helppage.example/index.htm", screen);
		// Back from help shows the title buttons again, as does Close below.
		Assert.Contains("buttons: StartButton, HelpButton", TestGame.Run("back"));
		Assert.Contains("buttons: StartButton, HelpButton", TestGame.Run("tap HelpButton", "tap CloseButton"));
		Assert.False(View().helpPanel.activeSelf);
	}

	[Fact]
	public void ItemHelpButtonShowsThatItemsText()
	{
		TestGame.StartAfterTutorial(() => PlayerPrefs.SetInt("item_VAT", 1));
		string screen = TestGame.Run("tap StartButton", "wait 3", "tap ItemShopButton", "tap VAT/HelpButton");
		Assert.Contains("label ItemShopPanel/ItemHelpPanel/Label: トレイの数が増え、セットできるエサの数が3つになります。", screen);
		Assert.DoesNotContain("ItemHelpPanel", TestGame.Run("tap ItemHelpPanel/CloseButton"));
		Assert.DoesNotContain("ItemHelpPanel", TestGame.Run("tap VAT/HelpButton", "back"));   // it hides with the shop
	}

	[Fact]
	public void BackKeyAsksToQuitPausesAndQuitsOnTheSecondPress()
	{
		TestGame.StartAfterTutorial();
		// Back on the title pauses the game and opens the quit panel. Cancel resumes it.
		Assert.Contains("view: START  timeScale: 0", TestGame.Run("back"));
		Assert.True(View().gameQuitPanel.activeSelf);
		Assert.Contains("view: START  timeScale: 1", TestGame.Run("tap CancelButton"));
		Assert.False(View().gameQuitPanel.activeSelf);
		// This back leaves the shop and returns to the game view.
		Assert.Contains("view: Game  timeScale: 1", TestGame.Run("tap StartButton", "wait 3", "tap ItemShopButton", "back"));
		// From the game, the first back only asks, so no quit is requested until the second press.
		TestGame.Run("back");
		Assert.False(Host.QuitRequested);
		TestGame.Run("back");
		Assert.True(Host.QuitRequested);
	}

	// Saved off, the sound and call options silence the game: the record pop-up, the birds' calls, the book.
	[Fact]
	public void SoundsPlayOnlyWhileTheSoundOptionIsOn()
	{
		TestGame.StartAfterTutorial(() => {
			TestGame.Garden();
			PlayerPrefs.SetInt("bird_Passer_montanus_C", 3);
			// Mute 0 is SE off, as in the option tests, and tweet 0 turns off the calls.
			PlayerPrefs.SetFloat("option_mute", 0);
			PlayerPrefs.SetFloat("option_tweet", 0);
		});
		Assert.DoesNotContain("sound:", TestGame.Run("tap StartButton", "wait 60", "tap BookButton", "tap Passer_montanus_C"));
		Assert.Equal(3, TestGame.Get<TrophyInventory>().getTrophyValue(InventoryTrophy.Watch1));   // its pop-up has a sound
		// More than two birds were counted, so the game had calls it could have played.
		Assert.True(TestGame.Get<GameController>().getTotalBird() > 2);
		TestGame.Run("tap DetailPanel/CloseButton", "tap BirdBook/BackButton",
			"tap OptionButton", "tap SEOnButton", "tap OptionPanel/OkButton", "tap BookButton");
		// With SE switched on through the option panel, the same book tap now plays a sound.
		Assert.Contains("sound: okeySE", TestGame.Run("tap Passer_montanus_C"));
	}

	[Fact]
	public void LayoutHelpersPlaceAtTheScreenEdgeAndFitTheHeight()
	{
		TestGame.Start();
		TestGame.Run("tap HelpButton");
		Transform help = View().helpPanel.transform;
		Vector3 close = help.FindChild("CloseButton").localPosition;   // 60 x 60 at the top right of 480 x 800
		// The panel is 480 wide, so x = 240 − 60 / 2 = 210.
		Assert.Equal(210f, close.x);
		// The panel is 800 high, so y = 400 − 60 / 2 = 370.
		Assert.Equal(370f, close.y);
		Assert.Equal(650f, help.FindChild("Background").localScale.y);   // 800 - 150
	}
}
