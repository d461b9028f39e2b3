// Stand-in for the Unity engine, not Unity itself: vectors, rotations, colours and rectangles.
using System;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	
	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}
	
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	
	public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
	/// <summary>
	/// Unity returns zero for any vector shorter than 1e-5; this stub does so only for a vector of
	/// exactly zero length.
	/// </summary>
	public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }
	
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	
	public static Vector3 Cross(Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
	
	public override string ToString() {
		return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}
}

public struct Vector2 {
	public float x, y;
	
	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}
	
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

/// <summary>
/// Euler angles in degrees, applied as Unity does: Z first, then X, then Y.
/// </summary>
public struct Quaternion {
	public float x, y, z, w;
	internal const float Rad2Deg = 180 / MathF.PI;
	
	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}
	
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		Vector3 n = axis.normalized;
		float half = angle / Rad2Deg / 2;
		float s = MathF.Sin(half);
		return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
	}
	
	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}
	
	public static Quaternion Euler(Vector3 euler) {
		return Euler(euler.x, euler.y, euler.z);
	}
	
	public static Quaternion Inverse(Quaternion q) {
		return new Quaternion(-q.x, -q.y, -q.z, q.w);
	}
	
	/// <summary>Read back in 0..360.</summary>
	public Vector3 eulerAngles {
		get {
			float ex = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
			float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
			float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
			return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
		}
	}
	
	static float Degrees(float radians) {
		float d = radians * Rad2Deg % 360;
		return d < 0 ? d + 360 : d;
	}
	
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
}

public struct Color {
	public float r, g, b, a;
	
	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
	
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	public static Color blue { get { return new Color(0, 0, 1, 1); } }
	public static Color cyan { get { return new Color(0, 1, 1, 1); } }
}

public struct Rect {
	public float x, y, width, height;
	
	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}
