// Stand-in for the Unity engine (not the engine): its value types and static services, with only the
// members that the game's scripts call.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp (t, 0, 1);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			float half = angle * Mathf.PI / 360, s = Mathf.Sin (half) / axis.magnitude;
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos (half) };
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color (0, 0, 0);
		public static Color white => new Color (1, 1, 1);

		public static Color operator * (Color x, Color y) => new Color (x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		public static Color operator * (Color c, float f) => new Color (c.r * f, c.g * f, c.b * f, c.a * f);

		public static Color Lerp (Color x, Color y, float t) {
			t = Mathf.Clamp (t, 0, 1);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Sin (float f) => (float)Math.Sin (f);
		public static float Abs (float f) => Math.Abs (f);
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp (t, 0, 1);
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>Both ends included.</summary>
		public static float Range (float min, float max) => min + (max - min) * (random.Next (0x1000001) / (float)0x1000000);

		/// <summary>The upper end excluded.</summary>
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>
	/// Only four keys; in Unity's KeyCode the letters have other numbers, A being 97.
	/// </summary>
	public enum KeyCode {
		A, D, S, W
	}

	public static class Input {
		public static bool GetKey (KeyCode key) => Engine.keys.Contains (key);
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// persistentDataPath here is a plain static field that can be assigned, while Unity's is a
	/// read-only property.
	/// </summary>
	public static class Application {
		/// <summary>A folder under the user's config folder, unless set otherwise.</summary>
		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "orb");

		public static event Action quitting;

		/// <summary>
		/// This stub only raises quitting and closes nothing; in a built Unity player, Quit also
		/// ends the application.
		/// </summary>
		public static void Quit () {
			quitting?.Invoke ();
		}
	}
}
