// Stands in for the Unity engine, not the engine: renderers, blank art, sound, camera, scenes and
// UI images, with only what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public bool flipX;
	}

	// Art is a blank placeholder with a name.
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Animator : Component
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class AudioSource : Component
	{
		public void Play() => Debug.Log($"sound: {gameObject.name} {Array.IndexOf(GetComponents<AudioSource>(), this)}");
	}

	// The screen maps one to one onto the world.
	public class Camera : Component
	{
		public static Camera main => Engine.live.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// A scene is made by the builder that the example registers under its name.
	public static class SceneManager
	{
		public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active;
		internal static string pending;

		public static Scene GetActiveScene() => new Scene { name = active };
		public static void LoadScene(string name) => pending = name;

		internal static void Load()
		{
			active = pending;
			pending = null;
			builders[active]();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}
}
