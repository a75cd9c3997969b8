// Stand-in for UnityEngine (Unity 4), written for this project: colliders in world space,
// Physics.Raycast (nearest hit) and CharacterController.Move (stops on the ground or on a box).
using System;

namespace UnityEngine {

/// <summary>
/// Only None and Below exist here; Unity also has Sides and Above.
/// </summary>
public enum CollisionFlags { None = 0, Below = 4 }

public class Collider : Component {
	bool _enabled = true;
	public bool enabled { get { return _enabled; } set { _enabled = value; } }
	public bool isTrigger { get; set; }
	internal override bool On { get { return _enabled; } }

	// World-space box of this collider (its corners' bounding box); false if it is not a box.
	internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	internal virtual float Hit(Ray ray) {
		if (!Box(out var min, out var max)) return -1;
		float t0 = 0, t1 = float.MaxValue;
		for (int i = 0; i < 3; i++) {
			float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
			float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
			float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
			if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return -1; continue; }
			float a = (lo - o) / d, b = (hi - o) / d;
			if (a > b) { var t = a; a = b; b = t; }
			t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
			if (t0 > t1) return -1;
		}
		return t0;
	}
	internal static bool Corners(Transform t, Vector3 c, Vector3 size, out Vector3 min, out Vector3 max) {
		min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = min * -1;
		for (int i = 0; i < 8; i++) {
			var p = t.TransformPoint(c + Vector3.Mul(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
			min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
			max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
		}
		return true;
	}
}

public sealed class BoxCollider : Collider {
	public Vector3 center { get; set; }
	public Vector3 size { get; set; } = new Vector3(1, 1, 1);
	internal override bool Box(out Vector3 min, out Vector3 max) { return Corners(transform, center, size, out min, out max); }
}

public sealed class SphereCollider : Collider {
	public Vector3 center { get; set; }
	public float radius { get; set; } = 0.5f;
	internal override float Hit(Ray ray) {
		var s = transform.Scale;
		float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		var oc = ray.origin - transform.TransformPoint(center);
		float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
		if (disc < 0) return -1;
		float t = -b - (float)Math.Sqrt(disc);
		return t >= 0 ? t : c <= 0 ? 0 : -1;
	}
}

public sealed class CharacterController : Collider {
	/// <summary>
	/// The box shape and the defaults 0.3 and 0.6 are this stub's; Unity's controller is a capsule
	/// with defaults of radius 0.5 and height 2.
	/// </summary>
	public float radius = 0.3f, height = 0.6f;   // host-settable; centre at position + (0, height/2, 0)
	public bool isGrounded { get; private set; }

	internal override bool Box(out Vector3 min, out Vector3 max) {
		var p = transform.position;
		min = new Vector3(p.x - radius, p.y, p.z - radius);
		max = new Vector3(p.x + radius, p.y + height, p.z + radius);
		return true;
	}

	public CollisionFlags Move(Vector3 motion) {
		var p = transform.position;
		var n = p + motion;
		isGrounded = false;
		// Only downward moves are stopped here, at y = 0 when starting at or above it or at the
		// top of a solid box below; Unity also blocks sideways and upward moves and slides along
		// walls.
		if (motion.y <= 0) {
			float floor = p.y >= -0.001f ? 0 : float.MinValue;
			foreach (var g in Host.scene) {
				if (!g.Live || IsMine(g.tr)) continue;
				foreach (var c in g.comps)
					if (c is BoxCollider b && b.enabled && !b.isTrigger && b.Box(out var lo, out var hi)
						&& hi.y > floor && p.y >= hi.y - 0.001f
						&& n.x >= lo.x - radius && n.x <= hi.x + radius && n.z >= lo.z - radius && n.z <= hi.z + radius)
						floor = hi.y;
			}
			if (n.y <= floor) { n.y = floor; isGrounded = true; }
		}
		transform.position = n;
		return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
	}

	bool IsMine(Transform t) {
		for (; t != null; t = t.parentT) if (t == transform) return true;
		return false;
	}
}

public sealed class Physics {
	public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
		hitInfo = new RaycastHit();
		float best = float.MaxValue;
		foreach (var g in Host.scene) {
			if (!g.Live) continue;
			foreach (var c in g.comps)
				if (c is Collider col && col.enabled && !col.destroyed) {
					float d = col.Hit(ray);
					if (d >= 0 && d < best) { best = d; hitInfo.hit = col; hitInfo.distance = d; }
				}
		}
		return hitInfo.hit != null;
	}
}
}
