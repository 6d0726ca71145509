// Stand-in for Unity's value types (Vector2, Vector3, Quaternion, Rect, Color, Bounds, Mathf): plain maths only.
using System;

namespace UnityEngine {

public struct Vector3 {
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

	public void Normalize() {
		float m = magnitude;
		if (m > 0) {
			x /= m;
			y /= m;
			z /= m;
		}
	}

	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
}

public struct Vector2 {
	public float x;
	public float y;

	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
}

/// <summary>
/// Holds Euler angles only, with no quaternion maths. The default value here is the identity, while
/// Unity's default quaternion is all zeros.
/// </summary>
public struct Quaternion {
	public Vector3 eulerAngles;

	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler(Vector3 euler) { Quaternion q = new Quaternion(); q.eulerAngles = euler; return q; }
}

public struct Rect {
	public float x;
	public float y;
	public float width;
	public float height;

	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public float xMin { get { return x; } }
	public float xMax { get { return x + width; } }
	public float yMin { get { return y; } }
	public float yMax { get { return y + height; } }

	public void Set(float x, float y, float width, float height) { this = new Rect(x, y, width, height); }

	/// <summary>
	/// Includes the right and bottom edges, where Unity's Contains excludes xMax and yMax.
	/// </summary>
	public bool Contains(Vector2 p) { return p.x >= xMin && p.x <= xMax && p.y >= yMin && p.y <= yMax; }
	public override string ToString() { return string.Format("({0:0},{1:0} {2:0}x{3:0})", x, y, width, height); }
}

public struct Color {
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color white { get { return new Color(1, 1, 1, 1); } }

	public static Color Lerp(Color from, Color to, float t) {
		t = Mathf.Clamp01(t);
		return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	}
}

public struct Bounds {
	public Vector3 center;
	public Vector3 size;

	public Bounds(Vector3 center, Vector3 size) {
		this.center = center;
		this.size = size;
	}

	public Vector3 min { get { return center - size * 0.5f; } }
	public Vector3 max { get { return center + size * 0.5f; } }

	public bool Intersects(Bounds o) {
		return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
	}
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Rad2Deg = 180f / PI;

	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	public static float Ceil(float f) { return (float)Math.Ceiling(f); }
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Clamp01(float f) { return f < 0 ? 0 : (f > 1 ? 1 : f); }
}

public enum Space { World }
public enum ForceMode { Impulse }
public enum TextureFormat { ARGB32 }
public enum RuntimePlatform { OSXEditor, Android }
public enum SystemLanguage { English, Japanese }

}
