// Stand-in for the Unity engine's values and statics (UnityEngine), not the real engine: vectors, colours, Random, Debug and Application.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 v, float f) {
			return new Vector2(v.x * f, v.y * f);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 v) {
			return new Vector3(-v.x, -v.y, -v.z);
		}

		public static Vector3 operator *(Vector3 v, float f) {
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		/// <summary>
		/// Prints only x and y, with two decimals, unlike Unity, whose Vector3 string also shows z.
		/// </summary>
		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		/// <summary>
		/// The int form excludes max; the float form includes both ends.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float) random.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		/// <summary>
		/// Host-only: set by Quit, so the host stops running frames.
		/// </summary>
		public static bool hasQuit;

		public static string persistentDataPath {
			// Resolves to a saves folder under the current working directory, unlike Unity, which
			// gives a per-user data folder for the platform.
			get { return System.IO.Path.GetFullPath("saves"); }
		}

		public static void Quit() {
			Console.WriteLine("Application quit");
			hasQuit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Open URL: " + url);
		}
	}
}
