// The start: builds the scene, runs frames, reads one command a line and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int seed = 0;
			int s = Array.IndexOf(args, "--seed");
			if (s >= 0 && s + 1 < args.Length) seed = int.Parse(args[s + 1]);
			Start(seed);
			Console.Write(ScreenText.Show());
			string line;
			while ((line = Console.ReadLine()) != null) {
				line = line.Trim();
				if (line == "") continue;
				Console.WriteLine("> " + line);
				bool go = Commands.Run(line);
				if (go && Host.QuitRequested) { Commands.Quit(); Console.WriteLine("quit"); go = false; }
				if (!go) break;
				if (line != "show") Console.Write(ScreenText.Show());
			}
			return 0;
		}

		// What tests share with the player: a fresh scene and its first 3 seconds.
		public static GameObject Start(int seed)
		{
			Host.Reset();
			Host.Seed(seed);
			GameObject gc = Scene.Build();
			Host.Run(3);
			return gc;
		}
	}

	public static class Commands
	{
		internal static GameObject GameControllerObject()
		{
			return Host.Objects().FirstOrDefault(g => g.name == "GameController" && g.tag == "GameController");
		}

		// Active objects named by `name` or by a path "Parent/Name" (the last segments of the parent chain).
		public static List<GameObject> FindActive(string path)
		{
			string[] parts = path.Split('/');
			return Host.Objects().Where(g => g.activeInHierarchy && PathMatches(g, parts)).ToList();
		}

		static bool PathMatches(GameObject g, string[] parts)
		{
			Transform t = g.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return true;
		}

		static bool Tappable(GameObject g) { return g.collider != null && g.collider.enabled; }

		// Runs one command; false when the game ends (quit).
		public static bool Run(string line)
		{
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			string arg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : "";
			switch (w[0]) {
			case "tap" when w.Length > 1: Tap(arg); break;
			case "bird" when w.Length > 1: Bird(arg); break;
			case "shake":
				// OnShakeEvent: a jump of more than 2 g from its slow running average.
				for (int i = 0; i < 3; i++) { Input.SetAcceleration(new Vector3(3, 3, 0)); Host.Frame(); }
				Host.Run(1);
				break;
			case "back": Input.SetKeyDown(KeyCode.Escape); Host.Run(1); break;
			case "swipe" when w.Length == 2: Swipe(Num(w[1])); break;
			case "drag" when w.Length == 4: Drag(w[1], Num(w[2]), Num(w[3])); break;
			case "wait" when w.Length == 2: Host.Run(Num(w[1])); break;
			case "show": Console.Write(ScreenText.Show()); break;
			case "pause": Send("OnApplicationPause", true); break;
			case "resume": Send("OnApplicationPause", false); Host.Run(1); break;
			case "quit": Quit(); return false;
			default: Console.WriteLine("unknown command"); break;
			}
			return true;
		}

		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static void Send(string message, object value)
		{
			GameObject gc = GameControllerObject();
			if (gc != null) gc.SendMessage(message, value);
		}

		// What the host does when the app ends: OnApplicationQuit to the game's scripts, then the
		// prefs are written, as Unity writes them at quit.
		public static void Quit()
		{
			GameObject gc = GameControllerObject();
			if (gc != null) gc.SendMessage("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static void Tap(string path)
		{
			List<GameObject> found = FindActive(path);
			GameObject target = found.FirstOrDefault(Tappable) ?? found.FirstOrDefault();
			if (target == null) { Console.WriteLine("cannot tap " + path + " (no such object)"); return; }
			if (!Tappable(target)) { Console.WriteLine("cannot tap " + path); return; }
			target.SendMessage("OnClick");
			Host.Run(1);
		}

		// A finger on the bird: a mouse press at its screen point, so OnTouchEvent raycasts it.
		static void Bird(string name)
		{
			List<GameObject> birds = Host.Objects().Where(g => g.activeInHierarchy && g.tag == "Bird").ToList();
			GameObject bird = birds.FirstOrDefault(g => g.name == name) ?? birds.FirstOrDefault(g => g.name.StartsWith(name));
			if (bird == null) { Console.WriteLine("no bird " + name); return; }
			Vector3 v = Camera.main.WorldToViewportPoint(bird.transform.position + new Vector3(0, 0.3f, 0));
			Input.SetMouseDown(new Vector3(v.x * Screen.width, v.y * Screen.height, 0));
			Host.Frame();
			Host.Run(1);
		}

		// A finger sliding DX pixels across the middle of the screen (OnSwipe reads the first touch).
		static void Swipe(float dx)
		{
			Vector2 start = new Vector2(240, 400), end = new Vector2(240 + dx, 400);
			Input.SetTouches(new Touch(TouchPhase.Began, start, Vector2.zero));
			Host.Frame();
			Input.SetTouches(new Touch(TouchPhase.Moved, end, new Vector2(dx, 0)));
			Host.Frame();
			Input.SetTouches(new Touch(TouchPhase.Ended, end, Vector2.zero));
			Host.Frame();
			Host.Run(1);
		}

		// NGUI sends OnDrag to the object under the finger while the finger moves: three moves of a third each.
		static void Drag(string path, float dx, float dy)
		{
			GameObject target = FindActive(path).FirstOrDefault();
			if (target == null) { Console.WriteLine("cannot drag " + path + " (no such object)"); return; }
			Vector2 delta = new Vector2(dx / 3, dy / 3);
			for (int i = 0; i < 3; i++) {
				Input.SetTouches(new Touch(TouchPhase.Moved, new Vector2(240, 400), delta));
				target.SendMessage("OnDrag", delta);
				Host.Frame();
			}
			Host.Run(1);
		}
	}

	// The screen as text: one item a line.
	public static class ScreenText
	{
		static string F(float f) { return f.ToString("0.#", CultureInfo.InvariantCulture); }

		static readonly string[] ThumbClips = { "Idle", "Walk", "HabitAction", "HabitAction2", "Tweet" };

		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			List<GameObject> all = Host.Objects();
			GameObject gcObject = Commands.GameControllerObject();
			ViewController vc = gcObject == null ? null : gcObject.GetComponent<ViewController>();
			GameController gc = gcObject == null ? null : gcObject.GetComponent<GameController>();
			sb.AppendLine("view: " + (vc == null ? "-" : vc.getViewState()) + "  timeScale: " + F(Time.timeScale));

			List<GameObject> buttons = new List<GameObject>();
			// While the curtain is down (a fade between views) it hides what is built behind it.
			GameObject curtain = all.FirstOrDefault(g => g.name == "Curtain" && g.activeInHierarchy);
			bool down = curtain != null && curtain.GetComponent<UIWidget>() != null && curtain.GetComponent<UIWidget>().alpha > 0.99f;
			if (down) sb.AppendLine("curtain down");
			// Paths start below the root object ("UI Root"): Panel/Child/...
			foreach (GameObject root in all.Where(g => !down && g.transform.parent == null && g.activeInHierarchy)) {
				Widget(root, root.name, sb, buttons);
				foreach (Transform c in root.transform) Walk(c, "", sb, buttons);
			}

			if (gc != null) {
				sb.AppendLine("watch points: " + gc.getWatchPoint() + "  feed: " + F(gc.getFeedCount()));
				sb.AppendLine("trays: " + string.Join(", ", gc.getCurrentFeed().Select(f => string.IsNullOrEmpty(f) ? "-" : f)));
			}
			GameObject folder = all.FirstOrDefault(g => g.name == "Birds" && g.activeInHierarchy);
			if (folder != null)
				foreach (Transform t in folder.transform) {
					if (!t.gameObject.activeInHierarchy) continue;
					BirdController bc = t.GetComponent(typeof(BirdController)) as BirdController;
					Vector3 p = t.position;
					sb.AppendLine("bird " + t.name + ": " + (bc == null ? "-" : bc.getActionStatus())
						+ " (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")");
				}
			// The butterflies on stage (the bush brings them; the swallow spawns its own).
			if (gc != null)
				foreach (Transform t in gc.butterflyFolder.transform)
					if (t.gameObject.activeInHierarchy)
						sb.AppendLine("butterfly " + t.name + " (" + F(t.position.x) + ", " + F(t.position.y) + ", " + F(t.position.z) + ")");
			// The book's detail bird (named "BirdThumb"): the clip it plays and where it faces (drag turns it).
			foreach (BirdThumbController thumb in all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BirdThumbController>()).Where(c => c != null)) {
				string clip = ThumbClips.FirstOrDefault(c => thumb.animation.IsPlaying(c)) ?? "-";
				sb.AppendLine("detail bird " + thumb.GetComponent<BirdStatus>().birdType + ": " + clip + " (facing " + F(thumb.transform.eulerAngles.y) + ")");
			}
			foreach (string e in Host.Events) sb.AppendLine(e);
			Host.Events.Clear();

			// Tap names: a name shared by several buttons is given with its parent.
			var names = buttons.Select(b => buttons.Count(o => o.name == b.name) > 1 && b.transform.parent != null
				? b.transform.parent.name + "/" + b.name : b.name);
			sb.AppendLine("buttons: " + string.Join(", ", names.Distinct()));
			return sb.ToString();
		}

		static void Walk(Transform t, string parentPath, StringBuilder sb, List<GameObject> buttons)
		{
			GameObject g = t.gameObject;
			if (!g.activeInHierarchy) return;
			string path = parentPath == "" ? g.name : parentPath + "/" + g.name;
			Widget(g, path, sb, buttons);
			// A swiped grid (the book) holds its pages side by side: only the one in view is on screen.
			bool paged = g.GetComponent<OnSwipe>() != null;
			foreach (Transform c in t)
				if (!paged || Math.Abs(c.localPosition.x + t.localPosition.x) < Screen.width / 2) Walk(c, path, sb, buttons);
		}

		static void Widget(GameObject g, string path, StringBuilder sb, List<GameObject> buttons)
		{
			UILabel label = g.GetComponent<UILabel>();
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				sb.AppendLine("label " + path + ": " + label.text.Replace("\n", "\\n"));
			UISprite sprite = g.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
				sb.AppendLine("sprite " + path + ": " + sprite.spriteName);
			UIButtonMessage message = g.GetComponent<UIButtonMessage>();
			if (message != null && message.enabled && g.collider != null && g.collider.enabled) buttons.Add(g);
		}
	}
}
