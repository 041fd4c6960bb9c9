// A plain stand-in for the Unity engine, not the engine: the vector, rotation and math members
// that this project's scripts call, computed as Unity defines them (y up, left-handed, degrees).
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Rolls about z, then pitches about x, then turns about y, as Unity does.
		public static Quaternion Euler (float x, float y, float z) {
			return Axis (0, 1, 0, y) * Axis (1, 0, 0, x) * Axis (0, 0, 1, z);
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		// Turns z toward forward with y kept up; a zero vector gives the identity.
		public static Quaternion LookRotation (Vector3 forward) {
			if (forward.x == 0 && forward.y == 0 && forward.z == 0)
				return new Quaternion (0, 0, 0, 1);
			float flat = Mathf.Sqrt (forward.x * forward.x + forward.z * forward.z);
			return Euler (-Mathf.Atan2 (forward.y, flat) * Mathf.Rad2Deg, Mathf.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg, 0);
		}

		// t is clamped to 0..1; the shorter way round is taken.
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = dot < 0 ? -1 : 1;
			float wa = 1 - t, wb = t * sign;
			if (dot * sign < 0.9995f) {
				double angle = Math.Acos (dot * sign);
				wa = (float)(Math.Sin ((1 - t) * angle) / Math.Sin (angle));
				wb = (float)(Math.Sin (t * angle) / Math.Sin (angle)) * sign;
			}
			Quaternion q = new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float length = Mathf.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3 (v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan2 (float y, float x) {
			return (float)Math.Atan2 (y, x);
		}

		public static float Sqrt (float f) {
			return (float)Math.Sqrt (f);
		}
	}
}
