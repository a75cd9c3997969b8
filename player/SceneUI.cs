// The host's part of the start, continued: the NGUI root and its panels, with the child names the
// scripts look up and each button's collider and message (the method the game has for it).
// Panels that the code switches on later start inactive. Art is blank: sprite names only where a
// script would read them.
using System;
using UnityEngine;

namespace Player
{
	public static partial class Scene
	{
		static GameObject ui;

		static void BuildUI()
		{
			// Far below the garden, so a ray from the main camera never meets a UI collider.
			GameObject root = Obj("UI Root", null, new Vector3(0, -1000, 0));
			root.transform.localScale = new Vector3(2f / 800, 2f / 800, 2f / 800);   // 1 unit = 1 pixel of 480 x 800
			ui = root;
			Obj("Camera", ui.transform, new Vector3(0, 0, -1)).AddComponent<Camera>();   // the UI camera: allCameras[1]

			Title();
			Help();
			Hud();
			Feed();
			BoxCollider[] captureSns = Capture();
			Book();
			BoxCollider[] detailSns = Detail();
			tut.snsButtons = new BoxCollider[] { captureSns[0], captureSns[1], captureSns[2], detailSns[0], detailSns[1], detailSns[2] };
			Trophy();
			Shop();
			Dialogs();
			Options();
			Tutorial();
			Wallpaper();

			UISprite curtain = Sprite("Curtain", ui, 0, 0);
			curtain.transform.localScale = new Vector3(480, 800, 1);
			curtain.alpha = 0;
			vc.curtain = curtain.gameObject;
			vc.loadingIcon = Sprite("LoadingIcon", ui, 0, 0, "loading", false).gameObject;
		}

		static void Title()
		{
			GameObject p = Panel("StartPanel", false);   // shown by the launch's curtain (OnBlackOut "START")
			vc.startPanel = p;
			Button("StartButton", p, 0, -80, gcObj, "OnViewChange");
			Button("HelpButton", p, 0, -150, gcObj, "OnViewChange");
			vc.completeButton = Button("CompleteButton", p, 150, -220, gcObj, "OnViewChange", true, false);
			vc.versionLabel = Label("VersionLabel", p, 150, -300).gameObject;

			// The banner: its collider comes on when its picture has arrived; otherwise it gives way to the ad.
			GameObject banner = Button("LineBanner", p, 0, -360, null, "OnLinkButton", false);
			banner.GetComponent<UIButtonMessage>().target = banner;
			LineStickerBanner lsb = banner.AddComponent<LineStickerBanner>();
			lsb.adData = Environment.GetEnvironmentVariable("BANNER_URL") ?? "http://127.0.0.1:8765/banner.txt";
			lsb.material = new Material();
			lsb.material.name = "banner";
			lsb.targetSp = banner.AddComponent<SpriteRenderer>();
			lsb.admob = Sprite("AdMob", ui, 0, -375, "ad", false).gameObject;   // the ad view (a plugin on a phone)
			vc.lineBanner = banner;
		}

		static void Help()
		{
			GameObject p = Panel("HelpPanel", false);
			vc.helpPanel = p;
			UISprite bg = Sprite("Background", p, 0, 0);
			bg.transform.localScale = new Vector3(440, 600, 1);   // WidgetResize fits its height to the screen
			bg.gameObject.AddComponent<WidgetResize>();
			// On the root, so the notes are in the label from launch on, while the panel is hidden.
			ui.AddComponent<HelpMessage>().help = Label("HelpText", p, 0, 100);
			p.AddComponent<OnHelpController>();
			Button("LinkButton", p, 0, -250, p, "OnLinkButton1");
			Button("BackTitleButton", p, 0, -330, gcObj, "OnViewChange");
			Place(Button("CloseButton", p, 0, 0, gcObj, "OnCloseHelp"), HorizontalPos.Right, VerticalPos.Top, 60, 60);
		}

		// The game's HUD: watch points, feed gauge, name list, the trays and the menu buttons.
		static void Hud()
		{
			GameObject p = Panel("HUDPanel", false);
			vc.hud = p;
			GameObject option = Button("OptionButton", p, -200, 360, gcObj, "OnActiveOptionPanel");
			Place(option, HorizontalPos.Left, VerticalPos.Top, 60, 60);
			opt.optionButton = option;

			GameObject wp = Obj("WPGroup", p.transform, new Vector3(150, 370, 0));   // the count tween scales this
			game.wpCounter = Label("WPCounter", wp, 0, 0, "0").transform;
			Label("WPUnit", wp, 60, 0, "WP");
			GameObject gauge = Obj("FeedGauge", p.transform, new Vector3(150, 340, 0));
			UISprite bar = Sprite("FeedBar", gauge, 0, 0);
			bar.transform.localScale = new Vector3(120, 12, 1);   // full width: GameController scales x by the feed
			game.feedBar = bar.transform;
			vc.birdNameList = Obj("BirdNameList", p.transform, new Vector3(150, 320, 0));
			vc.nameLabels = new GameObject[6];

			// The trays on the HUD show what is mixed; tray 2 opens with the tutorial, tray 3 with VAT.
			vc.feedButton = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				vc.feedButton[i] = Button("FeedTray0" + (i + 1), p, -190 + 55 * i, -360, gcObj, "OnActiveFeedDialog", i == 0);
				Sprite("Background", vc.feedButton[i], 0, 0, "feed_s_EMPTY");
			}
			GameObject mix = Button("MixButton", p, -20, -360, gcObj, "OnActiveFeedDialog");
			GameObject book = Button("BookButton", p, 60, -360, gcObj, "OnViewChange");
			GameObject trophy = Button("TrophyButton", p, 130, -360, gcObj, "OnViewChange");
			GameObject shop = Button("ItemShopButton", p, 0, 0, gcObj, "OnViewChange");
			Place(shop, HorizontalPos.Right, VerticalPos.Bottom, 80, 80);
			vc.guiButtons = new BoxCollider[] { Box(book), Box(trophy), Box(shop), Box(mix), Box(option) };
			tut.birdBookButton = Box(book);
			tut.trophyButton = Box(trophy);
			tut.itemShopButton = Box(shop);
			tut.mixButton = Box(mix);
			tut.optionButton = Box(option);
		}

		// Feed dialog (the three trays to fill), feed panel (a button per feed), info and unlock panels.
		static void Feed()
		{
			GameObject dialog = Panel("FeedDialogPanel", false);
			vc.feedDialogPanel = dialog;
			vc.feedDialogButtons = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				vc.feedDialogButtons[i] = Button("Feed0" + (i + 1) + "Button", dialog, -120 + 120 * i, 60, gcObj, "OnOpenFeed", i == 0);
				Sprite("Background", vc.feedDialogButtons[i], 0, 0, "feed_EMPTY");
			}
			// The tray the tutorial's arrow shows once the dialog is open: locked until then, and again
			// once bread is on it, so that OK comes next.
			tut.feedButton = Box(vc.feedDialogButtons[0]);
			Label("Cost", dialog, 60, -40, "0");
			Button("OkButton", dialog, 60, -120, gcObj, "OnCalcFeed");
			Button("CloseFeedDialogButton", dialog, 180, 160, gcObj, "OnCloseFeedDialog");

			// Feed buttons are named after InventoryFeed; a locked one keeps its collider off.
			GameObject panel = Panel("FeedPanel", false);
			vc.feedPanel = panel;
			string[] feeds = { "EMPTY", "BIRD_CAKE", "BREAD_CRUMB", "FRUITS", "NUTS", "GRAIN", "WORM", "INSECT", "SMALL_FISH" };
			int[] costs = { 0, 50, 0, 20, 10, 40, 100, 30, 200 };
			for (int f = 0; f < feeds.Length; f++) {
				GameObject b = Button(feeds[f], panel, -120 + 120 * (f % 3), 150 - 110 * (f / 3), gcObj, "OnSetFeed", f == 0);
				b.AddComponent<FeedStatus>().cost = costs[f];
				Sprite("Background", b, 0, 0, "feed_" + feeds[f]);
				Sprite("FeedLock", b, 40, 30, "feed_lock_icon").enabled = f > 0;
				if (f == 0) vc.empty = Box(b);
			}
			Button("CloseFeedButton", panel, 180, 260, gcObj, "OnCloseFeed");

			GameObject info = Panel("FeedInfoPanel", false);
			Label("Label", info, 0, -200);
			vc.feedInfoPanel = info;

			GameObject unlock = Panel("FeedUnlockPanel", false);
			vc.feedUnlockPanel = unlock;
			Sprite("FeedIcon", unlock, 0, 60);
			Label("Title", unlock, 0, 140);
			Label("Label", unlock, 0, -20);
			Button("OkButton", unlock, 0, -100, gcObj, "OnCloseFeedUnlock", false);
			Sns(unlock, -160);
		}

		// The capture panel; the captured bird's copy is put in it. Its name label comes first.
		static BoxCollider[] Capture()
		{
			GameObject p = Panel("CapturePanel", false);
			vc.capturePanel = p;
			Label("BirdName", p, 0, 150);
			Button("OkButton", p, 0, -150, gcObj, "OnCloseBirdCapture", false);
			return Sns(p, -220);
		}

		// The bird book: the grid holds the pages (swiped by OnSwipe), the indicator the page buttons.
		static void Book()
		{
			GameObject p = Panel("BirdBook", false);
			vc.birdBook = p;
			vc.birdBookRoot = p;
			Place(Button("BackButton", p, 0, 0, gcObj, "OnViewChange"), HorizontalPos.Left, VerticalPos.Top, 100, 60);   // the first collider: the tutorial locks it
			GameObject grid = Obj("BookGrid", p.transform, Vector3.zero);
			GameObject indicator = Obj("Indicator", p.transform, new Vector3(0, 295, 0));
			GameObject right = Button("ButtonRight", p, 210, 0, grid, "OnClickRightButton");
			GameObject left = Button("ButtonLeft", p, -210, 0, grid, "OnClickLeftButton", true, false);
			right.AddComponent<ScrollButton>();
			left.AddComponent<ScrollButton>();
			vc.bookCompRate = Label("CompRate", p, 170, 370, "0%").gameObject;
			vc.birdBookGrid = grid;
			vc.indicator = indicator;
			OnSwipe swipe = grid.AddComponent<OnSwipe>();
			swipe.gameController = gcObj;
			swipe.indicator = indicator;
			swipe.buttonRight = right;
			swipe.buttonLeft = left;
		}

		// The bird's page from the book: ViewController.Start binds these labels by name.
		static BoxCollider[] Detail()
		{
			GameObject p = Panel("DetailPanel", false);
			vc.detailPanel = p;
			Label("BirdName", p, 0, 250).transform.localScale = new Vector3(24, 24, 1);
			Label("SciName", p, 0, 220);
			Label("Explain", p, 0, -60);
			Label("Feed", p, 60, -160);
			Label("Watch", p, 60, -190);
			Label("WP", p, 60, -220);
			Sprite("RareIcon", p, -150, 250);
			Label("Season", p, 150, 220);
			vc.birdVoiceButton = Button("SongButton", p, -150, -280, gcObj, "OnPlayVoice", true, false);
			Button("SearchButton", p, -50, -280, gcObj, "OnGoogle");
			Button("CloseButton", p, 190, 340, gcObj, "OnCloseDetail");
			return Sns(p, -340);
		}

		static void Trophy()
		{
			GameObject p = Panel("TrophyPanel", false);
			vc.trophyPanel = p;
			Place(Button("BackButton", p, 0, 0, gcObj, "OnViewChange"), HorizontalPos.Left, VerticalPos.Top, 100, 60);
			vc.trophyGrid = Obj("TrophyGrid", p.transform, new Vector3(0, 300, 0));
			vc.trophyCompRate = Label("CompRate", p, 170, 370, "0%").gameObject;

			GameObject pop = Panel("TrophyAchievePanel", false);
			vc.trophyAchievePanel = pop;
			vc.trophyAchievePanelLabel = Label("Label", pop, 0, 300);
		}

		// The item shop: headings that createItemTable moves into the grid, and the item help pop-up.
		static void Shop()
		{
			GameObject p = Panel("ItemShopPanel", false);
			vc.itemShopPanel = p;
			Place(Button("BackButton", p, 0, 0, gcObj, "OnViewChange"), HorizontalPos.Left, VerticalPos.Top, 100, 60);
			Sprite("hFEED", p, 0, 0, "", false);
			Sprite("hITEM", p, 0, 0, "", false);
			Sprite("hSCENERY", p, 0, 0, "", false);
			vc.itemShopGrid = Obj("ItemShopGrid", p.transform, new Vector3(0, 300, 0));

			GameObject help = Obj("ItemHelpPanel", p.transform, Vector3.zero, false);   // the shop's pop-up: hides with it
			vc.itemHelpPanel = help;
			vc.itemHelpLabel = Label("Label", help, 0, 40);
			Button("CloseButton", help, 0, -80, gcObj, "OnCloseItemHelpPanel");
		}

		// Auto-watch results and the quit dialog.
		static void Dialogs()
		{
			GameObject auto = Panel("AutoWatchPanel", false);
			vc.autoWatchPanel = auto;
			vc.autoWatchGrid = Obj("AutoWatchGrid", auto.transform, new Vector3(0, 250, 0));
			Button("OkButton", auto, 0, -330, gcObj, "OnCloseAutoWatch");

			GameObject quit = Panel("GameQuitPanel", false);
			vc.gameQuitPanel = quit;
			Button("OkButton", quit, -70, -40, gcObj, "OnGameQuit", false);   // on once the panel has opened
			Button("CancelButton", quit, 70, -40, gcObj, "OnCloseQuitPanel");
		}

		// The option panel: on/off pairs with a check mark each; OK and close come on once it has opened.
		static void Options()
		{
			GameObject p = Panel("OptionPanel", false);
			opt.optionPanel = p;
			opt.seOnButton = Box(Button("SEOnButton", p, 40, 120, gcObj, "SoundOn"));
			opt.seOffButton = Box(Button("SEOffButton", p, 150, 120, gcObj, "SoundOff"));
			opt.seCheck = Sprite("SECheck", p, 0, 120, "check").gameObject;
			opt.unidentifiedOn = Box(Button("UBMOnButton", p, 40, 40, gcObj, "UnidentifyOn"));
			opt.unidentifiedOff = Box(Button("UBMOffButton", p, 150, 40, gcObj, "UnidentifyOff"));
			opt.ubmCheck = Sprite("UBMCheck", p, 0, 40, "check").gameObject;
			opt.tweetOnButton = Box(Button("TweetOnButton", p, 40, -40, gcObj, "TweetOn"));
			opt.tweetOffButton = Box(Button("TweetOffButton", p, 150, -40, gcObj, "TweetOff"));
			opt.tweetCheck = Sprite("TweetCheck", p, 0, -40, "check").gameObject;
			opt.okButton = Box(Button("OkButton", p, -70, -140, gcObj, "OnSetOption", false));
			opt.closeButton = Box(Button("CloseButton", p, 70, -140, gcObj, "OnCloseOption", false));
		}

		// The professor's speech; the arrow and the shake sign sit beside the panel.
		static void Tutorial()
		{
			GameObject p = Panel("TutorialPanel", false);
			tut.tutorialPanel = p;
			tut.speechLabel = Label("SpeechLabel", p, 0, -250).gameObject;
			tut.nextButton = Box(Button("NextButton", p, 175, -300, gcObj, "Speech"));   // StartTutorial widens it
			tut.arrow = Sprite("Arrow", ui, 0, 0, "arrow").gameObject;
			tut.shake = Sprite("ShakeSign", ui, 0, 100, "shake", false).gameObject;
		}

		static void Wallpaper()
		{
			GameObject p = Panel("Wallpaper", false);
			vc.wallpaper = p;
			Place(Button("BackButton", p, 0, 0, gcObj, "OnViewChange"), HorizontalPos.Left, VerticalPos.Top, 100, 60);
			Button("DownloadButton", p, 0, -330, gcObj, "DownloadWallpaper");
			GameObject dialog = Obj("Dialog", p.transform, Vector3.zero, false);
			Label("Label", dialog, 0, 20);
			Button("okButton", dialog, 0, -60, gcObj, "OnCloseDownloadDialog", false);
		}

		// The three share buttons of a panel (OnSNS tells the panel by the parent's name).
		static BoxCollider[] Sns(GameObject panel, float y)
		{
			string[] names = { "ButtonTwitter", "ButtonFacebook", "ButtonLine" };
			BoxCollider[] boxes = new BoxCollider[names.Length];
			for (int i = 0; i < names.Length; i++)
				boxes[i] = Box(Button(names[i], panel, -100 + 100 * i, y, gcObj, "OnSNS"));
			return boxes;
		}

		static GameObject Panel(string name, bool active)
		{
			return Obj(name, ui.transform, Vector3.zero, active);
		}

		static UILabel Label(string name, GameObject parent, float x, float y, string text = "")
		{
			UILabel label = Obj(name, parent.transform, new Vector3(x, y, 0)).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static UISprite Sprite(string name, GameObject parent, float x, float y, string sprite = "", bool active = true)
		{
			UISprite s = Obj(name, parent.transform, new Vector3(x, y, 0), active).AddComponent<UISprite>();
			s.spriteName = sprite;
			return s;
		}

		// A button: collider (on or off), NGUI button, and the message to target's method fn.
		static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string fn,
			bool colliderOn = true, bool active = true)
		{
			GameObject b = Obj(name, parent.transform, new Vector3(x, y, 0), active);
			BoxCollider box = b.AddComponent<BoxCollider>();
			box.size = new Vector3(100, 40, 1);
			box.enabled = colliderOn;
			b.AddComponent<UIButton>();
			UIButtonMessage message = b.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = fn;
			return b;
		}

		static BoxCollider Box(GameObject button)
		{
			return button.GetComponent<BoxCollider>();
		}

		// WidgetPos: a corner anchor for a HUD widget of the given size.
		static void Place(GameObject widget, HorizontalPos h, VerticalPos v, float w, float hgt)
		{
			WidgetPos pos = widget.AddComponent<WidgetPos>();
			pos.horizontalPos = h;
			pos.verticalPos = v;
			pos.xScale = w;
			pos.yScale = hgt;
		}
	}
}
