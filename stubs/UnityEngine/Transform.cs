// Stand-in for UnityEngine (Unity 4), written for this project: Transform (the parent/child tree
// with local and world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public enum Space { World }

public class Transform : Component, IEnumerable {
	internal Transform parentT;
	internal readonly List<Transform> children = new List<Transform>();
	internal Vector3 lp, ls = new Vector3(1, 1, 1);
	internal Quaternion lr = Quaternion.identity;
	internal Transform() { }

	public Transform parent {
		get { return parentT; }
		set {
			if (Dead(value)) value = null;
			if (ReferenceEquals(value, parentT)) return;
			for (var t = value; t != null; t = t.parentT) if (t == this) return;
			var p = position; var r = rotation; var s = Scale;
			parentT?.children.Remove(this);
			parentT = value;
			value?.children.Add(this);
			position = p; rotation = r;
			ls = value == null ? s : Vector3.Div(s, value.Scale);
			if (Host.Immediate) Host.SyncTree(go);
		}
	}

	internal Vector3 Scale { get { return parentT == null ? ls : Vector3.Mul(parentT.Scale, ls); } }
	internal Vector3 TransformPoint(Vector3 v) {
		var p = lp + Quaternion.Mul(lr, Vector3.Mul(ls, v));
		return parentT == null ? p : parentT.TransformPoint(p);
	}
	internal Vector3 InverseTransformPoint(Vector3 w) {
		var q = parentT == null ? w : parentT.InverseTransformPoint(w);
		return Vector3.Div(Quaternion.Mul(Quaternion.Inverse(lr), q - lp), ls);
	}

	public Vector3 position {
		get { return parentT == null ? lp : parentT.TransformPoint(lp); }
		set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
	}
	public Vector3 localPosition { get { return lp; } set { lp = value; } }
	public Vector3 localScale { get { return ls; } set { ls = value; } }
	public Quaternion rotation {
		get { return parentT == null ? lr : Quaternion.Mul(parentT.rotation, lr); }
		set { lr = parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value); }
	}
	public Quaternion localRotation { get { return lr; } set { lr = value; } }
	public Vector3 eulerAngles { get { return rotation.Euler(); } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
	public Vector3 localEulerAngles { get { return lr.Euler(); } set { lr = Quaternion.Euler(value.x, value.y, value.z); } }
	public Vector3 forward { get { return TransformDirection(Vector3.forward); } }
	public Vector3 up { get { return TransformDirection(new Vector3(0, 1, 0)); } }

	public Vector3 TransformDirection(Vector3 direction) { return Quaternion.Mul(rotation, direction); }
	public void LookAt(Vector3 worldPosition) {
		var d = worldPosition - position;
		if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
	}
	/// <summary>
	/// Unlike Unity, this stub ignores relativeTo and always turns about the world axes by
	/// multiplying the Euler turn in front of the current rotation. Unity with Space.Self turns
	/// about the object's own axes. The Space enum here also lacks Unity's Self value.
	/// </summary>
	public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) {
		rotation = Quaternion.Mul(Quaternion.Euler(xAngle, yAngle, zAngle), rotation);
	}

	// Direct children by name (inactive ones too); "a/b" walks down.
	public Transform Find(string name) {
		var t = this;
		foreach (var part in name.Split('/')) {
			var next = t.children.Find(c => c.go.name == part);
			if (next == null) return null;
			t = next;
		}
		return t;
	}
	public Transform FindChild(string name) { return Find(name); }
	public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
}
}
