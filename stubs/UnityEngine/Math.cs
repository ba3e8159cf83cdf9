// Stand-in of the Unity engine: vectors, quaternions and number helpers, left-handed as in the
// engine (x right, y up, z forward). Math is done in double and kept in float.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	/// <summary>
	/// This stub defines no == operator for Vector3, unlike Unity, where == compares two vectors
	/// within a small tolerance.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z); } }

		public static float Dot(Vector3 a, Vector3 b) { return (float)((double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z); }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3((float)((double)a.y * b.z - (double)a.z * b.y), (float)((double)a.z * b.x - (double)a.x * b.z), (float)((double)a.x * b.y - (double)a.y * b.x));
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		static Quaternion Make(double x, double y, double z, double w) { return new Quaternion((float)x, (float)y, (float)z, (float)w); }

		/// <summary>q1 * q2 applies q2 first.</summary>
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			double ax = a.x, ay = a.y, az = a.z, aw = a.w;
			return Make(aw * b.x + ax * b.w + ay * b.z - az * b.y,
				aw * b.y + ay * b.w + az * b.x - ax * b.z,
				aw * b.z + az * b.w + ax * b.y - ay * b.x,
				aw * b.w - ax * b.x - ay * b.y - az * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
			// t = 2 * cross(q.xyz, v); v' = v + w * t + cross(q.xyz, t)
			double tx = 2 * (qy * v.z - qz * v.y), ty = 2 * (qz * v.x - qx * v.z), tz = 2 * (qx * v.y - qy * v.x);
			return new Vector3((float)(v.x + qw * tx + (qy * tz - qz * ty)),
				(float)(v.y + qw * ty + (qz * tx - qx * tz)),
				(float)(v.z + qw * tz + (qx * ty - qy * tx)));
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double len = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
			if (len < 1e-12) return identity;
			double half = angle * Math.PI / 360.0, s = Math.Sin(half) / len;
			return Make(axis.x * s, axis.y * s, axis.z * s, Math.Cos(half));
		}

		/// <summary>Z about Z, then X about X, then Y about Y.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		public Vector3 eulerAngles
		{
			get
			{
				double n = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
				double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
				double m00 = 1 - 2 * (qy * qy + qz * qz), m01 = 2 * (qx * qy - qz * qw), m02 = 2 * (qx * qz + qy * qw);
				double m10 = 2 * (qx * qy + qz * qw), m11 = 1 - 2 * (qx * qx + qz * qz), m12 = 2 * (qy * qz - qx * qw);
				double m22 = 1 - 2 * (qx * qx + qy * qy);
				double cosX = Math.Sqrt(m10 * m10 + m11 * m11);
				double ex = Math.Atan2(-m12, cosX), ey, ez;
				if (cosX > 1e-5)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					// x = +-90: only y - z (or y + z) is fixed, so z is taken as 0.
					ez = 0;
					ey = m12 < 0 ? Math.Atan2(m01, m00) : Math.Atan2(-m01, m00);
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians)
		{
			double d = radians * 180.0 / Math.PI % 360.0 + 0.0;
			if (d < 0) d += 360.0;
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		/// <summary>forward as given; right = Cross(up, forward), or any right when they are parallel.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = Normalized(forward);
			Vector3 r = Vector3.Cross(up, f);
			if (r.magnitude < 1e-6f)
			{
				Vector3 a = Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward;
				r = a - Vector3.Dot(a, f) * f;
			}
			r = Normalized(r);
			Vector3 u = Vector3.Cross(f, r);
			// Rotation matrix with columns r, u, f to a quaternion.
			double m00 = r.x, m11 = u.y, m22 = f.z, trace = m00 + m11 + m22;
			if (trace > 0)
			{
				double s = Math.Sqrt(trace + 1) * 2;
				return Make((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1 + m00 - m11 - m22) * 2;
				return Make(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (m11 > m22)
			{
				double s = Math.Sqrt(1 + m11 - m00 - m22) * 2;
				return Make((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			double t = Math.Sqrt(1 + m22 - m00 - m11) * 2;
			return Make((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		static Vector3 Normalized(Vector3 v) { float m = v.magnitude; return m > 0f ? v * (1f / m) : v; }

		static double Dot(Quaternion a, Quaternion b) { return (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w; }

		/// <summary>t clamped to 0..1, the shortest way.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			double k = Math.Clamp(t, 0f, 1f), d = Dot(a, b), sign = 1;
			if (d < 0) { d = -d; sign = -1; }
			double ka = 1 - k, kb = k;
			if (d < 0.9999999)
			{
				double theta = Math.Acos(d), s = Math.Sin(theta);
				ka = Math.Sin((1 - k) * theta) / s;
				kb = Math.Sin(k * theta) / s;
			}
			kb *= sign;
			double x = ka * a.x + kb * b.x, y = ka * a.y + kb * b.y, z = ka * a.z + kb * b.z, w = ka * a.w + kb * b.w;
			double n = Math.Sqrt(x * x + y * y + z * z + w * w);
			return Make(x / n, y / n, z / n, w / n);
		}

		/// <summary>Degrees 0..180 between two rotations.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			// The turn from a to b is conj(a) * b: its angle is 2 atan2(|xyz|, |w|).
			Quaternion d = new Quaternion(-a.x, -a.y, -a.z, a.w) * b;
			return (float)(2 * Math.Atan2(Math.Sqrt((double)d.x * d.x + (double)d.y * d.y + (double)d.z * d.z), Math.Abs(d.w)) * 180.0 / Math.PI);
		}

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public static class Mathf
	{
		/// <summary>Halves round to even.</summary>
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>min &lt;= n &lt; max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
