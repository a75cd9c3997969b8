// Stand-in for UnityEngine (Unity 4), written for this project: the math types (Vector2, Vector3,
// Quaternion, Mathf, Rect, Color, Color32, Ray, RaycastHit) and Random.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	internal float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
	internal Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 Cross(Vector3 lhs, Vector3 rhs) {
		return new Vector3(lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x);
	}
	public static float Dot(Vector3 lhs, Vector3 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z; }
	public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { return from + (to - from) * Mathf.Clamp(t, 0, 1); }
	internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	internal static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }
	static float D(float a, float b) { return b == 0 ? 0 : a / b; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static bool operator ==(Vector3 lhs, Vector3 rhs) { return (lhs - rhs).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }
	public override bool Equals(object other) { return other is Vector3 v && x == v.x && y == v.y && z == v.z; }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
	public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z;
	/// <summary>
	/// w is internal here, unlike Unity, where w is public like x, y and z.
	/// </summary>
	internal float w;
	internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	// Unity's order: z first, then x, then y.
	public static Quaternion Euler(float x, float y, float z) {
		const float h = (float)(Math.PI / 360);
		var qx = new Quaternion((float)Math.Sin(x * h), 0, 0, (float)Math.Cos(x * h));
		var qy = new Quaternion(0, (float)Math.Sin(y * h), 0, (float)Math.Cos(y * h));
		var qz = new Quaternion(0, 0, (float)Math.Sin(z * h), (float)Math.Cos(z * h));
		return Mul(Mul(qy, qx), qz);
	}
	public static Quaternion Lerp(Quaternion from, Quaternion to, float t) {
		t = Mathf.Clamp(t, 0, 1);
		float s = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w < 0 ? -1 : 1;
		var q = new Quaternion(from.x + (s * to.x - from.x) * t, from.y + (s * to.y - from.y) * t,
			from.z + (s * to.z - from.z) * t, from.w + (s * to.w - from.w) * t);
		return q.Normalized();
	}
	public static Quaternion LookRotation(Vector3 forward) {
		var f = forward.normalized;
		if (f.sqrMagnitude == 0) return identity;
		var r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
		if (r.sqrMagnitude == 0) r = new Vector3(1, 0, 0);
		var u = Vector3.Cross(f, r);
		return FromAxes(r, u, f);
	}

	internal Quaternion Normalized() {
		float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
		return m < 1e-9f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
	}
	internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	internal static Quaternion Mul(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	internal static Vector3 Mul(Quaternion q, Vector3 v) {
		var u = new Vector3(q.x, q.y, q.z);
		var t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
	static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f) {
		// columns r, u, f of the rotation matrix
		float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
		float tr = m00 + m11 + m22;
		Quaternion q;
		if (tr > 0) { float s = (float)Math.Sqrt(tr + 1) * 2; q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4); }
		else if (m00 > m11 && m00 > m22) { float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
		else if (m11 > m22) { float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s); }
		else { float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4, (m10 - m01) / s); }
		return q.Normalized();
	}
	// Euler angles in degrees, 0..360, for the z-x-y order of Euler().
	internal Vector3 Euler() {
		double X = x, Y = y, Z = z, W = w;
		double m12 = 2 * (Y * Z - W * X), m02 = 2 * (X * Z + W * Y), m22 = 1 - 2 * (X * X + Y * Y);
		double m10 = 2 * (X * Y + W * Z), m11 = 1 - 2 * (X * X + Z * Z), m00 = 1 - 2 * (Y * Y + Z * Z), m20 = 2 * (X * Z - W * Y);
		double ex = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ey, ez;
		if (Math.Abs(m12) < 1 - 1e-7) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
		else { ey = Math.Atan2(-m20, m00); ez = 0; }
		return new Vector3(Deg(ex), Deg(ey), Deg(ez));
	}
	static float Deg(double r) { var d = (float)(r * 180 / Math.PI) % 360 + 0f; return d < 0 ? d + 360 : d; }
}

public struct Mathf {
	public static float Ceil(float f) { return (float)Math.Ceiling(f); }
	public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
}

/// <summary>
/// Only width is public here; Unity's Rect also exposes x, y and height publicly.
/// </summary>
public struct Rect {
	internal float x, y, height;
	public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
	public float width { get; set; }
}

public struct Color {
	internal float r, g, b, a;
	internal Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Color32 {
	internal byte r, g, b, a;
	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
}

public struct Ray {
	internal Vector3 origin, direction;
	internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit {
	internal Collider hit;
	internal float distance;
	public Transform transform { get { return hit == null ? null : hit.transform; } }
}

/// <summary>
/// Both ranges draw from Host.rng here rather than Unity's engine generator, so the host's
/// generator decides every sequence.
/// </summary>
public sealed class Random {
	// min..max, both included
	public static float Range(float min, float max) { return min + (float)(Host.rng.Next(16777217) / 16777216.0) * (max - min); }
	// min..max-1
	public static int Range(int min, int max) { return max <= min ? min : Host.rng.Next(min, max); }
}
}
