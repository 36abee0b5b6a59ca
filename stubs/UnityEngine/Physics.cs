// Stands in for the Unity engine, not the engine: plain 2D physics of boxes and bodies, with only
// what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each fixed step moves every live body under gravity against solid boxes, then sends enter
	/// messages for new contacts.
	/// </summary>
	public enum ForceMode2D { Force, Impulse }

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);

		internal static bool Within(Vector3 a, Vector3 b, float width, float height) => Math.Abs(a.x - b.x) < width / 2 && Math.Abs(a.y - b.y) < height / 2;
		// Boxes that only share an edge do not overlap.
		internal bool Overlaps(Collider2D other, Vector3 at) => Within(at, other.transform.position, size.x + other.size.x - 1e-4f, size.y + other.size.y - 1e-4f);
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>
		/// Mass is ignored here, unlike Unity, which divides the velocity change by mass in both
		/// modes.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force * (mode == ForceMode2D.Force ? Time.deltaTime : 1);
	}

	public class Collision2D
	{
		public Collider2D collider;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class LayerMask
	{
		static List<string> layers = new List<string> { "Default" };

		/// <summary>
		/// An unknown name becomes a new layer here, unlike Unity, which returns -1.
		/// </summary>
		public static int NameToLayer(string name)
		{
			if (!layers.Contains(name))
			{
				layers.Add(name);
			}
			return layers.IndexOf(name);
		}

		public static int GetMask(params string[] names) => names.Sum(n => 1 << NameToLayer(n));
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static IEnumerable<Collider2D> Boxes() => Engine.live.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled);
		static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

		// The first enabled box on a layer of the mask that the segment crosses.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (var c in Boxes().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector3 p = c.transform.position;
				float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { p.x - c.size.x / 2, p.y - c.size.y / 2 }, hi = { p.x + c.size.x / 2, p.y + c.size.y / 2 };
				float near = 0, far = distance;
				for (int i = 0; i < 2; i++)
				{
					if (d[i] == 0)
					{
						far = o[i] > lo[i] && o[i] < hi[i] ? far : -1;
					}
					else
					{
						float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
				}
				if (near <= far && near < best)
				{
					best = near;
					hit.collider = c;
				}
			}
			return hit;
		}

		// Moves each body under gravity, then sends the contact messages of the boxes that began to
		// touch.
		internal static void Step()
		{
			var now = new HashSet<(Collider2D, Collider2D)>();
			foreach (var body in Engine.live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
			{
				body.velocity.y -= 9.81f * Time.deltaTime;
				var box = body.GetComponent<Collider2D>();
				var solid = box != null && box.enabled && !box.isTrigger ? Boxes().Where(o => o != box && !o.isTrigger).ToList() : new List<Collider2D>();
				Move(body, box, solid, 0, now);
				Move(body, box, solid, 1, now);
			}
			var boxes = Boxes().ToList();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					if (boxes[i].Overlaps(boxes[j], boxes[i].transform.position))
					{
						now.Add(Pair(boxes[i], boxes[j]));
					}
				}
			}
			// Only enter messages go out here, unlike Unity, which also sends stay and exit
			// messages and needs a Rigidbody2D on one side of a contact.
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
			{
				if (a.isTrigger || b.isTrigger)
				{
					Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
					Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
				}
				else
				{
					Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
					Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
				}
			}
			touching = now;
		}

		// A move along one axis that would run into a solid box stops at its side and loses that
		// speed; a body that lands loses its sideways speed too.
		static void Move(Rigidbody2D body, Collider2D box, List<Collider2D> solid, int axis, HashSet<(Collider2D, Collider2D)> stopped)
		{
			Vector3 from = body.transform.position, to = from;
			float v = axis == 0 ? body.velocity.x : body.velocity.y;
			if (axis == 0)
			{
				to.x += v * Time.deltaTime;
			}
			else
			{
				to.y += v * Time.deltaTime;
			}
			foreach (var other in solid)
			{
				if (box.Overlaps(other, to) && !box.Overlaps(other, from))
				{
					Vector3 p = other.transform.position;
					if (axis == 0)
					{
						to.x = p.x - Math.Sign(v) * (box.size.x + other.size.x) / 2;
						body.velocity.x = 0;
					}
					else
					{
						to.y = p.y - Math.Sign(v) * (box.size.y + other.size.y) / 2;
						body.velocity = new Vector2(v < 0 ? 0 : body.velocity.x, 0);
					}
					stopped.Add(Pair(box, other));
				}
			}
			body.transform.position = to;
		}
	}
}
