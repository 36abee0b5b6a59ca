using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run in the garden from the example, with the scripts' static state set
// back first, and plays it by the example's commands.
public abstract class Play
{
	protected readonly StringWriter log = new StringWriter();

	protected Play()
	{
		Console.SetOut(log);
		MainControl.sporeCounts.Clear();
		MainControl.shroomCounts.Clear();
		MainControl.hasGiven = MainControl.waveMode = false;
		typeof(ToLevel).GetField("level", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Input.held.Clear();
		Example.Start();
		Do("step");
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
		{
			Example.Run(command);
		}
	}

	protected static void Enter(string scene)
	{
		SceneManager.LoadScene(scene);
		Do("step 2");
	}

	// Starts the garden again with this many of a spore.
	protected static void Restock(string spore, int count)
	{
		MainControl.sporeCounts[spore] = count;
		Enter("plant");
	}

	protected static void StepUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Do("step");
		}
	}

	protected static string Scene => SceneManager.GetActiveScene().name;
	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static MainControl World => Get<MainControl>("World");
	protected static bool Shown(string name) => Get<Renderer>(name).enabled;
	protected static List<GameObject> All(string name) => Engine.live.Where(o => o.name == name).ToList();
	protected static void PlantSpore(string kind) => Do("click SporeButton", $"click {kind}Spore(Clone)", "click Patch");

	protected static void Harvest(string kind)
	{
		PlantSpore(kind);
		Do("step 100", $"click {kind}Plant(Clone)");
	}
}
