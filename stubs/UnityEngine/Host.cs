// Stand-in for UnityEngine (Unity 4), written for this project: the host's side of the engine
// (scene list, frame loop, lifecycle calls, coroutines, deferred destroys) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

// Implemented by components that the engine steps after LateUpdate on unscaled time (NGUI tweens).
public interface IHostTween { void TweenUpdate(float unscaledDeltaTime); }

// The host's part of the engine: not Unity API.
public static class Host {
	public static float FrameTime = 1f / 30f;
	internal static float UnscaledTime;
	internal static float UnscaledDeltaTime;
	public static List<string> Events = new List<string>();
	public static bool QuitRequested;

	internal static List<GameObject> scene = new List<GameObject>();
	internal static List<Coroutine> routines = new List<Coroutine>();
	internal static List<Object> doomed = new List<Object>();
	internal static System.Random rng = new System.Random();
	internal static double time;
	internal static float dt = 1f / 30f;
	internal static int frame;
	static bool inFrame;
	// Before the first frame the host is building the scene: Awake/OnEnable wait for the first
	// frame, as when a scene loads (every object exists before any Awake). After that, at once.
	internal static bool Immediate { get { return inFrame || frame > 0; } }

	public static void Reset() {
		foreach (var g in scene) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
		scene.Clear(); routines.Clear(); doomed.Clear();
		time = 0; frame = 0; UnscaledTime = 0; UnscaledDeltaTime = 0;
		Time.timeScale = 1;
		dt = FrameTime;
		Input.Clear();
		Resources.registry.Clear();
		Events.Clear();
		QuitRequested = false;
		PlayerPrefs.Load();
	}

	public static void Seed(int seed) { rng = new System.Random(seed); }

	public static List<GameObject> Objects() { return scene.Where(g => !g.destroyed).ToList(); }

	public static void Run(float seconds) {
		int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
		for (int i = 0; i < n; i++) Frame();
	}

	/// <summary>
	/// Only Start, Update, coroutines, animation ticks, LateUpdate, tweens and destroys run each
	/// frame; FixedUpdate and OnGUI, which Unity also calls, are never called here.
	/// </summary>
	public static void Frame() {
		WWW.Pace(FrameTime);
		inFrame = true;
		frame++;
		UnscaledDeltaTime = FrameTime;
		UnscaledTime += FrameTime;
		// Every frame lasts exactly FrameTime scaled by timeScale, whereas Unity measures the real
		// duration of each frame.
		dt = FrameTime * Time.timeScale;
		time += dt;
		try {
			if (frame == 1) foreach (var g in scene.ToArray()) if (!g.destroyed) Sync(g);   // the deferred Awakes
			var comps = new List<Component>();
			foreach (var g in scene) comps.AddRange(g.comps);
			foreach (var c in comps)
				if (c is MonoBehaviour m && !m.started && Ready(m) && !Doomed(m)) { m.started = true; Call(m, "Start"); }
			foreach (var c in comps) if (c is MonoBehaviour m && m.started && Ready(m)) Call(m, "Update");
			StepRoutines();
			foreach (var c in comps) if (c is Animation a && Ready(a)) a.Tick(Time.deltaTime);
			foreach (var c in comps) if (c is MonoBehaviour m && m.started && Ready(m)) Call(m, "LateUpdate");
			foreach (var c in comps)
				if (c is IHostTween t && Ready(c) && (!(c is MonoBehaviour m) || m.started)) {
					try { t.TweenUpdate(UnscaledDeltaTime); } catch (Exception e) { Report(c, "TweenUpdate", e); }
				}
			Destroys();
		} finally {
			Input.Clear(false);
			inFrame = false;
		}
	}

	static bool Ready(Component c) { return c.notified && !c.destroyed; }
	static bool Doomed(Component c) {
		if (doomed.Count == 0) return false;
		if (doomed.Contains(c)) return true;
		for (var t = c.go.tr; t != null; t = t.parentT) if (doomed.Contains(t.go)) return true;
		return false;
	}

	// ---- lifecycle ----
	internal static void SyncTree(GameObject g) {
		Sync(g);
		foreach (var ch in g.tr.children.ToArray()) SyncTree(ch.go);
	}

	static void Sync(GameObject g) {
		bool live = g.Live;
		if (!live && g.wasLive) StopRoutines(c => ReferenceEquals(c.go, g));
		g.wasLive = live;
		for (int i = 0; i < g.comps.Count; i++) SyncComp(g.comps[i]);
	}

	internal static void SyncComp(Component c) {
		if (c.destroyed) return;
		if (!c.awoken && c.go.Live) { c.awoken = true; Call(c, "Awake"); }
		bool en = c.awoken && !c.destroyed && c.go.Live && c.On;
		if (en != c.notified) { c.notified = en; Call(c, en ? "OnEnable" : "OnDisable"); }
	}

	static void Call(Component c, string name) {
		if (!(c is MonoBehaviour)) return;
		var m = Method(c.GetType(), name, 0);
		if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null);
	}

	static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

	// The most derived method of that name taking `want` parameters (else one taking 0 or 1).
	internal static MethodInfo Method(Type type, string name, int want) {
		if (methods.TryGetValue((type, name, want), out var found)) return found;
		for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
			MethodInfo alt = null;
			foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.Name != name || m.IsGenericMethodDefinition) continue;
				int n = m.GetParameters().Length;
				if (n == want) { found = m; break; }
				if (n <= 1 && alt == null) alt = m;
			}
			found = found ?? alt;
			if (found != null) break;
		}
		return methods[(type, name, want)] = found;
	}

	internal static object[] Args(MethodInfo m, object value) {
		var ps = m.GetParameters();
		if (ps.Length == 0) return null;
		var t = ps[0].ParameterType;
		if (value == null) return new[] { t.IsValueType ? Activator.CreateInstance(t) : null };
		if (!t.IsInstanceOfType(value) && value is IConvertible && (t.IsPrimitive || t.IsEnum)) {
			try { value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t); } catch (Exception) { }
		}
		return new[] { value };
	}

	// Calls game code; an exception is printed (as the console would) and the frame goes on.
	internal static object Invoke(Component c, MethodInfo m, object[] args, bool startRoutine = true) {
		try {
			var r = m.Invoke(c, args);
			if (startRoutine && r is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e, m.Name);
			return r;
		} catch (Exception e) {
			Report(c, m.Name, e);
			return null;
		}
	}

	internal static void Report(object target, string method, Exception e) {
		if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		Console.Error.WriteLine("Exception in " + target.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
		var lines = (e.StackTrace ?? "").Split('\n');
		foreach (var l in lines.Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" UnityEngine.Host.") && !l.Contains(" InvokeStub_")).Take(4))
			Console.Error.WriteLine(l.TrimEnd());
	}

	// ---- coroutines ----
	internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method) {
		var co = new Coroutine { owner = owner, routine = routine, method = method };
		if (routine == null || Object.Dead(owner) || !owner.go.Live) { co.done = true; return co; }
		routines.Add(co);
		Step(co);
		return co;
	}

	static void Step(Coroutine co) {
		co.stepped = frame;
		bool more;
		try { more = co.routine.MoveNext(); }
		catch (Exception e) { Report(co.owner, co.method ?? RoutineName(co.routine), e); more = false; }
		if (co.done) return;
		if (!more) { Finish(co); return; }
		var cur = co.routine.Current;
		co.wait = cur;
		if (cur is WaitForSeconds w) co.until = time + w.seconds - 1e-6;
		else if (cur is IEnumerator sub) co.wait = StartRoutine(co.owner, sub, null);
	}

	static string RoutineName(IEnumerator e) {
		var n = e.GetType().Name;
		int i = n.IndexOf('>');
		return n.StartsWith("<") && i > 0 ? n.Substring(1, i - 1) : n;
	}

	static void Finish(Coroutine co) {
		co.done = true;
		if (!inFrame) return;
		foreach (var w in routines.ToArray())
			if (!w.done && w.wait == co && w.stepped != frame && Alive(w)) Step(w);
	}

	static bool Alive(Coroutine co) { return !Object.Dead(co.owner) && co.owner.go.Live; }

	static bool Resumable(Coroutine co) {
		switch (co.wait) {
			case WaitForSeconds _: return time >= co.until;
			case Coroutine c: return c.done;
			case WWW w: return w.isDone;
			default: return true;
		}
	}

	static void StepRoutines() {
		foreach (var co in routines.ToArray()) {
			if (co.done) continue;
			if (!Alive(co)) { co.done = true; continue; }
			if (co.stepped != frame && Resumable(co)) Step(co);
		}
		routines.RemoveAll(c => c.done);
	}

	static void StopRoutines(Func<MonoBehaviour, bool> which) {
		foreach (var co in routines) if (which(co.owner)) co.done = true;
	}

	// ---- destroy ----
	internal static void QueueDestroy(Object o) {
		// Destroying an asset, a Transform or a registered resource is silently ignored here,
		// where Unity logs an error for each.
		if (o is GameObject g ? g.asset : o is Component c ? c.go.asset || c is Transform : Resources.registry.ContainsValue(o)) return;
		if (!doomed.Contains(o)) doomed.Add(o);
	}

	static void Destroys() {
		while (doomed.Count > 0) {
			var list = doomed.ToArray();
			doomed.Clear();
			foreach (var o in list) {
				if (o.destroyed) continue;
				if (o is GameObject g) { g.tr.parentT?.children.Remove(g.tr); Kill(g); }
				else if (o is Component c) { KillComp(c); c.go.comps.Remove(c); }
				else o.destroyed = true;
			}
		}
	}

	static void Kill(GameObject g) {
		foreach (var ch in g.tr.children.ToArray()) Kill(ch.go);
		foreach (var c in g.comps.ToArray()) KillComp(c);
		g.destroyed = true;
		scene.Remove(g);
	}

	static void KillComp(Component c) {
		if (c.notified) { c.notified = false; Call(c, "OnDisable"); }
		if (c.awoken) Call(c, "OnDestroy");
		c.destroyed = true;
		StopRoutines(o => ReferenceEquals(o, c));
	}
}

public sealed class Time {
	static float scale = 1;
	public static float time { get { return (float)Host.time; } }
	public static float deltaTime { get { return Host.dt; } }
	public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
	public static float timeSinceLevelLoad { get { return (float)Host.time; } }
	/// <summary>
	/// Counts frames times FrameTime, not wall-clock time as in Unity, so it stops advancing
	/// between host frames.
	/// </summary>
	public static float realtimeSinceStartup { get { return Host.UnscaledTime; } }
}
}
