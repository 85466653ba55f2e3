// Stand-in for UnityEngine.Quaternion: rotations as Unity builds and reads them (Euler angles in Z, X, Y order).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion : IEquatable<Quaternion>
	{
		public const float kEpsilon = 1e-6f;

		public float x;
		public float y;
		public float z;
		public float w;

		/// <summary>Raw components, not normalised (as Unity; new Quaternion(0,180,0,0) keeps 180 in y).</summary>
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Rotation by Euler angles in degrees, applied as Unity does: first about z, then about x, then about y
		/// (all about the fixed axes), so the result is Ry * Rx * Rz.
		/// </summary>
		public static Quaternion Euler(float a_x, float a_y, float a_z)
		{
			double hx = a_x * Mathf.Deg2Rad * 0.5, hy = a_y * Mathf.Deg2Rad * 0.5, hz = a_z * Mathf.Deg2Rad * 0.5;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// qy * qx * qz with qx = (sx,0,0,cx), qy = (0,sy,0,cy), qz = (0,0,sz,cz)
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 a_euler) { return Euler(a_euler.x, a_euler.y, a_euler.z); }

		/// <summary>
		/// Euler angles in degrees, each in [0, 360), such that Euler(eulerAngles) gives this rotation back.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return ToEuler(this); }
		}

		private static Vector3 ToEuler(Quaternion q)
		{
			double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
			double n = qx * qx + qy * qy + qz * qz + qw * qw;
			if (n < 1e-12) return Vector3.zero;
			double s = 2.0 / n;
			// Rotation matrix elements that the Z-X-Y decomposition needs (R = Ry * Rx * Rz).
			double m00 = 1.0 - s * (qy * qy + qz * qz);
			double m02 = s * (qx * qz + qw * qy);
			double m10 = s * (qx * qy + qw * qz);
			double m11 = 1.0 - s * (qx * qx + qz * qz);
			double m12 = s * (qy * qz - qw * qx);
			double m20 = s * (qx * qz - qw * qy);
			double m22 = 1.0 - s * (qx * qx + qy * qy);

			double cosX = Math.Sqrt(m02 * m02 + m22 * m22);
			double ex, ey, ez;
			if (cosX > 1e-6)
			{
				ex = Math.Atan2(-m12, cosX);
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			else
			{
				// x is +-90 degrees: y and z turn about the same axis, so all of it goes to y
				ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
				ez = 0.0;
				ey = Math.Atan2(-m20, m00);
			}
			return new Vector3(WrapDegrees(ex), WrapDegrees(ey), WrapDegrees(ez));
		}

		private static float WrapDegrees(double a_radians)
		{
			double d = a_radians * (180.0 / Math.PI);
			d %= 360.0;
			if (d < 0) d += 360.0;
			float f = (float)d;
			return (f >= 360f || f == 0f) ? 0f : f; // also turns -0 into 0
		}

		/// <summary>Rotation of a_angle degrees about a_axis (normalised here); identity for a zero axis.</summary>
		public static Quaternion AngleAxis(float a_angle, Vector3 a_axis)
		{
			float m = a_axis.magnitude;
			if (m < Vector3.kEpsilon) return identity;
			double h = a_angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h) / m;
			return new Quaternion(a_axis.x * s, a_axis.y * s, a_axis.z * s, (float)Math.Cos(h));
		}

		/// <summary>
		/// Rotation whose z axis points along a_forward and whose y axis lies in the plane of a_forward and a_upwards.
		/// A zero forward gives identity, as Unity (which also logs it).
		/// </summary>
		public static Quaternion LookRotation(Vector3 a_forward, Vector3 a_upwards)
		{
			Vector3 f = Vector3.Normalize(a_forward);
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(a_upwards, f);
			if (r.sqrMagnitude < 1e-10f)
			{
				// forward is parallel to up: turn the z axis straight onto forward
				Vector3 l_axis = Vector3.Cross(Vector3.forward, f);
				if (l_axis.sqrMagnitude < 1e-10f) return f.z > 0f ? identity : new Quaternion(0f, 1f, 0f, 0f);
				return AngleAxis(Vector3.Angle(Vector3.forward, f), l_axis);
			}
			r = Vector3.Normalize(r);
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		/// <summary>Quaternion from the columns of a rotation matrix (right, up, forward).</summary>
		internal static Quaternion FromBasis(Vector3 a_right, Vector3 a_up, Vector3 a_forward)
		{
			double m00 = a_right.x, m01 = a_up.x, m02 = a_forward.x;
			double m10 = a_right.y, m11 = a_up.y, m12 = a_forward.y;
			double m20 = a_right.z, m21 = a_up.z, m22 = a_forward.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
			}
			return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
		}

		/// <summary>q scaled to length 1; identity when it has no length (new Quaternion(0,0,0,0)).</summary>
		public static Quaternion Normalize(Quaternion q)
		{
			double m = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
			if (m < Mathf.Epsilon) return identity;
			return new Quaternion((float)(q.x / m), (float)(q.y / m), (float)(q.z / m), (float)(q.w / m));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n == 0f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		private static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		/// <summary>Spherical interpolation along the shorter arc, t clamped to [0, 1].</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			a = Normalize(a); b = Normalize(b);
			double cos = Dot(a, b);
			if (cos < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); cos = -cos; }
			double wa, wb;
			if (cos > 0.9995)
			{
				wa = 1.0 - t; wb = t;
			}
			else
			{
				double th = Math.Acos(cos), sn = Math.Sin(th);
				wa = Math.Sin((1.0 - t) * th) / sn; wb = Math.Sin(t * th) / sn;
			}
			return Normalize(new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb)));
		}

		/// <summary>Composition: rotating by rhs first, then by lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		/// <summary>Rotates a point (Unity's formula, meant for unit quaternions).</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}

		/// <summary>Unity treats rotations as equal when their dot product is within 1e-6 of 1.</summary>
		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 1f - kEpsilon; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
		public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
