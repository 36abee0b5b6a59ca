// Stands in for the Unity engine, not the engine: objects, components, transforms and the frame
// loop, with only what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static int count;
		internal int id = ++count;
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name;

		public static GameObject Instantiate(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = original.Copy(map, null);
			copy.name = original.name + "(Clone)";
			// References into the original point into the copy.
			foreach (var c in map.Values.OfType<Component>())
			{
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n))
						{
							f.SetValue(c, n);
						}
					}
				}
			}
			return copy;
		}

		// Takes effect at the end of the frame, or at the first frame end t seconds later.
		public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add(((GameObject)obj, Time.fixedTime + t));
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// A prefab is a template: it is not in play until instantiated.
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (!prefab)
			{
				Engine.live.Add(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public static GameObject Find(string name) => Engine.live.FirstOrDefault(o => o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.live.Where(o => o.tag == tag).ToArray();

		internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, layer = layer };
			copy.transform.SetParent(parent);
			copy.transform.local = transform.local;
			copy.transform.angle = transform.angle;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (var c in components.Skip(1))
			{
				var d = c.Copy();
				d.gameObject = copy;
				copy.components.Add(d);
				map[c] = d;
			}
			foreach (var child in transform.children)
			{
				child.gameObject.Copy(map, copy.transform);
			}
			return copy;
		}

		internal void Kill()
		{
			destroyed = true;
			Engine.live.Remove(this);
			foreach (var c in components)
			{
				c.destroyed = true;
			}
			foreach (var child in transform.children)
			{
				child.gameObject.Kill();
			}
		}
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();

		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			c.id = ++count;
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 local;
		internal float angle;

		public Vector3 position
		{
			get => parentTransform is null ? local : parentTransform.position + local;
			set => local = parentTransform is null ? value : value - parentTransform.position;
		}

		public Transform parent { get => parentTransform; set => SetParent(value); }

		// Keeps the world position.
		public void SetParent(Transform p)
		{
			var at = position;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			position = at;
		}

		public Vector3 up => Turn(new Vector3(0, 1, 0));
		public void Translate(Vector3 v) => position += Turn(v);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 euler) => angle += euler.z;
		// Turns the x axis toward the point.
		public void LookAt(Vector3 p) => angle = (float)(Math.Atan2(p.y - position.y, p.x - position.x) * 180 / Math.PI);

		Vector3 Turn(Vector3 v)
		{
			double r = angle * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
		}
	}

	// The engine's frame: one fixed step of Time.deltaTime seconds, or as many as the caller asks, as
	// the engine runs none or several when the frame rate differs from the step rate.
	public static class Engine
	{
		public static List<GameObject> live = new List<GameObject>();
		internal static List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();

		public static void Frame(int fixedSteps = 1)
		{
			List<MonoBehaviour> fresh;
			while ((fresh = live.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => !b.started).ToList()).Count > 0)
			{
				fresh.ForEach(Begin);
			}
			for (int i = 0; i < fixedSteps; i++)
			{
				Broadcast("FixedUpdate");
				Physics2D.Step();
			}
			if (Input.down.Contains("Mouse0"))
			{
				var hit = live.LastOrDefault(o => o.GetComponent<Collider2D>() is Collider2D c && c.enabled && Collider2D.Within(Input.mousePosition, o.transform.position, c.size.x, c.size.y));
				if (hit != null)
				{
					Send(hit, "OnMouseDown");
				}
			}
			Broadcast("Update");
			foreach (var d in destroys.Where(d => d.due <= Time.fixedTime).ToList())
			{
				destroys.Remove(d);
				d.obj.Kill();
			}
			if (SceneManagement.SceneManager.pending != null)
			{
				live.ToList().ForEach(o => o.Kill());
				destroys.Clear();
				SceneManagement.SceneManager.Load();
			}
			Input.down.Clear();
			Time.fixedTime += Time.deltaTime * fixedSteps;
		}

		// A turned off script gets no FixedUpdate or Update.
		static void Broadcast(string message) => live.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList().ForEach(b => { Begin(b); if (b.enabled) Call(b, message); });

		// Messages are found by name, public or not; Start comes before any other message.
		internal static void Send(GameObject o, string message, params object[] args)
		{
			foreach (var b in o.GetComponents<MonoBehaviour>())
			{
				Begin(b);
				Call(b, message, args);
			}
		}

		static void Begin(MonoBehaviour b)
		{
			if (!b.started)
			{
				b.started = true;
				Call(b, "Start");
			}
		}

		static void Call(MonoBehaviour b, string message, params object[] args) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
	}
}
