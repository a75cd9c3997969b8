// The host's asset store: every prefab, texture and clip the game loads with Resources.Load,
// each with just the children and components the code looks up. Art is a blank placeholder:
// sprite names only where the code sets or reads them, or where they show a state.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Prefabs
	{
		// Every clip a bird script or the thumbnail plays, by name (Walk is longer).
		static readonly string[] BirdClips = { "Idle", "Walk", "Fly", "Glide", "Landing", "Tweet", "SpecialAction",
			"SpecialAction2", "Habit", "HabitAction", "Turn", "FlyAway", "Sleep", "Flap", "Drink", "Hanging" };

		/// <summary>
		/// Each name becomes "Particle/&lt;name&gt;": an object holding only a ParticleSystem.
		/// </summary>
		static readonly string[] Particles = { "OnpuPrefab3", "PeckPrefab", "SaezuriPrefab", "ScreamPrefab",
			"UmePrefab", "SplashPrefab", "SleepPrefab" };

		public static void Register()
		{
			// The table is read from Data beside the program. If the file is missing,
			// File.ReadAllLines throws before any other asset is registered.
			RegisterBirds(Path.Combine(AppContext.BaseDirectory, "Data", "birds.tsv"));
			Resources.Register("Birds/blackout", new Texture2D { name = "blackout" });
			foreach (string p in Particles) {
				GameObject particle = new GameObject(p);
				particle.AddComponent<ParticleSystem>();
				Resources.Register("Particle/" + p, particle);
			}
			Resources.Register("Shadow/DropShadow", new GameObject("DropShadow"));

			GameObject butterfly = new GameObject("ButterflyPrefab");
			butterfly.AddComponent<CharacterController>();
			butterfly.AddComponent<Animation>();
			butterfly.AddComponent<ButterflyController>();
			Resources.Register("Others/ButterflyPrefab", butterfly);

			GameObject exc = Sprite(null, "IconExc", "icon_exc").gameObject;
			exc.AddComponent<IconExcStatus>();
			Resources.Register("GUI/IconExc", exc);
			GameObject unknown = Sprite(null, "IconUnknown", "icon_unknown").gameObject;
			unknown.AddComponent<IconUnknownStatus>();
			Resources.Register("GUI/IconUnknown", unknown);

			Resources.Register("GUI/IconNew", Sprite(null, "IconNew", "icon_new").gameObject);
			// A blank sprite name keeps the widget out of ScreenText, which prints only sprites
			// with a non-empty name.
			Resources.Register("GUI/BirdThumbBG", Sprite(null, "BirdThumbBG", "").gameObject);
			Resources.Register("GUI/BirdLabel", Label(null, "BirdLabel", "").gameObject);
			Resources.Register("GUI/NameLabel", Label(null, "NameLabel", "").gameObject);

			// The page's message is aimed at the book by the builder; a page is not tapped itself.
			GameObject page = new GameObject("BookPage");
			page.AddComponent<UIButtonMessage>();
			Resources.Register("GUI/BookPage", page);

			// The empty sprite name still goes through Sprite, so the button carries a UISprite,
			// and its text label is a child named "Label".
			GameObject indicate = Button(null, "IndicateButton", "OnClickIndicator", "");
			Label(indicate, "Label", "");
			Resources.Register("GUI/IndicateButton", indicate);

			GameObject row = new GameObject("AutoWatchRow");
			for (int i = 0; i < 2; i++) {
				Sprite(row, "Background_" + i, "");
				// The two bird backgrounds sit 160 apart around the centre: i = 0 gives -80 and i
				// = 1 gives 80.
				Sprite(row, "BirdBG_" + i, "").transform.localPosition = new Vector3(i * 160 - 80, 0, 0);
				Label(row, "BirdName_" + i, "");
				Label(row, "BirdPoint_" + i, "");
				Label(row, "WP_" + i, "WP");
			}
			Resources.Register("GUI/AutoWatchRow", row);

			row = new GameObject("ItemRow");
			Sprite(row, "ItemIcon", "");
			Label(row, "ItemExp", "");
			Label(row, "ItemCost", "");
			// The lock icon exists with its sprite disabled, so it stays hidden until the code
			// enables it.
			Sprite(row, "LockIcon", "icon_lock").enabled = false;
			// A null sprite makes the button a plain object, so its picture comes from the
			// separate Background child.
			GameObject purchase = Button(row, "PurchaseButton", "purchaseItem", null);
			purchase.AddComponent<UIButton>();
			Sprite(purchase, "Background", "btn_purchase");
			GameObject help = Button(row, "HelpButton", "OnOpenItemHelpPanel", "");
			help.AddComponent<ItemHelpMessage>();
			// The help button starts inactive, so neither it nor its message is found until the
			// code shows it.
			help.SetActive(false);
			Resources.Register("GUI/ItemRow", row);

			row = new GameObject("TrophyRow");
			Sprite(row, "Background", "");
			Label(row, "Num", "");
			Label(row, "Title", "");
			Label(row, "Act", "");
			// Both check marks start inactive.
			Sprite(row, "Checked_JP", "icon_checked").gameObject.SetActive(false);
			Sprite(row, "Checked_EN", "icon_checked_eng").gameObject.SetActive(false);
			foreach (string sns in new[] { "ButtonFacebook", "ButtonTwitter", "ButtonLine" })
				Button(row, sns, "OnSNS", "").SetActive(false);
			Resources.Register("GUI/TrophyRow", row);
		}

		// One prefab per row of the bird table: "Birds/<Genus_species>/<InventoryBird name>".
		static void RegisterBirds(string file)
		{
			// The first line is the header, and columns are found by name, so their order in the
			// file does not matter, but every column read below must exist.
			string[] lines = File.ReadAllLines(file);
			string[] head = lines[0].Split('\t');
			for (int l = 1; l < lines.Length; l++) {
				// Rows that are empty or only whitespace are skipped, so a trailing blank line is
				// harmless.
				if (lines[l].Trim() == "") continue;
				string[] cells = lines[l].Split('\t');
				// A missing column gives IndexOf -1, and a row with fewer cells than the header
				// gives an index past the end; either way the indexer throws and registration
				// stops at that row.
				Func<string, string> col = c => cells[Array.IndexOf(head, c)].Trim();
				// The invariant culture makes "0.5" parse the same on any machine locale.
				Func<string, float> num = c => float.Parse(col(c), CultureInfo.InvariantCulture);
				string type = col("birdType");
				// The species is the first two underscore-separated parts, so a type "A_b_c" gives
				// "A_b". A type with no underscore makes parts[1] throw.
				string[] parts = type.Split('_');
				string species = parts[0] + "_" + parts[1];

				GameObject bird = new GameObject(type);
				BirdStatus status = bird.AddComponent<BirdStatus>();
				// Enum.Parse matches the cell to the enum member name case-sensitively and throws
				// on a name the enum lacks.
				status.birdType = Parse<InventoryBird>(type);
				status.birdName = col("birdName");
				status.engName = col("engName");
				status.sciName = col("sciName");
				// The cast drops the fraction: a cell of 12.9 gives 12.
				status.wp = (int)num("wp");
				status.rareLevel = (int)num("rareLevel");
				status.season = Parse<Seasons>(col("season"));
				status.feeds = List<InventoryFeed>(col("feeds"));
				status.trophies = List<InventoryTrophy>(col("trophies"));
				status.tweetRate = num("tweetRate");
				status.groundRate = num("groundRate");
				status.bodySize = num("bodySize");
				status.spawnRate = num("spawnRate");
				status.sex = Parse<SexTypes>(col("sex"));

				// The species names the controller class. GetType takes a full name, so only a
				// class with that exact name in GameController's assembly is found. Any other
				// case, including a class not derived from BirdController, falls back to plain
				// BirdController.
				Type controller = typeof(GameController).Assembly.GetType(species);
				if (controller == null || !controller.IsSubclassOf(typeof(BirdController))) controller = typeof(BirdController);
				Component ctrl = bird.AddComponent(controller);
				bird.AddComponent<CharacterController>();
				Animation animation = bird.AddComponent<Animation>();
				// Every clip gets a length of 1 second, except Walk at 1.5.
				foreach (string clip in BirdClips) animation.AddClip(clip, clip == "Walk" ? 1.5f : 1f);
				AudioSource audio = bird.AddComponent<AudioSource>();
				// The call clip is named after the bird type with "_call" appended, and its length
				// is set to 1 second.
				AudioClip call = new AudioClip { name = type + "_call" };
				call.length = 1f;
				audio.clip = call;

				GameObject body = new GameObject("Body");
				body.transform.parent = bird.transform;
				SkinnedMeshRenderer skin = body.AddComponent<SkinnedMeshRenderer>();
				// The material and its texture both carry the bird type's name.
				skin.material = new Material { name = type };
				skin.material.mainTexture = new Texture2D { name = type };
				// The armature's root bone, which the swift and the swallow bank in flight (an inspector field).
				if (ctrl is Hirundo_rustica || ctrl is Apus_pacificus) {
					GameObject bone = new GameObject("Root");
					bone.transform.parent = bird.transform;
					// The bone is a child of the bird, beside Body, and is handed to whichever of
					// the two controllers was added.
					if (ctrl is Hirundo_rustica h) h.rootBone = bone; else ((Apus_pacificus)ctrl).rootBone = bone;
				}
				// The prefab sits under its species folder, so male and female types of one
				// species share a folder.
				Resources.Register("Birds/" + species + "/" + type, bird);
			}
		}

		static T Parse<T>(string name) { return (T)Enum.Parse(typeof(T), name); }

		static T[] List<T>(string cell)
		{
			// Both "-" and an empty cell mean no entries. Otherwise the cell is split on commas,
			// each name is trimmed, and each name must be an enum member.
			if (cell == "-" || cell == "") return new T[0];
			return Array.ConvertAll(cell.Split(','), s => Parse<T>(s.Trim()));
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject g = new GameObject(name);
			// With a null parent the object stays at the root, which is how the prefabs built in
			// Register are made.
			if (parent != null) g.transform.parent = parent.transform;
			return g;
		}

		static UILabel Label(GameObject parent, string name, string text)
		{
			UILabel label = Child(parent, name).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static UISprite Sprite(GameObject parent, string name, string sprite)
		{
			UISprite s = Child(parent, name).AddComponent<UISprite>();
			s.spriteName = sprite;
			return s;
		}

		// A button: BoxCollider and a UIButtonMessage sending functionName (its target is set by the code).
		static GameObject Button(GameObject parent, string name, string functionName, string sprite)
		{
			// A null sprite gives a bare object with no UISprite. Any other string, even an empty
			// one, adds a UISprite with that name.
			GameObject b = sprite == null ? Child(parent, name) : Sprite(parent, name, sprite).gameObject;
			b.AddComponent<BoxCollider>();
			b.AddComponent<UIButtonMessage>().functionName = functionName;
			return b;
		}
	}
}
