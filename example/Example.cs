// The start: plays the engine's part for the game. It builds the scenes' objects on the engine
// stand-in and turns typed commands, one a line, into frames, key presses and clicks.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from standard input: Start builds the garden and runs a first frame, then each
/// line goes through Run, which edits Input's held and down sets and calls Engine.Frame. The
/// builders below make each scene's objects and wire their fields the way a scene file would.
/// </summary>
public static class Example
{
	/// <summary>
	/// Reads until end of input; a failing command prints its message and the loop goes on, so a
	/// bad number or an unknown object name does not end the session.
	/// </summary>
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// Script methods are reached through MethodInfo.Invoke, which wraps their
				// exceptions in TargetInvocationException, so the inner message is shown when
				// there is one.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// Order matters: builders must be registered before LoadScene, which only records the name as
	/// pending; the following Frame builds the scene through SceneManager.Load at its end.
	/// </summary>
	public static void Start()
	{
		// Makes float.Parse accept a dot and makes printed vectors use dots whatever the machine's
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		SceneManager.builders["plant"] = Plant;
		// Both level names share one builder, so Level-1 and Level-2 make the same objects.
		SceneManager.builders["Level-1"] = SceneManager.builders["Level-2"] = Level;
		SceneManager.LoadScene("plant");
		// Nothing is live yet, so this frame only loads the pending scene; the new scripts get
		// Start at the beginning of the next frame.
		Engine.Frame();
	}

	/// <summary>
	/// Splitting drops empty entries, so repeated spaces are harmless, and the words after the
	/// first are rejoined with single spaces to name a key or object; a blank line gives a null
	/// first word and falls to the help text.
	/// </summary>
	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var rest = string.Join(" ", words.Skip(1));
		switch (words.FirstOrDefault())
		{
			case "step":
				// With no count one frame runs; zero or a negative count runs none, and a
				// non-numeric count throws to Main's handler.
				for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--)
				{
					Engine.Frame();
				}
				break;
			case "mouse":
				// Only moves the pointer; scripts see it on the next frame.
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "click":
				// Three words whose second parses as a float are coordinates, so "click 1 -1" aims
				// at (1, -1); otherwise the rest is an object name, which allows names with
				// spaces, and an unknown name throws because Find returns null.
				Input.mousePosition = words.Length == 3 && float.TryParse(words[1], out var x) ? new Vector3(x, float.Parse(words[2])) : GameObject.Find(rest).transform.position;
				Press("Mouse0");
				break;
			case "press":
				Press(rest);
				break;
			// Also marks the key down, so the next frame sees a fresh press; it stays held until
			// release.
			case "hold":
				Input.held.Add(rest);
				Input.down.Add(rest);
				break;
			// Only clears held; there is no key-up event.
			case "release":
				Input.held.Remove(rest);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: step [N] | mouse X Y | click NAME | click X Y | press KEY | hold KEY | release KEY | show");
				break;
		}
	}

	/// <summary>
	/// A one-frame press: the key is down and held for exactly one Frame; Frame empties down
	/// itself, so only held is cleared here, which also lets go of a key that hold had kept down.
	/// For Mouse0 that Frame sends OnMouseDown to the last-created live object whose enabled
	/// collider Collider2D.Within accepts.
	/// </summary>
	static void Press(string key)
	{
		Input.held.Add(key);
		Input.down.Add(key);
		Engine.Frame();
		Input.held.Remove(key);
	}

	/// <summary>
	/// Reads fields only, so properties such as MonoBehaviour.enabled are not listed, while
	/// Renderer.enabled and Image.enabled, being fields, are.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (var o in Engine.live)
		{
			var fields = o.GetComponents<Component>().SelectMany(c => c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => $" {c.GetType().Name}.{f.Name}={Text(f.GetValue(c))}"));
			Console.WriteLine($"{o.name} [{o.tag}] {o.transform.position}{string.Concat(fields)}");
		}
		foreach (var f in typeof(MainControl).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			Console.WriteLine($"MainControl.{f.Name}={Text(f.GetValue(null))}");
		}
	}

	/// <summary>
	/// A destroyed engine object prints null through its overloaded ==; dictionaries print as {key:
	/// value} and other sequences, strings excepted, as [a, b], recursing into elements; a plain
	/// null yields null, which interpolation prints as empty.
	/// </summary>
	static string Text(object value) =>
		value is UnityEngine.Object o && o == null ? "null" :
		value is IDictionary d ? "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Text(d[k]))) + "}" :
		value is IEnumerable e && !(value is string) ? "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]" : value?.ToString();

	/// <summary>
	/// SetParent runs before position, which is world space: Ball under ForkEnemy, both at (14,
	/// -0.25), ends with a zero local offset. A prefab stays out of Engine.live.
	/// </summary>
	static GameObject Make(string name, float x, float y, bool prefab = false, GameObject parent = null)
	{
		var o = new GameObject(name, prefab);
		o.transform.SetParent(parent?.transform);
		o.transform.position = new Vector3(x, y);
		return o;
	}

	/// <summary>
	/// Returned so a caller can set isTrigger; on false adds a collider that starts turned off.
	/// </summary>
	static BoxCollider2D Box(GameObject o, float width, float height, bool on = true)
	{
		var box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.enabled = on;
		return box;
	}

	/// <summary>
	/// The sprite takes the object's name, so tests can read sprite names such as WhitePlant1.
	/// </summary>
	static void Art(GameObject o, bool on = true)
	{
		var art = o.AddComponent<SpriteRenderer>();
		art.sprite = new Sprite(o.name);
		art.enabled = on;
	}

	static void Plant()
	{
		var world = Make("World", 0, 0);
		var control = world.AddComponent<MainControl>();
		// AudioSource.Play logs its index among World's sources, giving the "sound: World N"
		// lines, N from 0 to 4.
		for (int i = 0; i < 5; i++)
		{
			world.AddComponent<AudioSource>();
		}
		world.AddComponent<ItemList>().whiteSpore = new Texture2D("whiteSpore");
		world.AddComponent<Mushroom>().sprite = new Sprite("Shroom");
		Make("Main Camera", 0, 0).AddComponent<Camera>();
		Make("Foreground Stage", 0, 0);
		// The menu is a prefab; Instantiate copies its children too, so the close button comes
		// along with references repointed into the copy.
		var menu = Make("Menu", 0, 0, true);
		menu.tag = "Menu";
		var close = Make("CloseButton", 0.5f, -0.3f, true, menu);
		Box(close, 0.1f, 0.1f);
		close.AddComponent<CloseMenu>();
		control.whiteSpore = Spore("White");
		control.nightSpore = Spore("Night");
		control.waveSpore = Spore("Wave");
		control.sixteenSpore = Spore("Sixteen");
		var sporeButton = Make("SporeButton", -2, 2);
		Box(sporeButton, 0.5f, 0.5f);
		var openSpores = sporeButton.AddComponent<OpenSporeInv>();
		openSpores.world = world;
		openSpores.scroll = menu;
		var shroomButton = Make("ShroomButton", -1, 2);
		Box(shroomButton, 0.5f, 0.5f);
		var openShrooms = shroomButton.AddComponent<OpenMenu>();
		openShrooms.world = world;
		openShrooms.scroll = menu;
		var patch = Make("Patch", 0, -1.5f);
		Box(patch, 2, 0.5f);
		patch.AddComponent<PatchScript>().world = world;
		var levelButton = Make("LevelButton", 2, 2);
		Box(levelButton, 0.5f, 0.5f);
		levelButton.AddComponent<ToLevel>();
		var sign = Make("Sign", 2, -2);
		Box(sign, 0.5f, 0.5f);
		sign.AddComponent<ObjectClick>();
	}

	// A spore prefab with its plant, mushroom and effect.
	static GameObject Spore(string kind)
	{
		// Built in this order because each part refers to the one before it: spore to plant, plant
		// to mushroom, mushroom to effect.
		var effect = Make(kind + "Effect", 0, 0, true);
		Art(effect);
		effect.AddComponent<DestroyAnimationEnd>();
		if (kind == "Night")
		{
			effect.AddComponent<BeamScript>();
		}
		var shroom = Make(kind + "Shroom", 0, 0, true);
		Art(shroom, false);
		Box(shroom, 0.1f, 0.1f, false);
		shroom.AddComponent<Shroom>();
		var activate = shroom.AddComponent<ActivateEffect>();
		activate.effect = effect;
		// Only Sixteen gets id 4, the fifth of World's five sources; the others get -1.
		activate.audioID = kind == "Sixteen" ? 4 : -1;
		var plant = Make(kind + "Plant", 0, -1.2f, true);
		Art(plant);
		Box(plant, 0.5f, 0.5f, false);
		var grow = plant.AddComponent<Plant>();
		// Four stage images, kind + "Plant0" to "Plant3", each with a height from -1.3 up to -1 in
		// steps of 0.1.
		grow.images = Enumerable.Range(0, 4).Select(i => new Sprite(kind + "Plant" + i)).ToArray();
		grow.yPos = new[] { -1.3f, -1.2f, -1.1f, -1f };
		grow.label = kind + "Plant";
		grow.assShroom = shroom;
		var spore = Make(kind + "Spore", 0, 0, true);
		Art(spore, false);
		Box(spore, 0.1f, 0.1f, false);
		var seed = spore.AddComponent<Spore>();
		seed.label = kind + "Spore";
		seed.image = new Texture2D(kind + "Spore");
		seed.assPlant = plant;
		return spore;
	}

	// Ground from -6 to 6 and from 10 to 18, a platform ferrying over the gap between.
	static void Level()
	{
		var camera = Make("Main Camera", 0, 0);
		camera.AddComponent<Camera>();
		Ground("Ground", 0, 12);
		Ground("Ground2", 14, 8);
		var platform = Make("Platform", 6.75f, -0.6f);
		platform.tag = "ground";
		platform.layer = LayerMask.NameToLayer("Moving");
		Art(platform);
		Box(platform, 1.5f, 0.2f);
		// LevelTests sees x move between 6.75 and 9.25, so dispX is how far it goes right of its
		// start.
		platform.AddComponent<movingPlatform>().dispX = 2.5f;
		var shot = Make("Bullet", 0, 0, true);
		shot.tag = "bullet";
		Art(shot);
		Box(shot, 0.1f, 0.1f).isTrigger = true;
		shot.AddComponent<bullet>();
		var player = Make("Player", 0, 0.1f);
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>();
		Box(player, 0.5f, 1.2f);
		// Two sources: the jump logs index 0 and a hit index 1.
		player.AddComponent<AudioSource>();
		player.AddComponent<AudioSource>();
		var visual = Make("PlayerVisual", 0, 0.1f, false, player);
		Art(visual);
		visual.AddComponent<Animator>();
		var hero = player.AddComponent<Player>();
		hero.bullet = shot;
		hero.myCamera = camera;
		hero.visual = visual;
		hero.fullHeart = new Sprite("fullHeart");
		hero.halfHeart = new Sprite("halfHeart");
		hero.emptyHeart = new Sprite("emptyHeart");
		hero.heart1 = Make("Heart1", -8, 4).AddComponent<Image>();
		hero.heart2 = Make("Heart2", -7, 4).AddComponent<Image>();
		hero.heart3 = Make("Heart3", -6, 4).AddComponent<Image>();
		hero.heart1.sprite = hero.heart2.sprite = hero.heart3.sprite = hero.fullHeart;
		// The drop prefab's player is not set here; the walking-up test sets it on its copy.
		var drop = Make("SporeDrop", 0, 0, true);
		Art(drop);
		drop.AddComponent<SporeDrop>().label = "NightSpore";
		var enemy = Make("Enemy", -4, -0.25f);
		enemy.tag = "enemy";
		Art(enemy);
		Box(enemy, 0.5f, 0.5f);
		enemy.AddComponent<Enemy>();
		enemy.AddComponent<AudioSource>();
		var walker = enemy.AddComponent<basicEnemy>();
		walker.visualHolder = enemy;
		walker.HP = 3;
		walker.sporeDrop = drop;
		walker.player = player;
		var fork = Make("ForkEnemy", 14, -0.25f);
		fork.tag = "enemy";
		Box(fork, 0.5f, 0.5f);
		fork.AddComponent<Enemy>();
		var ball = Make("Ball", 14, -0.25f, false, fork);
		Art(ball);
		ball.AddComponent<mushroomBallRotate>();
		// ForkEnemy has no art of its own; its visual is the Ball child.
		fork.AddComponent<forkEnemy>().visualHolder = ball;
		var victory = Make("Victory", 17, 3);
		victory.AddComponent<Image>().enabled = false;
		Box(victory, 4, 3, false);
		var goal = Make("Goal", 17, 0.1f);
		Art(goal);
		var ending = goal.AddComponent<EndingItem>();
		ending.player = player;
		ending.victory = victory.GetComponent<Image>();
	}

	/// <summary>
	/// x is the centre: Ground(0, 12) spans -6 to 6 and width 8 at 14 spans 10 to 18, leaving 6 to
	/// 10 for the platform.
	/// </summary>
	static void Ground(string name, float x, float width)
	{
		var ground = Make(name, x, -1);
		ground.tag = "ground";
		ground.layer = LayerMask.NameToLayer("Ground");
		Art(ground);
		Box(ground, width, 1);
	}
}
