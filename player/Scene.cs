// The host's part of the start: what the scene file would hold. The objects, their components and
// the inspector values, built with the engine stand-in's host API; no behaviour lives here.
// Scene.cs: the GameController object and the garden. SceneUI.cs: the UI root and its panels.
using System;
using UnityEngine;

namespace Player
{
	public static partial class Scene
	{
		static GameObject gcObj;
		static GameController game;
		static ViewController vc;
		static TutorialController tut;
		static OptionController opt;

		// Builds the prefabs, then the scene; returns the GameController object.
		public static GameObject Build()
		{
			Prefabs.Register();
			// Wired while inactive: its components Awake when it is switched on at the end, after every
			// inspector value is set and the objects they look up by name exist, as at scene load.
			gcObj = new GameObject("GameController");
			gcObj.tag = "GameController";
			gcObj.SetActive(false);
			// The factory comes first: GameController.Awake fetches it and disables it.
			BirdFactory factory = gcObj.AddComponent<BirdFactory>();
			game = gcObj.AddComponent<GameController>();   // before ViewController: its Start makes the preload list
			vc = gcObj.AddComponent<ViewController>();
			gcObj.AddComponent<BundleVersion>().version = "1.2.0";
			gcObj.AddComponent<BirdInventory>();
			gcObj.AddComponent<FeedInventory>();
			gcObj.AddComponent<ItemInventory>();
			gcObj.AddComponent<TrophyInventory>();
			ItemController items = gcObj.AddComponent<ItemController>();
			TrophyController trophies = gcObj.AddComponent<TrophyController>();
			tut = gcObj.AddComponent<TutorialController>();
			opt = gcObj.AddComponent<OptionController>();
			gcObj.AddComponent<SaveSettingController>();
			SoundController sound = gcObj.AddComponent<SoundController>();
			gcObj.AddComponent<BirdDetail>();
			gcObj.AddComponent<UnlockContnroller>();
			OnTouchEvent touch = gcObj.AddComponent<OnTouchEvent>();
			OnShakeEvent shake = gcObj.AddComponent<OnShakeEvent>();
			gcObj.AddComponent<SpawnCond>();

			sound.trophyAchieveSE = Audio("TrophyAchieveSE", "trophyAchieveSE");
			sound.captureSE = Audio("CaptureSE", "captureSE");
			sound.okeySE = Audio("OkeySE", "okeySE");
			touch.viewController = vc;

			Garden(factory, items, trophies, touch, shake);
			BuildUI();
			gcObj.SetActive(true);
			return gcObj;
		}

		// The garden: cameras, folders, perches, spawn and fly-away points, scenery.
		static void Garden(BirdFactory factory, ItemController items, TrophyController trophies,
			OnTouchEvent touch, OnShakeEvent shake)
		{
			GameObject cam = Obj("Main Camera", null, new Vector3(0, 3, -10));   // looks along +z
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();

			GameObject birds = Obj("Birds", null, Vector3.zero);
			GameObject butterflies = Obj("Butterfly", null, Vector3.zero);   // ButterflyController ends its flight under "Butterfly"

			// The stage is switched on by the first EnterGame (or the tutorial).
			GameObject stage = Obj("GameStage", null, Vector3.zero);
			GameObject scenery = Obj("Scenery", stage.transform, new Vector3(0, 0, 2));
			scenery.AddComponent<MeshFilter>().mesh = NamedMesh("garden");
			scenery.AddComponent<MeshRenderer>();
			GameObject pond = Obj("Pond", scenery.transform, new Vector3(-1.5f, 0, -1));   // shown by POND_WATER
			pond.AddComponent<MeshFilter>().mesh = NamedMesh("pond");
			pond.AddComponent<MeshRenderer>().enabled = false;

			// Branch targets: thin boxes a bird lands on. bt6 and bt7 sit on the rock (bought item ROCK).
			GameObject trees = Obj("Trees", stage.transform, Vector3.zero);
			GameObject rock = Obj("Rock", stage.transform, Vector3.zero);
			rock.tag = "Rock";
			float[] btX = { -3f, -1.8f, -0.6f, 0.8f, 2f, 3f, -2.4f, 2.4f };
			float[] btY = { 4.5f, 3.2f, 5f, 2.6f, 4.2f, 3.4f, 2f, 2.2f };
			GameObject[] bt = new GameObject[8];
			for (int i = 0; i < bt.Length; i++) {
				bt[i] = Obj("bt" + i, (i < 6 ? trees : rock).transform, new Vector3(btX[i], btY[i], 0), i < 6);
				BoxCollider box = bt[i].AddComponent<BoxCollider>();
				box.size = new Vector3(0.8f, 0.1f, 0.8f);
			}
			// Ground targets on the lawn; gt9 comes with the bush (bought item BUSH).
			GameObject ground = Obj("Ground", stage.transform, Vector3.zero);
			GameObject[] gt = new GameObject[10];
			for (int i = 0; i < gt.Length; i++)
				gt[i] = Obj("gt" + i, ground.transform, new Vector3(-3f + i * 2f / 3f, 0, i % 3 - 1), i < 9);
			stage.SetActive(false);

			GameObject points = Obj("Points", null, Vector3.zero);
			GameObject[] flyAway = {
				Obj("FlyAwayLeft", points.transform, new Vector3(-12, 9, 2)),
				Obj("FlyAwayRight", points.transform, new Vector3(12, 9, 2)) };
			GameObject tutorialSpawn = Obj("TutorialSpawnPoint", points.transform, new Vector3(-8, 6, 0));

			factory.birdFolder = birds;
			factory.branchTargets = bt;
			factory.groundTargets = gt;
			factory.spawnPoints = new Vector3[] {
				new Vector3(-8, 6, 0), new Vector3(8, 6, 0), new Vector3(-8, 5, 2), new Vector3(8, 5, 2) };

			items.birdFolder = birds;
			items.scenery = scenery;
			items.bushMesh = MeshAsset("Scenery/Bush", "bush");
			items.rockMesh = MeshAsset("Scenery/Rock", "rock");
			items.branchTarget6 = bt[6];
			items.branchTarget7 = bt[7];
			items.groundTarget9 = gt[9];

			trophies.birdFolder = birds;
			opt.birdsFolder = birds;
			tut.birdsFolder = birds;
			tut.spawnPoint = tutorialSpawn;
			touch.flyAwayPos = flyAway;
			shake.flyAwayPos = flyAway;
			game.butterflyFolder = butterflies;
			vc.gameStage = stage;
			vc.sceneryObjects = new GameObject[] { pond };
		}

		// An object under parent (or at the root) at a local position.
		static GameObject Obj(string name, Transform parent, Vector3 pos, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) {
				go.transform.parent = parent;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = new Vector3(1, 1, 1);
				go.transform.localPosition = pos;
			} else {
				go.transform.position = pos;
			}
			if (!active) go.SetActive(false);
			return go;
		}

		static Mesh NamedMesh(string name)
		{
			Mesh m = new Mesh();
			m.name = name;
			return m;
		}

		// A mesh prefab (an asset reference in the inspector), cloned by ItemController for its mesh.
		static MeshFilter MeshAsset(string path, string name)
		{
			GameObject go = new GameObject(name);
			MeshFilter mf = go.AddComponent<MeshFilter>();
			mf.mesh = NamedMesh(name);
			go.AddComponent<MeshRenderer>();
			Resources.Register(path, go);
			return mf;
		}

		// A sound effect source under the GameController object, its clip named like the field.
		static AudioSource Audio(string name, string clip)
		{
			AudioSource source = Obj(name, gcObj.transform, Vector3.zero).AddComponent<AudioSource>();
			AudioClip c = new AudioClip();
			c.name = clip;
			source.clip = c;
			return source;
		}
	}
}
