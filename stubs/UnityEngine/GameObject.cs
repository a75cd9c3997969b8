// Stand-in for UnityEngine (Unity 4), written for this project: GameObject (components, activity,
// lookups by name and tag, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class GameObject : Object {
	internal readonly List<Component> comps = new List<Component>();
	internal readonly Transform tr;
	internal bool self = true, asset, wasLive;

	public GameObject(string name) {
		this.name = name;
		tr = new Transform { go = this };
		comps.Add(tr);
		Host.scene.Add(this);
	}

	public Transform transform { get { return tr; } }
	public int layer { get; set; }
	public string tag { get; set; } = "Untagged";
	public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
	public bool activeSelf { get { return self; } }
	public bool activeInHierarchy { get { return self && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
	internal bool Live { get { return !destroyed && !asset && activeInHierarchy; } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }

	public void SetActive(bool value) {
		if (self == value) return;
		self = value;
		if (Host.Immediate) Host.SyncTree(this);
	}

	/// <summary>
	/// Before the host's first frame, the new component's Awake waits for that frame, whereas Unity
	/// runs Awake inside AddComponent.
	/// </summary>
	public Component AddComponent(Type componentType) {
		var c = (Component)Activator.CreateInstance(componentType, true);
		c.go = this;
		comps.Add(c);
		if (Host.Immediate) Host.SyncComp(c);
		return c;
	}
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Component GetComponent(Type type) {
		foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
		return null;
	}
	public T GetComponent<T>() { return GetComponent(typeof(T)) is T t ? t : default(T); }
	public Component GetComponentInChildren(Type type) {
		var all = GetComponentsInChildren(type);
		return all.Length > 0 ? all[0] : null;
	}
	public T GetComponentInChildren<T>() { return GetComponentInChildren(typeof(T)) is T t ? t : default(T); }
	public Component[] GetComponentsInChildren(Type type) {
		var list = new List<Component>();
		Collect(type, list);
		return list.ToArray();
	}
	void Collect(Type type, List<Component> list) {
		if (!activeInHierarchy) return;
		foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
		foreach (var ch in tr.children) ch.go.Collect(type, list);
	}

	public void SendMessage(string methodName) { Send(methodName, null, false); }
	public void SendMessage(string methodName, object value) { Send(methodName, value, true); }
	/// <summary>
	/// A method name that no component has is silently ignored, where Unity's default
	/// RequireReceiver option logs an error.
	/// </summary>
	void Send(string methodName, object value, bool hasArg) {
		if (!activeInHierarchy || destroyed) return;
		foreach (var c in comps.ToArray()) {
			if (!(c is MonoBehaviour) || c.destroyed) continue;
			var m = Host.Method(c.GetType(), methodName, hasArg ? 1 : 0);
			if (m != null) Host.Invoke(c, m, Host.Args(m, value));
		}
	}

	public static GameObject Find(string name) {
		if (name.Contains("/")) {
			var parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (var g in Host.scene)
				if (g.tr.parentT == null && g.name == parts[0] && g.Live) {
					var t = parts.Length > 1 ? g.tr.Find(parts[1]) : g.tr;
					if (t != null && t.go.Live) return t.go;
				}
			return null;
		}
		foreach (var g in Host.scene) if (g.name == name && g.Live) return g;
		return null;
	}

	/// <summary>
	/// An undefined tag simply gives null in this stub, unlike Unity, which throws for a tag not in
	/// its tag list.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) {
		foreach (var g in Host.scene) if (g.tag == tag && g.Live) return g;
		return null;
	}
}
}
