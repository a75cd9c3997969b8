// Stand-in for UnityEngine (Unity 4), written for this project: Camera (a perspective projection,
// field of view 60, onto the 480 x 800 portrait screen; nothing is rendered).
using System;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class Camera : Behaviour {
	static IEnumerable<Camera> Cameras() {
		foreach (var g in Host.scene)
			if (g.Live) foreach (var c in g.comps) if (c is Camera cam && cam.enabled && !cam.destroyed) yield return cam;
	}
	public static Camera main { get { foreach (var c in Cameras()) if (c.go.tag == "MainCamera") return c; return null; } }
	public static Camera current { get { return main; } }
	public static Camera[] allCameras { get { return new List<Camera>(Cameras()).ToArray(); } }

	static float Aspect { get { return Screen.width / (float)Screen.height; } }
	static float Tan { get { return (float)Math.Tan(60 * Math.PI / 360); } }
	// half width and height of the view at distance z
	static Vector2 Half(float z) { return new Vector2(z * Tan * Aspect, z * Tan); }

	public Vector3 WorldToViewportPoint(Vector3 position) {
		var l = Quaternion.Mul(Quaternion.Inverse(transform.rotation), position - transform.position);
		var h = Half(l.z);
		return new Vector3(0.5f + l.x / (2 * h.x), 0.5f + l.y / (2 * h.y), l.z);
	}
	public Vector3 ViewportToWorldPoint(Vector3 position) {
		var h = Half(position.z);
		var l = new Vector3((position.x - 0.5f) * 2 * h.x, (position.y - 0.5f) * 2 * h.y, position.z);
		return transform.position + Quaternion.Mul(transform.rotation, l);
	}
	public Ray ScreenPointToRay(Vector3 position) {
		var v = new Vector3(position.x / Screen.width, position.y / Screen.height, 1);
		return new Ray(transform.position, ViewportToWorldPoint(v) - transform.position);
	}
}
}
