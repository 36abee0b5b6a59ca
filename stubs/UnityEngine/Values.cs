// Stands in for the Unity engine, not the engine: vectors, colours, maths, time, input and the log,
// with only what the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 down => new Vector2(0, -1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.###}, {y:0.###})";

		public void Normalize()
		{
			var m = (float)Math.Sqrt(x * x + y * y);
			if (m > 0)
			{
				x /= m;
				y /= m;
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public override string ToString() => $"({x:0.###}, {y:0.###})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public static class Mathf
	{
		public static float Sin(float f) => (float)Math.Sin(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float value => (float)random.NextDouble();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float fixedTime;
		public static float time => fixedTime;
		public static float deltaTime => 0.02f;
	}

	public enum KeyCode { W, X }

	// Keys and mouse buttons by name (W, A, D, Left, Right, X, Mouse0 to Mouse2); the example sets
	// which are held, which went down this frame, and where the mouse is.
	public static class Input
	{
		public static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetMouseButton(int button) => held.Contains("Mouse" + button);
		public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
		public static float GetAxisRaw(string axis) => (held.Contains("D") || held.Contains("Right") ? 1 : 0) - (held.Contains("A") || held.Contains("Left") ? 1 : 0);
	}
}
