/*
 * Runs the ViewController's view lifecycle as resumable generator state machines: startup wiring,
 * the feed tray refresh, switching between named views, button and back-key handling, and entering
 * the game stage. Each Enumerator keeps its progress in the inherited _state. The default branch
 * runs first, Yield(n, coroutine) hands a Unity coroutine back and resumes at case n, and state 1
 * or YieldDefault(1) ends the sequence. They share state only through the owner, chiefly the
 * ViewState string that ButtonClickHandler and BackHandler set before starting OnSetCurtain, and
 * ViewSwitcher branches on it. StartRoutine assigns owner fields such as gameController that the
 * other routines read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class ViewController : MonoBehaviour
{
	internal sealed partial class StartRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Host ViewController; every step reads or writes its fields rather than keeping its
			/// own copies.
			/// </summary>
			internal ViewController owner;
			internal string version;
			internal string dateString;
			/// <summary>
			/// Ticks saved in PlayerPrefs under "datetime"; used only when that string is
			/// non-empty.
			/// </summary>
			internal long oldTicks;
			internal long newTicks;
			internal IEnumerator detailEnumerator;
			internal Transform detail;
			/// <summary>
			/// One less than the bird inventory length; it sizes the book pages.
			/// </summary>
			internal int bLength;

			/// <summary>
			/// The default branch wires components and starts OnSetCurtain, resuming at 2. State 2
			/// starts loadViewData and resumes at 3. State 3 loads the blackout texture and ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return Yield(3, owner.StartCoroutine(owner.loadViewData()));
				case 3:
					owner.blackTexture = (Texture2D)UnityEngine.Object.Instantiate(Resources.Load("Birds/blackout"));
					YieldDefault(1);
					return false;
				default:
					// On any other platform, owner.platform keeps whatever value it already had.
					if (Application.platform == RuntimePlatform.Android)
					{
						owner.platform = "Android";
					}
					else
					{
						if (Application.platform == RuntimePlatform.IPhonePlayer)
						{
							owner.platform = "iPhone";
						}
					}
					version = ((BundleVersion)owner.gameObject.GetComponent(typeof(BundleVersion))).version;
					((UILabel)owner.versionLabel.GetComponent(typeof(UILabel))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition("version ", version);
					// Convert.ToInt64 throws FormatException if the saved string is not a whole
					// number.
					dateString = PlayerPrefs.GetString("datetime");
					if (!string.IsNullOrEmpty(dateString))
					{
						oldTicks = Convert.ToInt64(dateString);
						newTicks = DateTime.Now.Ticks;
						// Elapsed seconds, truncated by integer division: 905,000,000 ticks /
						// 10,000,000 gives 90. With no saved string, diff keeps its previous
						// value.
						owner.diff = (newTicks - oldTicks) / TimeSpan.TicksPerSecond;
					}
					owner.wallpaperShowed = PlayerPrefs.GetInt("wallpaperShowed");
					// Any non-zero saved value shows the complete button.
					if (owner.wallpaperShowed != 0)
					{
						owner.completeButton.SetActive(true);
					}
					// All of these components are looked up on the owner's own transform, so they
					// must sit on the same GameObject.
					owner.ssc = (SaveSettingController)owner.transform.GetComponent(typeof(SaveSettingController));
					owner.gameController = (GameController)owner.transform.GetComponent(typeof(GameController));
					owner.language = owner.gameController.getLanguage();
					owner.bi = (BirdInventory)owner.transform.GetComponent(typeof(BirdInventory));
					owner.birds = owner.bi.birdInventory;
					owner.ii = (ItemInventory)owner.transform.GetComponent(typeof(ItemInventory));
					owner.items = owner.ii.itemInventory;
					owner.itemController = (ItemController)owner.transform.GetComponent(typeof(ItemController));
					owner.ti = (TrophyInventory)owner.transform.GetComponent(typeof(TrophyInventory));
					owner.trophies = owner.ti.trophyInventory;
					owner.trophyController = (TrophyController)owner.transform.GetComponent(typeof(TrophyController));
					owner.birdDetail = (BirdDetail)owner.transform.GetComponent(typeof(BirdDetail));
					// Walks only the direct children of detailPanel and matches each by exact
					// name. Unmatched children are ignored, and if two share a name the later one
					// wins.
					detailEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.detailPanel.transform);
					while (detailEnumerator.MoveNext())
					{
						object current = detailEnumerator.Current;
						// The enumerator yields untyped objects, so anything not already a
						// Transform is coerced before the cast.
						if (!(current is Transform))
						{
							current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
						}
						detail = (Transform)current;
						if (detail.name == "BirdName")
						{
							owner.birdDetailName = (UILabel)detail.GetComponent(typeof(UILabel));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
						else if (detail.name == "SciName")
						{
							owner.birdDetailSci = (UILabel)detail.GetComponent(typeof(UILabel));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
						else if (detail.name == "Explain")
						{
							owner.birdDetailExp = (UILabel)detail.GetComponent(typeof(UILabel));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
						else if (detail.name == "Feed")
						{
							owner.birdDetailFeed = (UILabel)detail.GetComponent(typeof(UILabel));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
						else if (detail.name == "Watch")
						{
							owner.birdDetailWatch = (UILabel)detail.GetComponent(typeof(UILabel));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
						else if (detail.name == "WP")
						{
							owner.birdDetailWP = (UILabel)detail.GetComponent(typeof(UILabel));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
						else if (detail.name == "RareIcon")
						{
							owner.birdDetailRare = (UISprite)detail.GetComponent(typeof(UISprite));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
						else if (detail.name == "Season")
						{
							owner.birdDetailSeason = (UILabel)detail.GetComponent(typeof(UILabel));
							UnityScript.Lang.UnityRuntimeServices.Update(detailEnumerator, detail);
						}
					}
					owner.preloadBirds = owner.gameController.getPreloadBirds();
					// One slot more than the preload list.
					owner.birdTexture = new Texture2D[owner.preloadBirds.Length + 1];
					bLength = owner.birds.Length - 1;
					// Eight birds per page, rounded up: 25 birds gives bLength 24 and 3 pages,
					// while 26 birds gives 25/8 = 3.125, so 4 pages.
					owner.bookPages = new GameObject[(int)Mathf.Ceil(bLength / 8f)];
					// One indicator button per book page.
					owner.indicateButtons = new GameObject[owner.bookPages.Length];
					owner.onSwipe = (OnSwipe)owner.birdBookGrid.GetComponent(typeof(OnSwipe));
					// One entry per bird inventory slot; each entry is null until something
					// assigns it.
					owner.birdFeed = new UnityScript.Lang.Array[owner.bi.birdInventory.Length];
					owner.fi = (FeedInventory)owner.transform.GetComponent(typeof(FeedInventory));
					owner.feeds = owner.fi.feedInventory;
					// Tray 2 is tappable only when the VAT item is 2. The tray loader later reads this
					// collider state to choose between the EMPTY and lock sprites, so it must be
					// set first.
					if (owner.items[(int)InventoryItem.VAT] == 2)
					{
						((BoxCollider)owner.feedButton[2].GetComponent(typeof(BoxCollider))).enabled = true;
						((BoxCollider)owner.feedDialogButtons[2].GetComponent(typeof(BoxCollider))).enabled = true;
					}
					else
					{
						((BoxCollider)owner.feedButton[2].GetComponent(typeof(BoxCollider))).enabled = false;
						((BoxCollider)owner.feedDialogButtons[2].GetComponent(typeof(BoxCollider))).enabled = false;
					}
					// Setup is done, so the curtain coroutine runs first and the routine resumes
					// at state 2 to load view data.
					return Yield(2, owner.StartCoroutine(owner.OnSetCurtain()));
				}
			}
		}
	}

	[Serializable]
	internal sealed class FeedTrayLoader : Boo.Lang.GenericGenerator<object>
	{
		/// <summary>
		/// Passed into each new Enumerator; GetEnumerator creates a fresh one on every call.
		/// </summary>
		internal ViewController owner;

		public FeedTrayLoader(ViewController self_)
		{
			owner = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new FeedTrayLoader.Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Feed names per tray slot; an empty or null name marks a slot with no feed.
			/// </summary>
			internal string[] currentFeed;

			internal int index;

			internal UISprite traySprite;

			internal UISprite dialogSprite;

			internal ViewController owner;

			public Enumerator(ViewController self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Refreshes every feed tray and its dialog button from the current feed list, then
			/// shows scenery object 0 when the POND_WATER item is 2.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					YieldDefault(1);
					return false;
				default:
					currentFeed = owner.gameController.getCurrentFeed();
					index = 0;
					// The loop is bounded by feedDialogButtons, but feedButton, currentFeed and
					// feedOnTray are indexed the same way, so each must be at least that long.
					while (index < owner.feedDialogButtons.Length)
					{
						traySprite = (UISprite)owner.feedButton[index].transform.FindChild("Background").GetComponent(typeof(UISprite));
						dialogSprite = (UISprite)owner.feedDialogButtons[index].transform.FindChild("Background").GetComponent(typeof(UISprite));
						// A non-empty name must match a direct child of feedPanel; otherwise
						// FindChild returns null and reading .gameObject throws.
						if (!string.IsNullOrEmpty(currentFeed[index]))
						{
							owner.feedOnTray[index] = owner.feedPanel.transform.FindChild(currentFeed[index]).gameObject;
							// The tray sprite is "feed_s_" plus the name, so feed "X" gives
							// "feed_s_X"; the dialog gets "feed_X", or "feed_X_eng" when language
							// is not 0.
							traySprite.spriteName = Boo.Lang.Runtime.RuntimeServices.op_Addition("feed_s_", currentFeed[index]);
							if (owner.language == 0)
							{
								dialogSprite.spriteName = Boo.Lang.Runtime.RuntimeServices.op_Addition("feed_", currentFeed[index]);
							}
							else
							{
								dialogSprite.spriteName = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("feed_", currentFeed[index]), "_eng");
							}
						}
						else
						{
							owner.feedOnTray[index] = null;
							// The collider state set during startup decides this: an enabled slot
							// shows the EMPTY sprite, a disabled one shows the lock. The lock
							// sprite has no language variant.
							if (((BoxCollider)owner.feedButton[index].GetComponent(typeof(BoxCollider))).enabled)
							{
								traySprite.spriteName = "feed_s_EMPTY";
								if (owner.language == 0)
								{
									dialogSprite.spriteName = "feed_EMPTY";
								}
								else
								{
									dialogSprite.spriteName = "feed_EMPTY_eng";
								}
							}
							else
							{
								traySprite.spriteName = "feed_s_lock";
								dialogSprite.spriteName = "feed_lock";
							}
						}
						index++;
					}
					if (owner.ii.itemInventory[(int)InventoryItem.POND_WATER] == 2)
					{
						owner.ShowSceneryObject(0);
					}
					// Yields once and ends on the next resume through state 2.
					return YieldDefault(2);
				}
			}
		}
	}

	[Serializable]
	internal sealed class ViewSwitcher : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal ViewController owner;

		public ViewSwitcher(ViewController self_)
		{
			owner = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new ViewSwitcher.Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			/// <summary>
			/// ViewState read once at the start; later branches compare against this copy.
			/// </summary>
			internal string viewState;

			internal UISprite curtainSprite;

			internal ViewController owner;

			public Enumerator(ViewController self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Every branch that does not return falls out of the switch into the curtain reset at
			/// the end. Resumed states 3 through 11 get there after their coroutine finishes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return Yield(3, owner.StartCoroutine(owner.destroyBirdBook()));
				case 3:
					owner.gameObject.SendMessage("StartTutorial", "Start");
					break;
				case 4:
				// Resume points after EnterHelp, EnterGame, EnterBook, EnterTrophy or
				// EnterItemShop; nothing more is needed before the curtain reset.
				case 5:
				case 6:
				case 7:
				case 8:
					break;
				case 9:
					UnityEngine.MonoBehaviour.print("ERROR!");
					break;
				case 10:
					return Yield(11, owner.StartCoroutine(owner.destroyBirdBook()));
				case 11:
					owner.gameObject.SendMessage("StartTutorial", "Start");
					UnityEngine.MonoBehaviour.print("ERROR!");
					break;
				default:
					Resources.UnloadUnusedAssets();
					viewState = owner.ViewState;
					// Tutorial builds the bird book, then destroys it at state 2, then sends
					// StartTutorial with "Start" at state 3.
					if (viewState == "Tutorial")
					{
						return Yield(2, owner.StartCoroutine(owner.createBirdBook()));
					}
					if (viewState == "TutorialBack")
					{
						// Hides clickedPanel, which ButtonClickHandler sets to the tapped button's
						// parent, so it must already be assigned.
						owner.gameObject.SendMessage("StartTutorial", "Tutorial");
						owner.clickedPanel.SetActive(false);
					}
					else if (viewState == "Help")
					{
						return Yield(4, owner.StartCoroutine(owner.EnterHelp()));
					}
					else if (viewState == "Game")
					{
						owner.startPanel.SetActive(false);
						return Yield(5, owner.StartCoroutine(owner.EnterGame()));
					}
					else if (viewState == "Book")
					{
						return Yield(6, owner.StartCoroutine(owner.EnterBook()));
					}
					else if (viewState == "Trophy")
					{
						return Yield(7, owner.StartCoroutine(owner.EnterTrophy()));
					}
					else if (viewState == "Shop")
					{
						return Yield(8, owner.StartCoroutine(owner.EnterItemShop()));
					}
					else if (viewState == "Title")
					{
						owner.startPanel.SetActive(true);
						owner.helpPanel.SetActive(false);
					}
					else if (viewState == "Wallpaper")
					{
						owner.showWallpaper();
					}
					else if (viewState == "START")
					{
						owner.startPanel.SetActive(true);
					}
					else
					{
						// Any unrecognised state: with the game stage inactive, a tutorial flag of
						// 1 goes to Game and anything else goes to Tutorial, and ViewState is
						// rewritten to match. With the stage active, only an error is printed.
						if (!owner.gameStage.activeInHierarchy)
						{
							if (owner.gameController.getTutorial() == 1)
							{
								owner.ViewState = "Game";
								return Yield(9, owner.StartCoroutine(owner.EnterGame()));
							}
							owner.ViewState = "Tutorial";
							return Yield(10, owner.StartCoroutine(owner.createBirdBook()));
						}
						UnityEngine.MonoBehaviour.print("ERROR!");
					}
					break;
				}
				// Clears the curtain: alpha 0, loading icon hidden, and its TweenAlpha component
				// destroyed so the tween no longer drives the alpha.
				curtainSprite = (UISprite)owner.curtain.transform.GetComponent(typeof(UISprite));
				curtainSprite.alpha = 0f;
				owner.loadingIcon.SetActive(false);
				UnityEngine.Object.Destroy(curtainSprite.gameObject.GetComponent(typeof(TweenAlpha)));
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ButtonClickHandler : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		/// <summary>
		/// The tapped GameObject; its name picks the target view and its parent becomes
		/// clickedPanel.
		/// </summary>
		internal GameObject button;

		internal ViewController owner;

		public ButtonClickHandler(GameObject e, ViewController self_)
		{
			button = e;
			owner = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new ButtonClickHandler.Enumerator(button, owner);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal string buttonName;

			internal GameObject button;

			internal ViewController owner;

			public Enumerator(GameObject e, ViewController self_)
			{
				button = e;
				owner = self_;
			}

			/// <summary>
			/// Maps the button name to a ViewState, records the button's parent as clickedPanel,
			/// then starts OnSetCurtain and ends at state 4. StartButton first runs
			/// createItemTable, then createTrophyTable at state 2, and picks Game or Tutorial at
			/// state 3.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return Yield(3, owner.StartCoroutine(owner.createTrophyTable()));
				case 3:
					if (owner.gameController.getTutorial() == 1)
					{
						owner.ViewState = "Game";
					}
					else
					{
						owner.ViewState = "Tutorial";
					}
					break;
				case 4:
					YieldDefault(1);
					return false;
				default:
					// While paused (timeScale 0), only BackButton is handled; any other tap ends
					// the routine with no effect.
					if (Time.timeScale == 0 && button.name != "BackButton")
					{
						return false;
					}
					buttonName = button.name;
					if (buttonName == "StartButton")
					{
						// Disables StartButton's collider so repeat taps are ignored while the
						// tables are built.
						button.collider.enabled = false;
						((LineStickerBanner)owner.lineBanner.GetComponent(typeof(LineStickerBanner))).OnEnableAdMob();
						return Yield(2, owner.StartCoroutine(owner.createItemTable()));
					}
					if (buttonName == "HelpButton")
					{
						owner.ViewState = "Help";
					}
					else if (buttonName == "BookButton")
					{
						owner.ViewState = "Book";
					}
					else if (buttonName == "TrophyButton")
					{
						owner.ViewState = "Trophy";
					}
					else if (buttonName == "ItemShopButton")
					{
						owner.ViewState = "Shop";
					}
					else if (buttonName == "BackButton")
					{
						if (owner.gameController.getTutorial() == 1)
						{
							owner.ViewState = "Game";
						}
						else
						{
							owner.ViewState = "TutorialBack";
						}
					}
					else if (buttonName == "BackTitleButton")
					{
						owner.ViewState = "Title";
					}
					else if (buttonName == "Wallpaper" || buttonName == "CompleteButton")
					{
						owner.ViewState = "Wallpaper";
					}
					else
					{
						// An unknown name sets ViewState only when the game stage is inactive,
						// prints "No Value!" either way, and still continues to the curtain.
						if (!owner.gameStage.activeInHierarchy)
						{
							if (owner.gameController.getTutorial() == 1)
							{
								owner.ViewState = "Game";
							}
							else
							{
								owner.ViewState = "Tutorial";
							}
						}
						UnityEngine.MonoBehaviour.print("No Value!");
					}
					break;
				}
				// Set after the switch on every path that reaches here, including StartButton's
				// resume at state 3.
				owner.clickedPanel = button.transform.parent.gameObject;
				return Yield(4, owner.StartCoroutine(owner.OnSetCurtain()));
			}
		}
	}

	[Serializable]
	internal sealed class BackHandler : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal ViewController owner;

		public BackHandler(ViewController self_)
		{
			owner = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new BackHandler.Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal string viewState;

			internal GameObject okButton;

			internal ViewController owner;

			public Enumerator(ViewController self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Root views and overlay dialogs are closed directly and end without a curtain. Help,
			/// Book, Trophy, Shop and Wallpaper record their panel as clickedPanel, set a new
			/// ViewState and start OnSetCurtain.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					YieldDefault(1);
					return false;
				default:
					Resources.UnloadUnusedAssets();
					viewState = owner.ViewState;
					// A back press on a root view shows the quit dialogue; a second press while
					// that panel is open quits.
					if (viewState == "START" || viewState == "Game" || viewState == "Title" || viewState == "Tutorial")
					{
						if (owner.gameQuitPanel.activeInHierarchy)
						{
							owner.OnGameQuit();
						}
						else
						{
							owner.GameQuitDialogue();
						}
						return false;
					}
					if (viewState == "Help")
					{
						owner.clickedPanel = owner.helpPanel;
					}
					else
					{
						if (viewState == "Feed")
						{
							owner.OnCloseFeed();
							return false;
						}
						// FeedDialog closes both the dialog and the unlock panel, while FeedUnlock
						// closes only the unlock panel.
						if (viewState == "FeedDialog" || viewState == "FeedUnlock")
						{
							if (viewState == "FeedDialog")
							{
								owner.OnCloseFeedDialog();
							}
							owner.OnCloseFeedUnlock();
							return false;
						}
						if (viewState == "AutoWatch")
						{
							owner.OnCloseAutoWatch();
							return false;
						}
						if (viewState == "Capture")
						{
							okButton = owner.capturePanel.transform.FindChild("OkButton").gameObject;
							owner.StartCoroutine(owner.OnCloseBirdCapture(okButton));
							return false;
						}
						if (viewState == "Detail")
						{
							owner.OnCloseDetail();
							return false;
						}
						if (viewState == "Book")
						{
							owner.clickedPanel = owner.birdBook;
						}
						else if (viewState == "Trophy")
						{
							owner.clickedPanel = owner.trophyPanel;
						}
						else if (viewState == "Shop")
						{
							owner.clickedPanel = owner.itemShopPanel;
						}
						else if (viewState == "Wallpaper")
						{
							owner.clickedPanel = owner.wallpaper;
						}
						else
						{
							// An unknown state leaves clickedPanel unchanged but still falls
							// through to the state change and curtain.
							UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("ERROR ", owner.ViewState));
						}
					}
					// Help returns to Title; every other state reaching here, the unknown one
					// included, returns to Game.
					if (owner.ViewState == "Help")
					{
						owner.ViewState = "Title";
					}
					else
					{
						owner.ViewState = "Game";
					}
					return Yield(2, owner.StartCoroutine(owner.OnSetCurtain()));
				}
			}
		}
	}

	[Serializable]
	internal sealed class EnterGameRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal ViewController owner;

		public EnterGameRoutine(ViewController self_)
		{
			owner = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new EnterGameRoutine.Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal string[] currentFeed;

			internal int index;

			internal ViewController owner;

			public Enumerator(ViewController self_)
			{
				owner = self_;
			}

			/// <summary>
			/// The default branch sets ViewState to Game. If the stage is inactive, it builds and
			/// then destroys the bird book and activates the stage (states 2 and 3) before the
			/// shared steps after the switch.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return Yield(3, owner.StartCoroutine(owner.destroyBirdBook()));
				case 3:
					owner.gameStage.SetActive(true);
					break;
				case 4:
					owner.blackTexture = null;
					owner.diff = 0L;
					return YieldDefault(5);
				case 5:
					YieldDefault(1);
					return false;
				default:
					owner.ViewState = "Game";
					if (!owner.gameStage.activeInHierarchy)
					{
						return Yield(2, owner.StartCoroutine(owner.createBirdBook()));
					}
					break;
				}
				owner.hud.SetActive(true);
				owner.feedPalletUnlock(1);
				owner.feedDialogPanel.SetActive(true);
				currentFeed = owner.gameController.getCurrentFeed();
				// Starts at 1, so slot 0 is never given the EMPTY sprite here.
				index = 1;
				while (index < owner.feedButton.Length)
				{
					// Only unlocked slots (collider enabled) with no feed get the EMPTY sprites;
					// locked or filled slots keep theirs.
					if (((BoxCollider)owner.feedButton[index].GetComponent(typeof(BoxCollider))).enabled && string.IsNullOrEmpty(currentFeed[index]))
					{
						((UISprite)owner.feedButton[index].GetComponentInChildren(typeof(UISprite))).spriteName = "feed_s_EMPTY";
						if (owner.language == 0)
						{
							((UISprite)owner.feedDialogButtons[index].GetComponentInChildren(typeof(UISprite))).spriteName = "feed_EMPTY";
						}
						else
						{
							((UISprite)owner.feedDialogButtons[index].GetComponentInChildren(typeof(UISprite))).spriteName = Boo.Lang.Runtime.RuntimeServices.op_Addition("feed_EMPTY", "_eng");
						}
					}
					index++;
				}
				// GetComponentInChildren(Type) skips inactive objects, which is why the dialog
				// panel stays active only while its sprites are set.
				owner.feedDialogPanel.SetActive(false);
				// clickedPanel must already be set, from a button tap or the back handler.
				owner.clickedPanel.SetActive(false);
				owner.birdBook.SetActive(false);
				// The BirdFactory is looked up by type name and enabled only the first time; later
				// entries reuse it.
				if (owner.birdFactory == null)
				{
					owner.birdFactory = (BirdFactory)owner.transform.GetComponent("BirdFactory");
					owner.birdFactory.enabled = true;
				}
				Time.timeScale = 1f;
				// More than 99 seconds away hands off to AutoWatcher when its panel exists, and
				// state 4 then clears the values. Otherwise elapsed time lowers the feed count: a
				// diff of 50 passes -1.0.
				if (owner.diff > 99)
				{
					if (owner.autoWatchPanel != null)
					{
						return Yield(4, owner.StartCoroutine(owner.AutoWatcher()));
					}
				}
				else
				{
					Time.timeScale = 1f;
					owner.gameController.setFeedCount(owner.diff * -0.02f);
					owner.UpdateInfo();
					owner.CheckWallpaper();
				}
				// diff is reset so a later entry does not apply the same elapsed time again.
				owner.blackTexture = null;
				owner.diff = 0L;
				// Yields once and ends on the next resume through state 5.
				return YieldDefault(5);
			}
		}
	}

	[Serializable]
	internal sealed partial class AutoWatcherRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal ViewController owner;

		public AutoWatcherRoutine(ViewController self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Each call creates a fresh enumerator bound to the same owner.
		/// </summary>
		public override IEnumerator<object> GetEnumerator()
		{
			return new AutoWatcherRoutine.Enumerator(owner);
		}

		[Serializable]
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Working values kept across resumptions of this enumerator; the constructor sets none
			/// of them, so each starts at its type's default.
			/// </summary>
			internal float aom;

			internal GameObject[] aon;

			internal int aoo;

			internal int aop;

			internal int aoq;

			internal UnityScript.Lang.Array aor;

			internal UnityScript.Lang.Array aos;

			internal int aot;

			internal InventoryBird[] aou;

			internal GameObject[] aov;

			internal string[] aow;

			internal int aox;

			internal int aoy;

			internal int aoz;

			internal int apa;

			internal GameObject apb;

			internal BirdStatus apc;

			internal string[] apd;

			internal int ape;

			internal float apf;

			internal int apg;

			internal int aph;

			internal int api;

			internal float apj;

			internal float apk;

			internal GameObject apl;

			internal GameObject apm;

			internal SkinnedMeshRenderer apn;

			internal int apo;

			internal GameObject app;

			internal Transform apq;

			internal Transform apr;

			internal IEnumerator aps;

			internal Transform apt;

			internal IEnumerator apu;

			internal int apv;

			internal Component[] apw;

			internal int apx;

			internal int apy;

			internal Vector3 apz;

			internal ViewController owner;

			/// <summary>
			/// Binds only the owner; every other field keeps its default until the enumerator sets
			/// it.
			/// </summary>
			public Enumerator(ViewController self_)
			{
				owner = self_;
			}
		}
	}
}
