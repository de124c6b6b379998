// Stand-in for the engine's math types (Unity is not run here): left-handed, y up, z forward, degrees.
using System;
using System.Globalization;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero { get { return new Vector2(0, 0); } }
    public override string ToString() { return "(" + F(x) + ", " + F(y) + ")"; }
    internal static string F(float v) { return v.ToString("0.0", CultureInfo.InvariantCulture); }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y) : this(x, y, 0) { }
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
    public float magnitude { get { return MathF.Sqrt(Dot(this, this)); } }
    public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this * (1 / m) : zero; } }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
    public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
    internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    internal static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
    public static float Angle(Vector3 from, Vector3 to) {
      float d = from.magnitude * to.magnitude;
      return d < 1e-12f ? 0 : MathF.Acos(Math.Clamp(Dot(from, to) / d, -1f, 1f)) * 180f / MathF.PI;
    }
    public override string ToString() { return "(" + Vector2.F(x) + ", " + Vector2.F(y) + ", " + Vector2.F(z) + ")"; }
  }

  public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      float h = angle * MathF.PI / 360f;
      Vector3 a = axis.normalized * MathF.Sin(h);
      return new Quaternion(a.x, a.y, a.z, MathF.Cos(h));
    }

    // Columns right, up and forward of the rotation matrix, with up = y.
    public static Quaternion LookRotation(Vector3 forward) {
      Vector3 f = forward.normalized;
      if (f == Vector3.zero) return identity;
      Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
      if (r == Vector3.zero) r = new Vector3(1, 0, 0);
      Vector3 u = Vector3.Cross(f, r);
      float t = r.x + u.y + f.z;
      if (t > 0) {
        float s = MathF.Sqrt(t + 1) * 2;
        return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
      }
      if (r.x > u.y && r.x > f.z) {
        float s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
        return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
      }
      if (u.y > f.z) {
        float s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
        return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
      }
      float s2 = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
      return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
      t = Math.Clamp(t, 0f, 1f);
      float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
      if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
      float wa = 1 - t, wb = t;
      if (dot < 0.9995f) {
        float th = MathF.Acos(dot), sn = MathF.Sin(th);
        wa = MathF.Sin((1 - t) * th) / sn;
        wb = MathF.Sin(t * th) / sn;
      }
      Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
      float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
      return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
      return new Quaternion(
          a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
          a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
          a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
          a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      Vector3 u = new Vector3(q.x, q.y, q.z);
      return u * (2 * Vector3.Dot(u, v)) + v * (q.w * q.w - Vector3.Dot(u, u)) + Vector3.Cross(u, v) * (2 * q.w);
    }

    // The engine's order: z first, then x, then y.
    public Vector3 eulerAngles {
      get {
        float m12 = 2 * (y * z - w * x);
        float ex, ey, ez = 0;
        if (MathF.Abs(m12) > 0.9999f) {
          ex = -MathF.Sign(m12) * MathF.PI / 2;
          ey = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
        } else {
          ex = MathF.Asin(-m12);
          ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
          ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
        }
        return new Vector3(Deg(ex), Deg(ey), Deg(ez));
      }
    }

    static float Deg(float radians) {
      float d = radians * 180f / MathF.PI % 360f;
      if (d < 0) d += 360f;
      return d >= 360f ? 0 : d;
    }
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b) : this(r, g, b, 1) { }
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color clear { get { return new Color(0, 0, 0, 0); } }
    public override string ToString() { return "RGBA(" + r.ToString("0.00", CultureInfo.InvariantCulture) + ", " + g.ToString("0.00", CultureInfo.InvariantCulture) + ", " + b.ToString("0.00", CultureInfo.InvariantCulture) + ", " + a.ToString("0.00", CultureInfo.InvariantCulture) + ")"; }
  }

  public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public struct Matrix4x4 {
    public static Matrix4x4 identity { get { return new Matrix4x4(); } }
  }

  public static class Mathf {
    public const float PI = MathF.PI;
    public static float Abs(float f) { return MathF.Abs(f); }
    public static float Cos(float f) { return MathF.Cos(f); }
    public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
    public static float Clamp01(float v) { return Clamp(v, 0, 1); }
  }

  public static class Random {
    static readonly System.Random random = new System.Random();
    public static float value { get { return (float)random.NextDouble(); } }
    public static float Range(float min, float max) { return min + value * (max - min); }
    public static Vector2 insideUnitCircle {
      get {
        float r = MathF.Sqrt(value), a = value * 2 * MathF.PI;
        return new Vector2(r * MathF.Cos(a), r * MathF.Sin(a));
      }
    }
  }
}
