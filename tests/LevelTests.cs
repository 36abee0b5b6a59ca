/*
 * Checks the platform level: the constructor clicks LevelButton in the garden and steps once more
 * so the level's scripts have had Start before each test. Every step is one physics step of 0.02
 * seconds, so 50 steps make a second. Tests move the player and enemies directly, then step and
 * read positions, Animator bools, sprite colours, hearts and the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	public LevelTests()
	{
		Do("click LevelButton", "step");
	}

	static Player Hero => Get<Player>("Player");
	/// <summary>
	/// up is (-sin a, cos a) for angle a, so this returns the angle itself in radians, wrapped to
	/// -π..π.
	/// </summary>
	static float Spin(GameObject o) => (float)Math.Atan2(-o.transform.up.x, o.transform.up.y);

	[Fact]
	public void PlayerWalksFourUnitsASecond()
	{
		// 25 steps are half a second; reaching x 2 means four units a second.
		Do("hold D", "step 25");
		var visual = GameObject.Find("PlayerVisual");
		Assert.InRange(Hero.transform.position.x, 1.99f, 2.01f);
		Assert.False(visual.GetComponent<SpriteRenderer>().flipX);
		Assert.Equal(new Dictionary<string, bool> { ["isFalling"] = false, ["isWalking"] = true }, visual.GetComponent<Animator>().bools);
		Do("release D", "hold A", "step");
		Assert.True(visual.GetComponent<SpriteRenderer>().flipX);
		Do("release A", "step");
		Assert.False(visual.GetComponent<Animator>().bools["isWalking"]);
	}

	[Fact]
	public void PlayerJumpsOnlyFromTheGroundAndLands()
	{
		var body = Get<Rigidbody2D>("Player");
		// The second W comes mid-air and must not jump again, so the jump sound plays once.
		Do("press W", "step 5", "press W");
		Assert.False(Hero.isGrounded);
		Assert.True(Hero.transform.position.y > 0.5f);
		Assert.Single(Regex.Matches(log.ToString(), "sound: Player 0"));
		Do("step 50");
		Assert.True(Hero.isGrounded);
		Assert.InRange(Hero.transform.position.y, 0.099f, 0.101f);
		Assert.Equal(0, body.velocity.y);
		// An upward speed of 30 must be held to 10 or less after one step.
		body.velocity = new Vector2(0, 30);
		Do("step");
		Assert.True(body.velocity.y <= 10);
	}

	[Fact]
	public void ClickFiresOneBulletThatFliesOnUntilItHitsOrFiveSecondsPass()
	{
		// Holding fire for ten steps still makes only one bullet.
		Do("mouse 3 3", "hold Mouse0", "step 10");
		var shot = Assert.Single(All("Bullet(Clone)")).transform.position;
		Assert.True(shot.x > 1.5f && shot.y > 1.5f);
		// 250 steps is five seconds and the bullet remains; ten more remove it.
		Do("release Mouse0", "step 240");
		Assert.Single(All("Bullet(Clone)"));
		Do("step 10");
		Assert.Empty(All("Bullet(Clone)"));
		// A shot aimed down at (2, -2) is gone within five steps.
		Do("mouse 2 -2", "press Mouse0", "step 5");
		Assert.Empty(All("Bullet(Clone)"));
		// A click in a frame that runs no physics step fires on the next step.
		Do("mouse 3 3", "hold Mouse0");
		// Frame(0) runs Update but no FixedUpdate; the shot comes with the next step.
		Engine.Frame(0);
		Do("release Mouse0", "step");
		Assert.Single(All("Bullet(Clone)"));
	}

	[Fact]
	public void WaveShroomMakesHeldFireWeaveInMagenta()
	{
		Restock("WaveSpore", 1);
		Harvest("Wave");
		Do("click ShroomButton", "click WaveShroom(Clone)");
		Assert.True(MainControl.waveMode);
		Do("click LevelButton", "mouse 5 5", "hold Mouse0", "step 30");
		var shots = All("Bullet(Clone)");
		// Thirty steps of held fire give about ten shots.
		Assert.InRange(shots.Count, 9, 11);
		Assert.Equal(new Color(1, 0, 1, 1), shots[0].GetComponent<SpriteRenderer>().color);
		// Their y minus x differ, so the shots leave the straight diagonal toward (5, 5).
		Assert.NotEqual(shots[0].transform.position.y - shots[0].transform.position.x, shots[1].transform.position.y - shots[1].transform.position.x, 2);
	}

	[Fact]
	public void MiddleClickCyclesTheSkins()
	{
		var art = Get<SpriteRenderer>("PlayerVisual");
		var tints = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			Do("press Mouse2", "step");
			tints.Add($"{art.color.r}{art.color.g}{art.color.b}");
		}
		// Red, green and blue as digits: cyan, magenta, yellow, then back to white.
		Assert.Equal(new[] { "011", "101", "110", "111" }, tints);
	}

	[Fact]
	public void TouchingAnEnemyKnocksThePlayerAwayAndTakesHalfAHeart()
	{
		var player = Hero;
		// Walks left into the enemy at x -4.
		Do("hold A");
		StepUntil(() => player.hearts < 6);
		Do("step");
		Assert.True(Get<Rigidbody2D>("Player").velocity.x > 0);
		// Six hearts count halves, so five shows two full and one half.
		Assert.Equal(new[] { "fullHeart", "fullHeart", "halfHeart" }, new[] { player.heart1, player.heart2, player.heart3 }.Select(h => h.sprite.name));
		Assert.Contains("sound: Player 1", log.ToString());
		var alphas = new HashSet<float>();
		// A is still held, yet hearts stay at five while the visual flashes between alpha 0.3 and
		// 1.
		for (int i = 0; i < 45; i++)
		{
			Do("step");
			alphas.Add(Get<SpriteRenderer>("PlayerVisual").color.a);
		}
		Assert.Equal(5, player.hearts);
		Assert.Equal(new HashSet<float> { 0.3f, 1f }, alphas);
	}

	[Fact]
	public void HeartsShowHalfStepsAndTheLastOneRestartsTheLevel()
	{
		var player = Hero;
		// Four halves left; one more hit shows full, half, empty.
		player.hearts = 4;
		Do("hold A");
		StepUntil(() => player.hearts < 4);
		Assert.Equal(new[] { "fullHeart", "halfHeart", "emptyHeart" }, new[] { player.heart1, player.heart2, player.heart3 }.Select(h => h.sprite.name));
		Enter("Level-1");
		player = Hero;
		player.hearts = 1;
		StepUntil(() => player.hearts < 1);
		// The player is destroyed at the last heart; the next step reloads Level-1 with six
		// hearts.
		Assert.True(player == null);
		Do("step");
		Assert.Equal("Level-1", Scene);
		Assert.Equal(6, Hero.hearts);
	}

	[Fact]
	public void FallingBelowTheLevelLoadsItAgain()
	{
		var player = GameObject.Find("Player");
		// x 20 is past the ground's end at 18, so the player falls.
		player.transform.position = new Vector3(20, 0);
		StepUntil(() => player == null);
		Assert.Equal("Level-1", Scene);
		Assert.Equal("(0, 0.1)", GameObject.Find("Player").transform.position.ToString());
	}

	[Fact]
	public void PlatformSwingsAndCarriesThePlayer()
	{
		var platform = GameObject.Find("Platform").transform;
		var xs = new List<float>();
		// 320 steps, 6.4 seconds, cover a full swing.
		for (int i = 0; i < 320; i++)
		{
			Do("step");
			xs.Add(platform.position.x);
		}
		Assert.InRange(xs.Min(), 6.74f, 6.76f);
		Assert.InRange(xs.Max(), 9.24f, 9.26f);
		var player = Hero.transform;
		// Placed 0.7 above the platform, the player is parented to it after one step.
		player.position = platform.position + new Vector3(0, 0.7f);
		Do("step");
		Assert.Same(platform, player.parent);
		var offset = player.position.x - platform.position.x;
		Do("step 20");
		// The offset holds to three decimals while the platform moves, so the player rides along.
		Assert.Equal(offset, player.position.x - platform.position.x, 3);
	}

	[Fact]
	public void EnemiesTurnAtLedgesAndTheBallSpinsTheirWay()
	{
		var enemy = GameObject.Find("Enemy");
		// Just short of the ledge at 6, the enemy must turn back.
		enemy.transform.position = new Vector3(5.95f, -0.25f);
		Do("step 10");
		Assert.True(enemy.GetComponent<SpriteRenderer>().flipX);
		Assert.True(enemy.transform.position.x < 6);
		var fork = GameObject.Find("ForkEnemy");
		var ball = GameObject.Find("Ball");
		var spin = Spin(ball);
		Do("step");
		Assert.True(Spin(ball) < spin);
		// Near the ground's end at 18 the fork turns, and the ball's angle now grows instead of
		// falling.
		fork.transform.position = new Vector3(17.95f, -0.25f);
		Do("step 5");
		Assert.True(ball.GetComponent<SpriteRenderer>().flipX);
		spin = Spin(ball);
		Do("step");
		Assert.True(Spin(ball) > spin);
		Assert.True(fork.transform.position.x < 18);
	}

	[Fact]
	public void EachBulletTakesOneHPAndAKillLeavesASporeDrop()
	{
		var enemy = Get<basicEnemy>("Enemy");
		var at = enemy.transform;
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(3 - i, enemy.HP);
			// Each shot aims at the enemy's current x; the bullet is gone within 15 steps because
			// it hit.
			Do($"mouse {at.position.x} -0.2", "press Mouse0", "step 15");
			Assert.Empty(All("Bullet(Clone)"));
		}
		Assert.Equal(3, Regex.Matches(log.ToString(), "sound: Enemy 0").Count);
		Assert.True(enemy == null);
		// The drop appears where the enemy died.
		Assert.Equal(at.position, GameObject.Find("SporeDrop(Clone)").transform.position);
	}

	[Fact]
	public void WalkingUpToASporeDropCollectsIt()
	{
		// The prefab's player is unset, so the copy gets it here.
		var drop = UnityEngine.Object.Instantiate(Get<basicEnemy>("Enemy").sporeDrop);
		drop.GetComponent<SporeDrop>().player = GameObject.Find("Player");
		// Five steps standing at x 0 leave it; walking right brings the player past x 1.5, within
		// 0.5 of the drop.
		drop.transform.position = new Vector3(1.5f, -0.25f);
		Do("step 5");
		Assert.True(drop != null);
		Do("hold D", "step 25");
		Assert.True(drop == null);
		// Two: the starting NightSpore plus this one.
		Assert.Equal(2, MainControl.sporeCounts["NightSpore"]);
	}

	[Fact]
	public void ReachingTheGoalGivesAWaveSporeAndGoesBackToTheGarden()
	{
		var victory = Get<Image>("Victory");
		// One unit short of the goal at 17; ten steps of walking reach it.
		Hero.transform.position = new Vector3(16, 0.1f);
		Do("hold D", "step 10", "release D");
		Assert.True(victory.enabled);
		Assert.Equal(1, MainControl.sporeCounts["WaveSpore"]);
		Assert.Equal("plant", Scene);
		Do("step", "click SporeButton");
		Assert.True(Shown("WaveSpore(Clone)"));
	}
}
