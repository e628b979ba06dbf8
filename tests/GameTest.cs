/*
 * Shared helpers for the xUnit tests: Load runs one frame after loading so the scene's objects
 * have started, LoadFight sets the PlayerPrefs a fight scene reads, and RunUntil drives frames
 * until a condition holds. Parallel runs are off because every test works on the one static Engine
 * and its PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine and empty PlayerPrefs, with the start's scenes.
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset(3);
		Scenes.Register();
	}

	protected static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static string State(Animator animator)
	{
		return animator.GetCurrentAnimatorStateInfo(0).name;
	}

	// The fight against enemy `index`, once both fighters have started.
	protected static void LoadFight(int index)
	{
		PlayerPrefs.SetInt("IndexEnemy", index);
		PlayerPrefs.SetString("CurrentStageName", "Stage" + (index + 1));
		PlayerPrefs.SetInt("Reward", 100);
		Load("GamePlay");
		Engine.Run(0.2f);
	}

	protected static Controller Player { get { return GameManager.instance.player; } }
	protected static EnemyController Enemy { get { return GameManager.instance.enemy; } }

	protected static void RunUntil(Func<bool> done)
	{
		// At most 400 frames run, and the assert fails if the condition still isn't met by then.
		for (int i = 0; i < 400 && !done(); i++)
			Engine.Frame();
		Assert.True(done());
	}

	protected static void RunUntilEnemyAttacks()
	{
		RunUntil(() => State(Enemy.animator).StartsWith("Attack_"));
	}
}
