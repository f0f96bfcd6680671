// Stand-in for the Unity engine: Vector3 and Quaternion, with the math that src/ calls.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		internal static Vector3 forward => new Vector3(0, 0, 1);

		internal float magnitude => MathF.Sqrt(Dot(this, this));
		internal Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);

		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static float Angle(Vector3 from, Vector3 to) {
			float d = from.magnitude * to.magnitude;
			return d < 1e-10f ? 0 : MathF.Acos(Math.Clamp(Dot(from, to) / d, -1, 1)) * 180 / MathF.PI;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}

		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float length = current.magnitude + Math.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
			float angle = Angle(current, target) * MathF.PI / 180;
			Vector3 axis = Cross(current, target);
			return angle <= maxRadiansDelta ? target.normalized * length : Quaternion.AngleAxis(maxRadiansDelta * 180 / MathF.PI,
				axis.magnitude < 1e-5f ? up : axis) * current.normalized * length;
		}

		public override string ToString() => $"({x:0.0#}, {y:0.0#}, {z:0.0#})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		internal static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized * MathF.Sin(angle * MathF.PI / 360);
			return new Quaternion(n.x, n.y, n.z, MathF.Cos(angle * MathF.PI / 360));
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		/// <summary>Turns forward onto forward and up toward upwards: yaw, pitch, then roll.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			// A zero forward ends as identity here with no message, while Unity also logs that the
			// viewing vector is zero.
			Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f), u = Vector3.Cross(f, r);
			float yaw = MathF.Abs(f.y) > 0.9999f ? MathF.Atan2(-r.z, r.x) : MathF.Atan2(f.x, f.z);
			return AngleAxis(yaw * 180 / MathF.PI, Vector3.up) * AngleAxis(-MathF.Asin(Math.Clamp(f.y, -1, 1)) * 180 / MathF.PI,
				new Vector3(1, 0, 0)) * AngleAxis(MathF.Atan2(r.y, u.y) * 180 / MathF.PI, Vector3.forward);
		}
	}
}
