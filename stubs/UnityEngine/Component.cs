// Stand-in for UnityEngine (Unity 4), written for this project: Component, Behaviour,
// MonoBehaviour and the coroutine types (the running of coroutines is in Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Component : Object {
	internal GameObject go;
	internal bool awoken, notified;

	public Transform transform { get { return go.tr; } }
	public GameObject gameObject { get { return go; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }
	public Collider collider { get { return go.collider; } }
	public Renderer renderer { get { return go.renderer; } }
	public Animation animation { get { return go.animation; } }

	public Component GetComponent(Type type) { return go.GetComponent(type); }
	public Component GetComponent(string type) {
		foreach (var c in go.comps) if (!c.destroyed && c.GetType().Name == type) return c;
		return null;
	}
	public T GetComponent<T>() { return go.GetComponent<T>(); }
	public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
	public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>() { return Array.ConvertAll(go.GetComponentsInChildren(typeof(T)), c => (T)(object)c); }

	internal virtual bool On { get { return true; } }
	internal virtual void CopyFrom(Component src, Dictionary<object, object> map) { CopyFields(src, this, map); }
}

public class Behaviour : Component {
	bool _enabled = true;
	public bool enabled {
		get { return _enabled; }
		set { if (_enabled == value) return; _enabled = value; if (Host.Immediate) Host.SyncComp(this); }
	}
	internal override bool On { get { return _enabled; } }
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	/// <summary>
	/// An inactive or destroyed owner gets an already finished Coroutine and the routine never
	/// runs, where Unity logs an error instead.
	/// </summary>
	public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
	public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, null, false); }
	public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, value, true); }
	public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	public void StopCoroutine(string methodName) {
		foreach (var co in Host.routines) if (ReferenceEquals(co.owner, this) && co.method == methodName) co.done = true;
	}
	public static void print(object message) { Debug.Log(message); }

	Coroutine StartByName(string methodName, object value, bool hasArg) {
		var m = Host.Method(GetType(), methodName, hasArg ? 1 : 0);
		if (m == null) { Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!"); return null; }
		var e = Host.Invoke(this, m, Host.Args(m, value), false) as IEnumerator;
		return e == null ? null : Host.StartRoutine(this, e, methodName);
	}
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal string method;
	internal bool done;
	internal object wait;
	internal double until;
	internal int stepped = -1;
	internal Coroutine() { }
}

public sealed class WaitForSeconds : YieldInstruction {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

/// <summary>
/// Has no isDone or progress, unlike Unity's AsyncOperation.
/// </summary>
public class AsyncOperation : YieldInstruction { }
}
