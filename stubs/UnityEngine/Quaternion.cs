// Part of the stand-in for the Unity engine: Quaternion and Matrix4x4 with Unity's maths.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// Unity's order: z, then x, then y (degrees).
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * Mathf.Deg2Rad * 0.5, hy = y * Mathf.Deg2Rad * 0.5, hz = z * Mathf.Deg2Rad * 0.5;
			double cx = Math.Cos(hx), sx = Math.Sin(hx), cy = Math.Cos(hy), sy = Math.Sin(hy), cz = Math.Cos(hz), sz = Math.Sin(hz);
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public Vector3 eulerAngles
		{
			get
			{
				float sx = Mathf.Clamp(2f * (w * x - y * z), -1f, 1f);
				float ex = (float)Math.Asin(sx);
				float ey = (float)Math.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
				float ez = (float)Math.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
				return new Vector3(Angle360(ex), Angle360(ey), Angle360(ez));
			}
			set { this = Euler(value); }
		}

		static float Angle360(float rad)
		{
			float d = rad * Mathf.Rad2Deg % 360f;
			if (d < 0f)
				d += 360f;
			return d >= 360f ? 0f : d;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			// For a zero forward vector Unity also logs a message; this stub returns identity
			// without logging anything.
			if (f == Vector3.zero)
				return identity;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r == Vector3.zero)
				r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromAxes(r, u, f);
		}

		// The rotation whose local x, y, z axes are r, u, f.
		static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f)
		{
			float trace = r.x + u.y + f.z;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float cos = Dot(a, b);
			if (cos < 0f)
			{
				cos = -cos;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			float ka = 1f - t, kb = t;
			if (cos < 0.9995f)
			{
				double angle = Math.Acos(cos), sin = Math.Sin(angle);
				ka = (float)(Math.Sin((1f - t) * angle) / sin);
				kb = (float)(Math.Sin(t * angle) / sin);
			}
			Quaternion q = new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
			float m = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

		public override bool Equals(object o) => o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

		// Translation, rotation and scale, applied scale first.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 r = q * Vector3.right * s.x, u = q * Vector3.up * s.y, f = q * Vector3.forward * s.z;
			return new Matrix4x4
			{
				m00 = r.x, m01 = u.x, m02 = f.x, m03 = pos.x,
				m10 = r.y, m11 = u.y, m12 = f.y, m13 = pos.y,
				m20 = r.z, m21 = u.z, m22 = f.z, m23 = pos.z,
				m33 = 1f
			};
		}

		public float this[int row, int column]
		{
			get
			{
				// Unity indexes as row + column * 4 and throws IndexOutOfRangeException outside
				// 0..15. This stub's row * 4 + column picks the same element for every valid pair
				// but never throws: row 0, column 5 gives 5 and reads m11, and any sum below 0 or
				// above 14 falls to the default and reads m33.
				switch (row * 4 + column)
				{
					case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
					case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
					case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
					case 12: return m30; case 13: return m31; case 14: return m32; default: return m33;
				}
			}
			set
			{
				// The setter maps indices the same way, so an out-of-range row or column silently
				// writes a neighbouring element or m33, where Unity would throw.
				switch (row * 4 + column)
				{
					case 0: m00 = value; break; case 1: m01 = value; break; case 2: m02 = value; break; case 3: m03 = value; break;
					case 4: m10 = value; break; case 5: m11 = value; break; case 6: m12 = value; break; case 7: m13 = value; break;
					case 8: m20 = value; break; case 9: m21 = value; break; case 10: m22 = value; break; case 11: m23 = value; break;
					case 12: m30 = value; break; case 13: m31 = value; break; case 14: m32 = value; break; default: m33 = value; break;
				}
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 m = new Matrix4x4();
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
					m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
			return m;
		}

		public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
			m00 * p.x + m01 * p.y + m02 * p.z + m03,
			m10 * p.x + m11 * p.y + m12 * p.z + m13,
			m20 * p.x + m21 * p.y + m22 * p.z + m23);

		// The inverse by Gauss-Jordan elimination; a singular matrix gives the zero matrix, as in Unity.
		public Matrix4x4 inverse
		{
			get
			{
				float[,] a = new float[4, 8];
				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 4; c++)
						a[r, c] = this[r, c];
					a[r, r + 4] = 1f;
				}
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++)
						if (Math.Abs(a[r, c]) > Math.Abs(a[p, c]))
							p = r;
					if (Math.Abs(a[p, c]) < 1E-12f)
						return new Matrix4x4();
					for (int k = 0; k < 8; k++)
						(a[c, k], a[p, k]) = (a[p, k], a[c, k]);
					float d = a[c, c];
					for (int k = 0; k < 8; k++)
						a[c, k] /= d;
					for (int r = 0; r < 4; r++)
					{
						if (r == c)
							continue;
						float f = a[r, c];
						for (int k = 0; k < 8; k++)
							a[r, k] -= f * a[c, k];
					}
				}
				Matrix4x4 m = new Matrix4x4();
				for (int r = 0; r < 4; r++)
					for (int c = 0; c < 4; c++)
						m[r, c] = a[r, c + 4];
				return m;
			}
		}
	}
}
