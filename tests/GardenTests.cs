/*
 * Checks the garden scene by issuing the same text commands a user would type and reading back
 * MainControl's static state, which objects are shown, and the console log. Positions are compared
 * as Vector3.ToString strings with up to three decimals, and destroyed objects are detected with
 * the engine's == null. Covers the starting spores, both menus, planting, growth, harvest,
 * mushroom effects and trips to the level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GardenTests : Play
{
	[Fact]
	public void NewRunGivesTheStartingSporesOnlyOnce()
	{
		// Each starting stack holds one spore; WaveSpore has none until restocked.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "WhiteSpore", "NightSpore", "SixteenSpore" }.Select(k => Get<Spore>(k + "(Clone)").qty));
		Restock("WaveSpore", 2);
		// Values come in insertion order, so the restocked WaveSpore is the fourth entry, with
		// two.
		Assert.Equal(new[] { 1, 1, 1, 2 }, MainControl.sporeCounts.Values);
		// Restocking raises the existing stack instead of making a second copy.
		Assert.Single(All("WaveSpore(Clone)"));
		Assert.Equal(2, Get<Spore>("WaveSpore(Clone)").qty);
	}

	[Fact]
	public void SporeMenuOpensAndAClickPicksASporeUp()
	{
		Do("click SporeButton");
		Assert.Equal("sporeMenu", World.state);
		// Opening the spore menu plays World's source 2.
		Assert.Contains("sound: World 2", log.ToString());
		Assert.True(Shown("NightSpore(Clone)"));
		Assert.Equal("(-0.114, 0.203)", GameObject.Find("NightSpore(Clone)").transform.position.ToString());
		Do("click NightSpore(Clone)");
		Assert.Equal("item", World.state);
		// Picking a spore closes the menu, whose copy carries the Menu tag.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Menu"));
		Assert.False(Shown("WhiteSpore(Clone)"));
		Assert.True(Shown("NightSpore(Clone)"));
		// It does not open while a spore is held.
		Do("click SporeButton");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Menu"));
	}

	[Fact]
	public void HeldSporeFollowsTheMouseAndARightClickPutsItBack()
	{
		// The extra step lets the held spore follow the mouse to (1, -1).
		Do("click SporeButton", "click WhiteSpore(Clone)", "mouse 1 -1", "step");
		Assert.Equal("(1, -1)", GameObject.Find("WhiteSpore(Clone)").transform.position.ToString());
		// A Mouse1 press puts the spore back first, so the Patch click plants nothing.
		Do("press Mouse1", "click Patch");
		Assert.Equal("normal", World.state);
		Assert.False(Shown("WhiteSpore(Clone)"));
		Assert.Empty(All("WhitePlant(Clone)"));
		Assert.Equal(1, Get<Spore>("WhiteSpore(Clone)").qty);
	}

	[Fact]
	public void PlantingSpendsOneSporeAndOnlyOnePlantGrows()
	{
		// Two in stock so one is left after planting.
		Restock("NightSpore", 2);
		PlantSpore("Night");
		Assert.Single(All("NightPlant(Clone)"));
		Assert.Equal(1, Get<Spore>("NightSpore(Clone)").qty);
		Assert.False(Shown("NightSpore(Clone)"));
		PlantSpore("White");
		Assert.Empty(All("WhitePlant(Clone)"));
		// 100 steps are two seconds at 0.02 each; clicking the ripe plant clears the patch so the
		// white spore can go in.
		Do("step 100", "click NightPlant(Clone)", "click Patch");
		Assert.Single(All("WhitePlant(Clone)"));
		// The overloaded == is true for a destroyed stack as well as a real null.
		Assert.True(MainControl.sporeInv["WhiteSpore"] == null);
		// The spent stack does not come back after a trip to the level.
		Do("click LevelButton");
		Enter("plant");
		Assert.Empty(All("WhiteSpore(Clone)"));
	}

	[Fact]
	public void PlantGrowsThroughItsStages()
	{
		PlantSpore("White");
		var plant = Get<Plant>("WhitePlant(Clone)");
		var sprite = plant.GetComponent<SpriteRenderer>();
		// Each 40 steps is 0.8 seconds of game time.
		Do("step 40");
		Assert.Equal((1, "WhitePlant1", -1.2f), (plant.stage, sprite.sprite.name, plant.transform.position.y));
		Assert.False(plant.GetComponent<BoxCollider2D>().enabled);
		Do("step 40");
		Assert.Equal((3, "WhitePlant3", -1f), (plant.stage, sprite.sprite.name, plant.transform.position.y));
		Assert.True(plant.mature);
		Assert.True(plant.GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void RipePlantIsHarvestedIntoOneStackPerKind()
	{
		Restock("WhiteSpore", 2);
		PlantSpore("White");
		// At ten steps the plant is not ripe, so the click leaves it and adds nothing.
		Do("step 10", "click WhitePlant(Clone)");
		Assert.Single(All("WhitePlant(Clone)"));
		Assert.Empty(MainControl.inventory);
		Do("step 90", "click WhitePlant(Clone)");
		Assert.Empty(All("WhitePlant(Clone)"));
		Assert.Null(World.activePlant);
		Harvest("White");
		Assert.Single(All("WhiteShroom(Clone)"));
		Assert.Equal(2, Get<Shroom>("WhiteShroom(Clone)").qty);
	}

	[Fact]
	public void MushroomMenuOpensOnlyFromNormalAndCloses()
	{
		Harvest("White");
		Do("click SporeButton", "click ShroomButton");
		Assert.Equal("sporeMenu", World.state);
		Assert.False(Shown("WhiteShroom(Clone)"));
		Do("click CloseButton", "click ShroomButton");
		Assert.Equal("shroomMenu", World.state);
		Assert.True(Shown("WhiteShroom(Clone)"));
		Assert.Equal("(-0.264, 0.203)", GameObject.Find("WhiteShroom(Clone)").transform.position.ToString());
		Do("click CloseButton");
		Assert.Equal("normal", World.state);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Menu"));
		Assert.False(Shown("WhiteShroom(Clone)"));
		Assert.False(Shown("NightSpore(Clone)"));
	}

	[Fact]
	public void UsingAMushroomSpawnsItsEffectForTwelveSeconds()
	{
		Harvest("Night");
		Do("click ShroomButton", "click NightShroom(Clone)");
		// Using the Night mushroom plays World's source 1.
		Assert.Contains("sound: World 1", log.ToString());
		Assert.Empty(All("NightShroom(Clone)"));
		Assert.False(MainControl.inventory.ContainsKey("NightShroom"));
		var effect = GameObject.Find("NightEffect(Clone)");
		Assert.Equal("Foreground Stage", effect.transform.parent.name);
		var alphas = new List<float>();
		// Four seconds of samples catch the alpha swinging between about 0.5 and 1.
		for (int i = 0; i < 200; i++)
		{
			Do("step");
			alphas.Add(effect.GetComponent<SpriteRenderer>().color.a);
		}
		Assert.InRange(alphas.Min(), 0.5f, 0.51f);
		Assert.InRange(alphas.Max(), 0.99f, 1f);
		// 590 steps is 11.8 seconds, still alive; ten more reach twelve, and the timed Destroy
		// runs at that frame's end.
		Do("step 390");
		Assert.True(effect != null);
		Do("step 10");
		Assert.True(effect == null);
	}

	[Fact]
	public void UsedUpMushroomStackStartsAgainAtOne()
	{
		Restock("SixteenSpore", 2);
		Harvest("Sixteen");
		Do("click ShroomButton", "click SixteenShroom(Clone)", "click CloseButton");
		Assert.Contains("sound: World 4", log.ToString());
		Harvest("Sixteen");
		// The stack emptied by use starts again at one, not at its old count.
		Assert.Equal(1, Get<Shroom>("SixteenShroom(Clone)").qty);
	}

	[Fact]
	public void ToLevelSavesTheCountsAndGoesToLevelOneThenTwo()
	{
		Restock("NightSpore", 2);
		Harvest("Night");
		Do("click LevelButton");
		Assert.Equal("Level-1", Scene);
		Assert.Equal(1, MainControl.sporeCounts["NightSpore"]);
		Assert.Equal(1, MainControl.shroomCounts["NightShroom"]);
		var levels = new List<string>();
		// The first trip went to Level-1; every later one goes to Level-2.
		for (int i = 0; i < 2; i++)
		{
			Enter("plant");
			Do("click LevelButton");
			levels.Add(Scene);
		}
		Assert.Equal(new[] { "Level-2", "Level-2" }, levels);
	}

	[Fact]
	public void SmallScripts()
	{
		Do("press X");
		Assert.Equal("(0, -0.1)", GameObject.Find("Shroom").transform.position.ToString());
		Do("click Sign");
		Assert.Contains(":D", log.ToString());
		// itemData is private, so it is read through reflection.
		var items = (IDictionary)typeof(ItemList).GetField("itemData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<ItemList>("World"));
		Assert.True(items.Contains("whiteSpore"));
	}
}
