// Stand-in for the Unity engine: the math types Vector2, Vector3, Quaternion, Color, Mathf,
// Matrix4x4, Ray, Plane and LayerMask. They compute for real (Unity's conventions: left-handed,
// Euler angles applied z, then x, then y).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Quaternions built by AngleAxis, Euler or LookRotation are applied to vectors by Rotate, or
	/// expanded by Matrix4x4.TRS into right, up and forward columns scaled per axis, and
	/// MultiplyPoint3x4 then maps points through that matrix.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		internal static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
		internal static readonly Vector3 up = new Vector3(0f, 1f, 0f);
		internal static readonly Vector3 forwardAxis = new Vector3(0f, 0f, 1f);
		internal static readonly Vector3 rightAxis = new Vector3(1f, 0f, 0f);

		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		internal float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public static float Magnitude(Vector3 vector) { return vector.magnitude; }

		public static float SqrMagnitude(Vector3 vector) { return vector.x * vector.x + vector.y * vector.y + vector.z * vector.z; }

		public static Vector3 Normalize(Vector3 value)
		{
			float m = value.magnitude;
			if (m > 1e-5f) return new Vector3(value.x / m, value.y / m, value.z / m);
			return new Vector3(0f, 0f, 0f);
		}

		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		internal static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
		}

		internal static Vector3 Abs(Vector3 a) { return new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z)); }

		internal static Vector3 Neg(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }

		/// <summary>
		/// Any index other than 0 or 1 reads or writes z in this stub, unlike Unity, which throws
		/// an IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		internal float this[int i]
		{
			get { return i == 0 ? x : (i == 1 ? y : z); }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		// Unity compares vectors approximately (difference shorter than 1e-5).
		public static bool operator ==(Vector3 lhs, Vector3 rhs) { return SqrMagnitude(lhs - rhs) < 1e-5f * 1e-5f; }
		public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other)
		{
			if (!(other is Vector3)) return false;
			Vector3 o = (Vector3)other;
			return x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
		}

		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	public struct Quaternion
	{
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			// v' = v + 2w(u x v) + 2 u x (u x v)
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n < 1e-12f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		internal static Quaternion Normalized(Quaternion q)
		{
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (n < 1e-12f) return identity;
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		/// <summary>True for the all-zero value of `new Quaternion()`, which Unity treats as no rotation.</summary>
		internal bool IsZero { get { return x == 0f && y == 0f && z == 0f && w == 0f; } }

		internal static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			axis = Vector3.Normalize(axis);
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		/// <summary>Unity's Euler: rotates z degrees around z, then x around x, then y around y.</summary>
		internal static Quaternion Euler(Vector3 e)
		{
			Quaternion qy = AngleAxis(e.y, Vector3.up);
			Quaternion qx = AngleAxis(e.x, Vector3.rightAxis);
			Quaternion qz = AngleAxis(e.z, Vector3.forwardAxis);
			return Mul(Mul(qy, qx), qz);
		}

		/// <summary>Euler angles (ZXY convention) in 0..360.</summary>
		internal static Vector3 ToEuler(Quaternion q)
		{
			if (q.IsZero) return new Vector3(0f, 0f, 0f);
			q = Normalized(q);
			double xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			double xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			double wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			double m00 = 1 - 2 * (yy + zz);
			double m02 = 2 * (xz + wy);
			double m10 = 2 * (xy + wz);
			double m11 = 1 - 2 * (xx + zz);
			double m12 = 2 * (yz - wx);
			double m20 = 2 * (xz - wy);
			double m22 = 1 - 2 * (xx + yy);
			double sx = -m12;
			if (sx > 1) sx = 1; else if (sx < -1) sx = -1;
			double ax = Math.Asin(sx);
			double ay, az;
			if (Math.Abs(sx) < 0.9999995)
			{
				ay = Math.Atan2(m02, m22);
				az = Math.Atan2(m10, m11);
			}
			else
			{
				az = 0;
				ay = Math.Atan2(-m20, m00);
			}
			return new Vector3(Wrap(ax), Wrap(ay), Wrap(az));
		}

		static float Wrap(double radians)
		{
			double d = radians * 180.0 / Math.PI;
			d %= 360.0;
			if (d < 0) d += 360.0;
			float f = (float)d;
			if (f >= 360f) f = 0f;
			if (Math.Abs(f - Math.Round(f)) < 1e-4) f = (float)Math.Round(f);
			if (f >= 360f) f -= 360f;
			return f;
		}

		/// <summary>The rotation whose forward is `forward` and whose up is as close as possible to up (world up).</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		internal static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = Vector3.Normalize(forward);
			// A zero or near-zero forward gives identity here without any log message, unlike
			// Unity, which also logs that the look rotation viewing vector is zero.
			if (f.sqrMagnitude < 1e-10f) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f)
			{
				// forward parallel to up: pick any perpendicular right.
				r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.rightAxis : Vector3.forwardAxis, f);
				r = Vector3.Cross(f, r);
			}
			r = Vector3.Normalize(r);
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		internal static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
		{
			// Columns r, u, f form the rotation matrix.
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		public override string ToString() { return "(" + x.ToString("F5") + ", " + y.ToString("F5") + ", " + z.ToString("F5") + ", " + w.ToString("F5") + ")"; }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1f; }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		internal static readonly Color white = new Color(1f, 1f, 1f, 1f);

		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f) { return Math.Abs(f); }

		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	/// <summary>A 4x4 transform matrix (only what localToWorldMatrix needs).</summary>
	public struct Matrix4x4
	{
		internal float m00, m01, m02, m03;
		internal float m10, m11, m12, m13;
		internal float m20, m21, m22, m23;
		internal float m30, m31, m32, m33;

		internal static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s)
		{
			if (q.IsZero) q = Quaternion.identity;
			Vector3 r = Quaternion.Rotate(q, Vector3.rightAxis) * s.x;
			Vector3 u = Quaternion.Rotate(q, Vector3.up) * s.y;
			Vector3 f = Quaternion.Rotate(q, Vector3.forwardAxis) * s.z;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = r.x; m.m01 = u.x; m.m02 = f.x; m.m03 = t.x;
			m.m10 = r.y; m.m11 = u.y; m.m12 = f.y; m.m13 = t.y;
			m.m20 = r.z; m.m21 = u.z; m.m22 = f.z; m.m23 = t.z;
			m.m33 = 1f;
			return m;
		}

		internal static Matrix4x4 Mul(Matrix4x4 a, Matrix4x4 b)
		{
			float[] x = a.ToArray(), y = b.ToArray(), z = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
				{
					float s = 0f;
					for (int k = 0; k < 4; k++) s += x[i * 4 + k] * y[k * 4 + j];
					z[i * 4 + j] = s;
				}
			return FromArray(z);
		}

		internal Vector3 MultiplyPoint3x4(Vector3 p)
		{
			return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03,
				m10 * p.x + m11 * p.y + m12 * p.z + m13,
				m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}

		float[] ToArray()
		{
			return new float[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
		}

		static Matrix4x4 FromArray(float[] a)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = a[0]; m.m01 = a[1]; m.m02 = a[2]; m.m03 = a[3];
			m.m10 = a[4]; m.m11 = a[5]; m.m12 = a[6]; m.m13 = a[7];
			m.m20 = a[8]; m.m21 = a[9]; m.m22 = a[10]; m.m23 = a[11];
			m.m30 = a[12]; m.m31 = a[13]; m.m32 = a[14]; m.m33 = a[15];
			return m;
		}
	}

	public struct Ray
	{
		Vector3 mOrigin;
		Vector3 mDirection;

		internal Ray(Vector3 origin, Vector3 direction) { mOrigin = origin; mDirection = Vector3.Normalize(direction); }

		public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }

		/// <summary>Always of unit length, as in Unity.</summary>
		public Vector3 direction { get { return mDirection; } set { mDirection = Vector3.Normalize(value); } }

		public Vector3 GetPoint(float distance) { return mOrigin + mDirection * distance; }

	}

	public struct Plane
	{
		Vector3 mNormal;
		float mDistance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			mNormal = Vector3.Normalize(inNormal);
			mDistance = -Vector3.Dot(mNormal, inPoint);
		}

		/// <summary>Unity's Plane.Raycast: enter is the distance along the ray; false (enter 0) when parallel,
		/// false with a negative enter when the plane is behind the ray.</summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, mNormal);
			float ndot = -Vector3.Dot(ray.origin, mNormal) - mDistance;
			if (Math.Abs(vdot) < 1e-6f)
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}
	}

	public struct LayerMask
	{
		int mMask;

		public static implicit operator int(LayerMask mask) { return mask.mMask; }

		public static implicit operator LayerMask(int intVal) { LayerMask m; m.mMask = intVal; return m; }
	}
}
