/*
 * Coroutine state machines for ViewController's bird book and capture screen. Each is a Boo
 * generator whose enumerator keeps its working values as fields and resumes from _state;
 * YieldDefault(n) records n as the state to resume in and yields once. CreateBirdBook builds one
 * page and one numbered indicator button per eight birds, adding a bird per frame, blacking out
 * birds not owned and keeping their real textures in birdTexture, then activates the pages one per
 * frame. OpenBirdBook later walks those pages by the names and tags CreateBirdBook gave them,
 * reveals birds whose count has risen above 1 and updates the completion rate. CloseCapture
 * dismisses the capture panel, may wait for the ending tutorial, then re-enables the game view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ViewController : UnityEngine.MonoBehaviour
{
	internal sealed partial class OpenBirdBookGenerator : Boo.Lang.GenericGenerator<object>, IEnumerable
	{
		internal ViewController self;

		public override IEnumerator<object> GetEnumerator()
		{
			return new ViewController.OpenBirdBookGenerator.OpenBirdBookEnumerator(self);
		}

		[Serializable]
		internal sealed class OpenBirdBookEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal float totalCount;

			internal float ownedCount;

			internal int pageCount;

			internal Transform page;

			internal Transform child;

			internal InventoryBird bird;

			internal Transform body;

			internal IEnumerator childEnumerator;

			internal IEnumerator pageEnumerator;

			internal Transform indicate;

			internal IEnumerator indicateEnumerator;

			internal Vector3 hiddenPos;

			internal Vector3 shownPos;

			internal ViewController self;

			public OpenBirdBookEnumerator(ViewController self_)
			{
				self = self_;
			}

			/// <summary>
			/// The first call does all the work and yields with state 2; the next call ends the
			/// generator, and state 1 means it has already ended.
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
				}
				totalCount = 0f;
				ownedCount = 0f;
				pageCount = 0;
				pageEnumerator = UnityRuntimeServices.GetEnumerator(self.birdBookGrid.transform);
				for (; pageEnumerator.MoveNext();)
				{
					object current = pageEnumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					page = (Transform)current;
					pageCount++;
					// BookPage_8 is the ninth page, since CreateBirdBook numbers pages from 0.
					// Until getEnding() returns nonzero it is hidden and skipped, so its birds add
					// nothing to either count.
					if (page.name == "BookPage_8" && self.gameController.getEnding()==0)
					{
						page.gameObject.SetActive(false);
						UnityRuntimeServices.Update(pageEnumerator, page);
						continue;
					}
					MonoBehaviour.print(page.name);
					UnityRuntimeServices.Update(pageEnumerator, page);
					page.gameObject.SetActive(true);
					UnityRuntimeServices.Update(pageEnumerator, page);
					childEnumerator = UnityRuntimeServices.GetEnumerator(page.transform);
					UnityRuntimeServices.Update(pageEnumerator, page);
					while (childEnumerator.MoveNext())
					{
						object childCurrent = childEnumerator.Current;
						if (!(childCurrent is Transform))
						{
							childCurrent = RuntimeServices.Coerce(childCurrent, typeof(Transform));
						}
						child = (Transform)childCurrent;
						// Only children tagged BirdBookBird are counted; every other child of the
						// page is skipped.
						if (child.tag != "BirdBookBird")
						{
							continue;
						}
						// CreateBirdBook names each model after status.birdType, so the name
						// parses back to an InventoryBird; a name that is not a member makes
						// Enum.Parse throw.
						bird = (InventoryBird)Enum.Parse(typeof(InventoryBird), child.name);
						UnityRuntimeServices.Update(childEnumerator, child);
						// A count above 1 marks the bird as owned, the same threshold
						// CreateBirdBook applies when it first decides whether to black a bird
						// out.
						if (self.bi.birdInventory[(int)bird] > 1)
						{
							body = child.FindChild("Body");
							UnityRuntimeServices.Update(childEnumerator, child);
							// A body still showing the blackout texture was not owned when the
							// book was built; the Clone suffix comes from CreateBirdBook
							// instantiating that resource. Such a bird gets its stored texture
							// back, its New icon, a clickable collider and its name.
							if (body.renderer.material.mainTexture.name == "blackout(Clone)")
							{
								body.renderer.material.mainTexture = self.birdTexture[UnityBuiltins.parseInt((int)bird)];
								child.FindChild("New").gameObject.SetActive(true);
								UnityRuntimeServices.Update(childEnumerator, child);
								((UnityEngine.Collider)child.GetComponent(typeof(UnityEngine.SphereCollider))).enabled = true;
								UnityRuntimeServices.Update(childEnumerator, child);
								// language 0 selects birdName; any other value selects engName.
								if (self.language == 0)
								{
									((UILabel)page.FindChild(RuntimeServices.op_Addition("Label_", child.name)).GetComponent(typeof(UILabel))).text = ((BirdStatus)child.GetComponent(typeof(BirdStatus))).birdName;
									UnityRuntimeServices.Update(pageEnumerator, page);
									UnityRuntimeServices.Update(childEnumerator, child);
								}
								else
								{
									((UILabel)page.FindChild(RuntimeServices.op_Addition("Label_", child.name)).GetComponent(typeof(UILabel))).text = ((BirdStatus)child.GetComponent(typeof(BirdStatus))).engName;
									UnityRuntimeServices.Update(pageEnumerator, page);
									UnityRuntimeServices.Update(childEnumerator, child);
								}
							}
							ownedCount++;
						}
						totalCount++;
					}
				}
				MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(ownedCount, "/"), totalCount));
				((UILabel)self.bookCompRate.GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(Mathf.FloorToInt(ownedCount / totalCount * 100).ToString(), "%");
				indicateEnumerator = UnityRuntimeServices.GetEnumerator(self.indicator.transform);
				while (indicateEnumerator.MoveNext())
				{
					object indicateCurrent = indicateEnumerator.Current;
					if (!(indicateCurrent is Transform))
					{
						indicateCurrent = RuntimeServices.Coerce(indicateCurrent, typeof(Transform));
					}
					indicate = (Transform)indicateCurrent;
					// Indicate_8 is the ninth page's button. While no ending has happened it is
					// hidden and the indicator row is moved to x = -125; once shown, the row sits
					// at x = -140.
					if (indicate.name == "Indicate_8")
					{
						if (self.gameController.getEnding()==0)
						{
							hiddenPos = self.indicator.transform.localPosition;
							hiddenPos.x = -125;
							self.indicator.transform.localPosition = hiddenPos;
							indicate.gameObject.SetActive(false);
							UnityRuntimeServices.Update(indicateEnumerator, indicate);
							continue;
						}
						shownPos = self.indicator.transform.localPosition;
						shownPos.x = -140;
						self.indicator.transform.localPosition = shownPos;
					}
					indicate.gameObject.SetActive(true);
					UnityRuntimeServices.Update(indicateEnumerator, indicate);
				}
				self.birdBookGrid.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				// The grid's scale is reset to 1 before the book is made visible.
				self.birdBook.SetActive(true);
				// Yields once with the book open; the following MoveNext ends the generator.
				return YieldDefault(2);
			}
		}
	}

	[Serializable]
	internal sealed class CreateBirdBookGenerator : Boo.Lang.GenericGenerator<object>, IEnumerable
	{
		internal ViewController self;

		public CreateBirdBookGenerator(ViewController self_)
		{
			self = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ViewController.CreateBirdBookGenerator.CreateBirdBookEnumerator(self);
		}

		[Serializable]
		internal sealed class CreateBirdBookEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int pageNumber;

			internal int rowCount;

			internal int birdCount;

			internal int pageTotal;

			internal GameObject[] bodies;

			internal int birdIndex;

			internal UIButtonMessage pageMessage;

			internal UILabel indicateLabel;

			internal UIButtonMessage indicateMessage;

			internal GameObject thumbBackground;

			internal GameObject bird;

			internal BirdStatus status;

			internal string[] nameParts;

			internal string folder;

			internal SkinnedMeshRenderer skinnedRenderer;

			internal Vector3 birdPos;

			internal GameObject labelObject;

			internal UILabel label;

			internal GameObject newIcon;

			internal UnityEngine.SphereCollider sphere;

			internal UIButtonMessage clickMessage;

			internal int shownPage;

			internal int rendererIndex;

			internal Component[] renderers;

			internal int rendererCount;

			internal Vector3 pagePos;

			internal Vector3 indicatePos;

			internal ViewController self;

			public CreateBirdBookEnumerator(ViewController self_)
			{
				self = self_;
			}

			/// <summary>
			/// Adds one bird per frame. State 2 resumes after a page break by building the page and
			/// then placing that bird, state 3 continues the loop, state 4 activates the next page,
			/// and state 5 finishes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						AddPage();
						AddBird();
						return YieldDefault(3);
					case 3:
						break;
					case 4:
						shownPage++;
						return ShowPages();
					case 5:
						YieldDefault(1);
						return false;
					default:
						// Entry run: shows the loading icon and the book and resets all counters
						// before any bird is placed.
						self.loadingIcon.SetActive(true);
						self.birdBook.SetActive(true);
						pageNumber = 0;
						rowCount = 0;
						birdCount = self.birds.Length;
						// Slot 0 of birds is never placed, so eight birds per page from index 1
						// gives, for 25 entries, ceil(24 / 8) = 3 pages.
						pageTotal = (int)Mathf.Ceil((birdCount - 1) / 8f);
						bodies = new GameObject[self.bi.birdInventory.Length];
						birdIndex = 1;
						break;
				}
				if (birdIndex < birdCount)
				{
					// Birds 1, 9, 17 and so on each open a new page, which is built one frame
					// later when state 2 resumes.
					if (birdIndex % 8 == 1)
					{
						return YieldDefault(2);
					}
					AddBird();
					return YieldDefault(3);
				}
				// All birds are placed, so page activation starts from page 0.
				shownPage = 0;
				return ShowPages();
			}

			/// <summary>
			/// Builds page pageNumber and its numbered indicator button. The previous page is
			/// deactivated first, so only the newest page is active while the book is loading.
			/// </summary>
			private void AddPage()
			{
				if (pageNumber > 0)
				{
					self.bookPages[pageNumber - 1].SetActive(false);
				}
				self.bookPages[pageNumber] = (GameObject)(ViewController.Instantiate(Resources.Load("GUI/BookPage"), Vector3.zero, Quaternion.identity));
				pageMessage = (UIButtonMessage)self.bookPages[pageNumber].transform.GetComponent(typeof(UIButtonMessage));
				pageMessage.target = self.birdBook;
				self.bookPages[pageNumber].transform.parent = self.birdBookGrid.transform;
				self.bookPages[pageNumber].transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				self.bookPages[pageNumber].transform.localPosition = Vector3.zero;
				pagePos = self.bookPages[pageNumber].transform.localPosition;
				pagePos.z = 0;
				self.bookPages[pageNumber].transform.localPosition = pagePos;
				// OpenBirdBook finds pages and buttons again by these BookPage_n and Indicate_n
				// names.
				self.bookPages[pageNumber].name = RuntimeServices.op_Addition("BookPage_", pageNumber);
				self.indicateButtons[pageNumber] = (GameObject)(ViewController.Instantiate(Resources.Load("GUI/IndicateButton"), Vector3.zero, Quaternion.identity));
				indicateLabel = (UILabel)self.indicateButtons[pageNumber].transform.GetComponentInChildren(typeof(UILabel));
				indicateLabel.text = (pageNumber + 1).ToString();
				indicateMessage = (UIButtonMessage)self.indicateButtons[pageNumber].transform.GetComponent(typeof(UIButtonMessage));
				indicateMessage.target = self.birdBookGrid;
				self.indicateButtons[pageNumber].transform.parent = self.indicator.transform;
				self.indicateButtons[pageNumber].transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				self.indicateButtons[pageNumber].transform.localPosition = Vector3.zero;
				// Buttons are spaced 35 units apart, so the button for page 2 sits at x = 70.
				self.indicateButtons[pageNumber].transform.localPosition = new UnityEngine.Vector3(35 * pageNumber, 0f, 0f);
				indicatePos = self.indicateButtons[pageNumber].transform.localPosition;
				indicatePos.z = 0;
				self.indicateButtons[pageNumber].transform.localPosition = indicatePos;
				self.indicateButtons[pageNumber].name = RuntimeServices.op_Addition("Indicate_", pageNumber);
				// getCurrentPage is 1-based; the button for the page OnSwipe currently shows gets
				// its collider disabled, so it cannot be clicked.
				if (self.onSwipe.getCurrentPage() == pageNumber + 1)
				{
					((UnityEngine.Collider)self.indicateButtons[pageNumber].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = false;
				}
			}

			private void AddBird()
			{
				// The whole row is re-centred on each call using integer division: pageTotal 3
				// gives -105 / 2 = -52, plus 17.5, so x = -34.5.
				self.indicator.transform.localPosition = new UnityEngine.Vector3(-35 * pageTotal / 2 + 17.5f, 295f, 0f);
				self.onSwipe.setIndicateButtons(self.indicateButtons);
				thumbBackground = (GameObject)(GameObject.Instantiate(Resources.Load("GUI/BirdThumbBG"), Vector3.zero, Quaternion.identity));
				thumbBackground.transform.parent = self.bookPages[pageNumber].transform;
				thumbBackground.transform.localScale = new UnityEngine.Vector3(64f, 25f, 0f);
				// (birdIndex % 2) * 160 puts odd birds at x = -80 and even birds at x = 80.
				// rowCount counts rows across every page, so subtracting pageNumber * 4 gives the
				// row on this page: row 0 is at y = 190 and row 3 at y = -200.
				thumbBackground.transform.localPosition = new UnityEngine.Vector3(80 - birdIndex % 2 * 160, 190 - (rowCount - pageNumber * 4) * 130, 0f);
				bird = null;
				try
				{
					// preloadBirds is offset by one from birdIndex. A null entry falls back to
					// preloadBirds[1], and any exception instead reloads the prefab from
					// Resources.
					if (self.preloadBirds[birdIndex - 1] != null)
					{
						bird = (GameObject)(GameObject.Instantiate(self.preloadBirds[birdIndex - 1], Vector3.zero, Quaternion.identity));
					}
					else
					{
						bird = (GameObject)(GameObject.Instantiate(self.preloadBirds[1], Vector3.zero, Quaternion.identity));
					}
					status = (BirdStatus)bird.transform.GetComponent(typeof(BirdStatus));
					// The book copy loses its CharacterController and any BirdController, leaving
					// a display-only model.
					UnityEngine.Object.Destroy(bird.GetComponent(typeof(UnityEngine.CharacterController)));
					if (bird.GetComponent(typeof(BirdController)) != null)
					{
						UnityEngine.Object.Destroy(bird.GetComponent(typeof(BirdController)));
					}
				}
				catch (Exception ex)
				{
					// The folder is the first two underscore-separated parts of the prefab name,
					// so a prefab named A_B_C is loaded from Birds/A_B/A_B_C.
					nameParts = self.preloadBirds[birdIndex - 1].name.Split("_"[0]);
					folder = RuntimeServices.op_Addition(RuntimeServices.op_Addition(nameParts[0], "_"), nameParts[1]);
					bird = (GameObject)(GameObject.Instantiate(Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Birds/", folder), "/"), self.preloadBirds[birdIndex - 1].name)), Vector3.zero, Quaternion.identity));
					status = (BirdStatus)bird.transform.GetComponent(typeof(BirdStatus));
					UnityEngine.Object.Destroy(bird.GetComponent(typeof(UnityEngine.CharacterController)));
					if (bird.GetComponent(typeof(BirdController)) != null)
					{
						UnityEngine.Object.Destroy(bird.GetComponent(typeof(BirdController)));
					}
					Debug.Log(RuntimeServices.op_Addition("Error: ", ex.Message));
				}
				// The bird's feeds are stored in birdFeed at the same offset as preloadBirds.
				self.birdFeed[birdIndex - 1] = (UnityScript.Lang.Array)GetFeeds();
				rendererIndex = 0;
				// The SkinnedMeshRenderer on the child named Body is kept in bodies. Its texture
				// is blacked out below, and OpenBirdBook finds it again by that name.
				renderers = bird.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
				rendererCount = renderers.Length;
				while (rendererIndex < rendererCount)
				{
					if (((SkinnedMeshRenderer)renderers[rendererIndex]).gameObject.name == "Body")
					{
						bodies[birdIndex - 1] = ((SkinnedMeshRenderer)renderers[rendererIndex]).gameObject;
					}
					rendererIndex++;
				}
				bird.layer = 16;
				bodies[birdIndex - 1].layer = 16;
				bird.tag = "BirdBookBird";
				// Naming the model after birdType is what lets OpenBirdBook parse it back into an
				// InventoryBird.
				bird.name = status.birdType.ToString();
				bird.transform.parent = self.bookPages[pageNumber].transform;
				bird.transform.localScale = new UnityEngine.Vector3(50f, 50f, 50f);
				bird.transform.localEulerAngles = new UnityEngine.Vector3(5f, 240f, 10f);
				// Same slot position as the thumbnail background. The model is raised 5 units and
				// moved to z = -80, and that position is also kept in status.birdBookPos.
				birdPos = new UnityEngine.Vector3(80 - birdIndex % 2 * 160, 190 - (rowCount - pageNumber * 4) * 130, 0f);
				bird.transform.localPosition = new UnityEngine.Vector3(birdPos.x, birdPos.y + 5f, -80f);
				status.birdBookPos = new UnityEngine.Vector3(birdPos.x, birdPos.y + 5f, -80f);
				labelObject = (GameObject)(GameObject.Instantiate(Resources.Load("GUI/BirdLabel"), Vector3.zero, Quaternion.identity));
				label = (UILabel)labelObject.transform.GetComponent(typeof(UILabel));
				labelObject.transform.parent = self.bookPages[pageNumber].transform;
				labelObject.transform.localScale = new UnityEngine.Vector3(14f, 14f, 0f);
				labelObject.transform.localPosition = birdPos + new UnityEngine.Vector3(0f, -17, -80);
				// OpenBirdBook finds this label as Label_ plus the bird's name when it reveals the
				// bird.
				labelObject.name = RuntimeServices.op_Addition("Label_", bird.name);
				bird.animation.Play("Idle");
				newIcon = (GameObject)(GameObject.Instantiate(Resources.Load("GUI/IconNew"), Vector3.zero, Quaternion.identity));
				newIcon.transform.parent = bird.transform;
				newIcon.transform.localScale = new UnityEngine.Vector3(0.86f, 0.54f, 0f);
				// The New icon is offset from the model in world space, and it stays hidden unless
				// the owned test below turns it on.
				newIcon.transform.position = new UnityEngine.Vector3(bird.transform.position.x + 0.1f, bird.transform.position.y + 0.1f, bird.transform.position.z - 0.15f);
				newIcon.name = "New";
				newIcon.SetActive(false);
				// A trigger sphere collider plus a UIButtonMessage route clicks on the model to
				// ViewController's OnClick.
				sphere = (UnityEngine.SphereCollider)bird.AddComponent(typeof(SphereCollider));
				sphere.isTrigger = true;
				sphere.radius = 1f;
				clickMessage = (UIButtonMessage)bird.AddComponent(typeof(UIButtonMessage));
				clickMessage.target = self.gameObject;
				clickMessage.functionName = "OnClick";
				// A value above 1 means owned, so the name is shown, and exactly 2 also shows the
				// New icon. Otherwise the model cannot be clicked, its real texture is kept in
				// birdTexture[birdIndex], and its body gets the shared blackout texture, which is
				// loaded only once, with ????? as the label.
				if (self.birds[birdIndex] > 1)
				{
					if (self.language == 0)
					{
						label.text = status.birdName;
					}
					else
					{
						label.text = status.engName;
					}
					if (self.birds[birdIndex] == 2)
					{
						newIcon.SetActive(true);
					}
				}
				else
				{
					sphere.enabled = false;
					self.birdTexture[birdIndex] = (UnityEngine.Texture2D)bodies[birdIndex - 1].renderer.material.mainTexture;
					if (self.blackTexture == null)
					{
						self.blackTexture = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(Resources.Load("Birds/blackout"));
					}
					bodies[birdIndex - 1].renderer.material.mainTexture = self.blackTexture;
					label.text = "?????";
				}
				// Two birds fill a row and eight fill a page: bird 8 completes page 0, so bird 9
				// starts page 1.
				if (birdIndex % 2 == 0)
				{
					rowCount++;
				}
				if (birdIndex % 8 == 0)
				{
					pageNumber++;
				}
				birdIndex++;
			}

			private object GetFeeds()
			{
				return status.getFeeds();
			}

			/// <summary>
			/// Activates one page per frame and places page n at x = Screen.width * n, so at width
			/// 480 page 2 sits at 960. After the last page it clears bookCreation and drops bodies.
			/// </summary>
			private bool ShowPages()
			{
				if (shownPage < pageTotal)
				{
					self.bookPages[shownPage].SetActive(true);
					self.bookPages[shownPage].transform.localPosition = new UnityEngine.Vector3(Screen.width * shownPage, 0f, 0f);
					return YieldDefault(4);
				}
				self.bookCreation = false;
				bodies = null;
				return YieldDefault(5);
			}
		}
	}

	[Serializable]
	internal sealed class CloseCaptureGenerator : Boo.Lang.GenericGenerator<object>, IEnumerable
	{
		internal GameObject sender;

		internal ViewController self;

		public CloseCaptureGenerator(GameObject e, ViewController self_)
		{
			sender = e;
			self = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ViewController.CloseCaptureGenerator.CloseCaptureEnumerator(sender, self);
		}

		[Serializable]
		internal sealed class CloseCaptureEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int birdTotal;

			internal int birdIndex;

			internal BirdStatus status;

			internal GameObject sender;

			internal ViewController self;

			public CloseCaptureEnumerator(GameObject e, ViewController self_)
			{
				sender = e;
				self = self_;
			}

			/// <summary>
			/// The first run tears down the capture view. If the ending tutorial starts, state 2
			/// re-enters every frame until getEnding() is nonzero.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				bool waitForEnding = _state == 2;
				if (!waitForEnding)
				{
					// Destroys the bird model beside the sender button and disables OkButton, so
					// it cannot be pressed again.
					UnityEngine.Object.Destroy(((BirdStatus)sender.transform.parent.gameObject.GetComponentInChildren(typeof(BirdStatus))).gameObject);
					((UnityEngine.Collider)sender.transform.parent.FindChild("OkButton").GetComponent(typeof(UnityEngine.BoxCollider))).enabled = false;
					self.capturePanel.SetActive(false);
					// The ending tutorial starts only when the AllBirds trophy equals 3 and no ending
					// has happened yet.
					if (self.ti.trophyInventory[(int)InventoryTrophy.AllBirds] == 3f && self.gameController.getEnding()==0)
					{
						self.StartCoroutine_Auto(((TutorialController)self.transform.GetComponent(typeof(TutorialController))).StartTutorial("Ending"));
						waitForEnding = true;
					}
				}
				if (waitForEnding)
				{
					if (self.gameController.getEnding()==0)
					{
						return YieldDefault(2);
					}
					// The last extraBirdNum entries of preloadBirds get their feeds registered;
					// with 30 entries and 4 extra, that is indexes 26 to 29. The count is then
					// reset, the swipe page limit is recomputed with the same ceil((birds.Length -
					// 1) / 8) rule CreateBirdBook uses, and the data is saved.
					birdTotal = self.preloadBirds.Length;
					birdIndex = birdTotal - self.extraBirdNum;
					while (birdIndex < birdTotal)
					{
						status = (BirdStatus)self.preloadBirds[birdIndex].GetComponent(typeof(BirdStatus));
						self.birdFeed[birdIndex] = (UnityScript.Lang.Array)status.getFeeds();
						birdIndex++;
					}
					self.setExtraBirdNum(0);
					((OnSwipe)self.birdBookGrid.GetComponent(typeof(OnSwipe))).setMaxPage((int)Mathf.Ceil((self.birds.Length - 1) / 8f));
					self.StartCoroutine_Auto(((SaveSettingController)self.gameObject.GetComponent(typeof(SaveSettingController))).DataSave());
				}
				// Both paths end here: buttons are re-enabled, the view returns to Game, and the
				// time scale is set back to 1.
				self.enabledButtons(true);
				self.ViewState = "Game";
				Time.timeScale = 1f;
				YieldDefault(1);
				return false;
			}
		}
	}
}
