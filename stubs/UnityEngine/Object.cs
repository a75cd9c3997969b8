// Stand-in for UnityEngine (Unity 4), written for this project: Object (names, Instantiate as a deep
// clone of a GameObject tree, deferred Destroy, "a destroyed object == null").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	string _name;
	internal bool destroyed;

	public string name {
		get { return this is Component c ? c.go.name : _name; }
		set { if (this is Component c) c.go.name = value; else _name = value; }
	}

	internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	public static implicit operator bool(Object exists) { return !Dead(exists); }
	public static bool operator ==(Object x, Object y) { return Dead(x) ? Dead(y) : ReferenceEquals(x, y); }
	public static bool operator !=(Object x, Object y) { return !(x == y); }
	public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
	public override int GetHashCode() { return base.GetHashCode(); }
	public override string ToString() { return name + " (" + GetType().FullName + ")"; }

	public static Object Instantiate(Object original) { return Clone(original, null, null); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
	public static void Destroy(Object obj) { if (!Dead(obj)) Host.QueueDestroy(obj); }
	/// <summary>
	/// Does nothing in this stub; Unity keeps the target alive through the next scene load.
	/// </summary>
	public static void DontDestroyOnLoad(Object target) { }

	static Object Clone(Object original, Vector3? pos, Quaternion? rot) {
		if (Dead(original)) throw new ArgumentException("The thing you want to instantiate is null.");
		var src = original as GameObject ?? (original as Component)?.go;
		if (src == null) {
			var copy = (Object)original.MemberwiseClone();
			copy._name = original._name + "(Clone)";
			return copy;
		}
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		var pairs = new List<Component>();
		var root = CloneTree(src, map, pairs);
		for (int i = 0; i < pairs.Count; i += 2) pairs[i + 1].CopyFrom(pairs[i], map);
		root.name = src.name + "(Clone)";
		root.tr.lp = pos ?? src.tr.position;
		root.tr.lr = rot ?? src.tr.rotation;
		if (Host.Immediate) Host.SyncTree(root);
		return (Object)map[original];
	}

	static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> pairs) {
		var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
		map[src] = g; map[src.tr] = g.tr;
		g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
		foreach (var c in src.comps) {
			if (c is Transform || c.destroyed) continue;
			var n = (Component)Activator.CreateInstance(c.GetType(), true);
			n.go = g; g.comps.Add(n); map[c] = n;
			pairs.Add(c); pairs.Add(n);
		}
		foreach (var ch in src.tr.children) {
			var cg = CloneTree(ch.go, map, pairs);
			cg.tr.parentT = g.tr; g.tr.children.Add(cg.tr);
		}
		return g;
	}

	static readonly object Keep = new object();
	static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(MonoBehaviour) };

	// Copies the fields of a component the way Unity copies serialized values: all of an engine
	// component's state, and of a script's only its public fields not marked [NonSerialized] (the
	// others keep what the clone's constructor made). References into the cloned tree point to the
	// clones, arrays and lists are new copies, and other class instances are not copied.
	internal static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
		for (var t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (t.Namespace != "UnityEngine" && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute), false))) continue;
				var v = MapValue(f.GetValue(src), map);
				if (v != Keep) f.SetValue(dst, v);
			}
	}

	static object MapValue(object v, Dictionary<object, object> map) {
		if (v == null || v is string || v.GetType().IsValueType) return v;
		if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
		if (v is Array a) {
			// A multidimensional array gets a shallow copy here; Unity does not serialize such
			// arrays, so its clone keeps what the constructor made.
			if (a.Rank != 1) return a.Clone();
			var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) n.SetValue(Item(a.GetValue(i), map), i);
			return n;
		}
		var t = v.GetType();
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
			var n = (IList)Activator.CreateInstance(t);
			foreach (var e in (IList)v) n.Add(Item(e, map));
			return n;
		}
		// Other class instances keep the clone's own value here; Unity would copy a [Serializable]
		// class by value.
		return Keep;
	}
	static object Item(object e, Dictionary<object, object> map) { var m = MapValue(e, map); return m == Keep ? e : m; }
}
}
