// Stand-in for the Unity engine (a host program, not rebuilt): the value types and small static
// classes that the game's scripts use.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t){
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point){
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 color){
			return new Color(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
		}
	}

	public static class Mathf {
		public static float Clamp01(float value){
			return value < 0 ? 0 : (value > 1 ? 1 : value);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max){
			return generator.Next(min, max);
		}
	}

	public static class Time {
		/// <summary>
		/// Always 0.02 seconds in this stub, the fixed step of each frame, unlike Unity, where it
		/// is the measured time of the last frame.
		/// </summary>
		public static float deltaTime {
			get { return Engine.DeltaTime; }
		}
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>
	/// Only Escape is defined in this stub, unlike Unity's KeyCode, which names every key.
	/// </summary>
	public enum KeyCode {
		Escape
	}

	public enum SystemLanguage {
		Czech,
		English,
		Slovak,
		Unknown
	}
}
