/*
 * Checks the fight rules on loaded scenes: how a swipe reads as one of eight directions, how hits,
 * dodges, blocks and parries change HP, states and animations, how a perfect move opens bullet
 * time and stuns the enemy, and how HP below zero ends a fighter. Several tests stop the enemy's
 * coroutines right after LoadFight so that only the hits the test deals land, then move time on
 * with Engine.Frame and Engine.Run.
 */
using System;
using UnityEngine;
using Xunit;
using Direction = TouchHandle.DirectionTouch;

// The rules that the fight rests on.
public class FightRuleTests : GameTest
{
	[Fact]
	public void ASwipeGivesOneOfEightDirectionsOrNullWhenShort()
	{
		Vector3 from = new Vector3(100, 100, 0);
		int calls = 0;
		TouchHandle.FunctionHandle count = direction => calls++;
		Assert.Equal(Direction.Right, TouchHandle.GetTouchDirection(from, from + new Vector3(50, 0, 0), 10, count));
		Assert.Equal(Direction.Left, TouchHandle.GetTouchDirection(from, from + new Vector3(-50, 0, 0), 10, count));
		// A sideways part of 5 against 50 upward still reads as straight Up, not a diagonal.
		Assert.Equal(Direction.Up, TouchHandle.GetTouchDirection(from, from + new Vector3(5, 50, 0), 10, count));
		Assert.Equal(Direction.Down, TouchHandle.GetTouchDirection(from, from + new Vector3(5, -50, 0), 10, count));
		Assert.Equal(Direction.Up_Right, TouchHandle.GetTouchDirection(from, from + new Vector3(50, 50, 0), 10, count));
		Assert.Equal(Direction.Up_Left, TouchHandle.GetTouchDirection(from, from + new Vector3(-50, 50, 0), 10, count));
		Assert.Equal(Direction.Down_Right, TouchHandle.GetTouchDirection(from, from + new Vector3(50, -50, 0), 10, count));
		Assert.Equal(Direction.Down_Left, TouchHandle.GetTouchDirection(from, from + new Vector3(-50, -50, 0), 10, count));
		Assert.Equal(8, calls);
		// The move (5, 5) is about 7.07 long, under the threshold of 10, so it gives Null and the
		// callback count stays at 8.
		Assert.Equal(Direction.Null, TouchHandle.GetTouchDirection(from, from + new Vector3(5, 5, 0), 10, count));
		Assert.Equal(8, calls);
	}

	[Fact]
	public void ThePlayerTakesHitsDodgesFromTheSafeSideAndBlocksWithPoints()
	{
		LoadFight(0);
		Enemy.StopAllCoroutines();
		Player.amountPerfectBlock = 10;
		Animator animator = Player.GetComponent<Animator>();
		Status status = Player.equipment.status;
		// A 12-point hit costs 9 HP (80 to 71 below) and a 2-point hit still costs 1 (81 to 80).
		Player.GetDamage(Direction.Right, 12);
		Assert.Equal(81, status.currentHp);
		Player.GetDamage(Direction.Right, 2);
		Assert.Equal(80, status.currentHp);
		// During the left dodge a hit from the Left misses entirely, while the Up_Right hit after
		// it lands in full.
		animator.Play("EvedeLeft", 0, 0);
		Player.GetDamage(Direction.Left, 12);
		Assert.Equal(80, status.currentHp);
		Player.GetDamage(Direction.Up_Right, 12);
		Assert.Equal(71, status.currentHp);
		for (int i = 0; i < 3; i++)
		{
			animator.Play("BlockLoop", 0, 0);
			Player.GetDamage(Direction.Up, 12);
		}
		// Three blocked 12-point hits together cost 9 HP, 71 to 62, which one open hit costs
		// alone, and leave no block points.
		Assert.Equal(0, status.block);
		Assert.Equal(62, status.currentHp);
	}

	[Fact]
	public void PerfectDodgeBlockAndParryStunTheEnemyInBulletTime()
	{
		// Three dodges, two blocks or two parries in a row each count as a perfect move, and each
		// case runs in a freshly loaded fight.
		Action<Animator>[] perfect = {
			animator => { for (int i = 0; i < 3; i++) { animator.Play("EvedeLeft", 0, 0); Player.GetDamage(Direction.Left, 12); } },
			animator => { for (int i = 0; i < 2; i++) { animator.Play("BlockLoop", 0, 0); Player.GetDamage(Direction.Left, 5); } },
			animator => { for (int i = 0; i < 2; i++) { Enemy.isBrakeAction = true; Enemy.directionAttack = Direction.Down; Player.directionAttack = Direction.Up; Player.GetComponent<SendMessageWithAnimation>().PlayerBrakeAction(); } },
		};
		foreach (Action<Animator> action in perfect)
		{
			LoadFight(0);
			Enemy.StopAllCoroutines();
			action(Player.GetComponent<Animator>());
			Engine.Frame();
			Assert.Equal(0.1f, GameManager.instance.scaleTimeInGame);
			Assert.True(Player.isBrakeAction);
			Assert.Equal(StatusState.Brake, Enemy.status);
			// After 2.1 s of Engine.Run the time scale is back to 1 and the enemy is stunned, and
			// 3 s more bring it back to Normal.
			Engine.Run(2.1f);
			Assert.Equal(1, GameManager.instance.scaleTimeInGame);
			Assert.False(Player.isBrakeAction);
			Assert.Equal(StatusState.Stunt, Enemy.status);
			Engine.Run(3);
			Assert.Equal(StatusState.Normal, Enemy.status);
		}
	}

	[Fact]
	public void AParryCancelsTheEnemysHit()
	{
		LoadFight(0);
		Direction[] enemy = { Direction.Down, Direction.Up, Direction.Left, Direction.Right, Direction.Down_Left, Direction.Up_Right, Direction.Down_Right, Direction.Up_Left };
		Direction[] player = { Direction.Up, Direction.Down, Direction.Left, Direction.Right, Direction.Up_Left, Direction.Down_Right, Direction.Up_Right, Direction.Down_Left };
		SendMessageWithAnimation messages = Player.GetComponent<SendMessageWithAnimation>();
		for (int i = 0; i < enemy.Length; i++)
			Assert.True(messages.IsParry(player[i], enemy[i]));
		Assert.False(messages.IsParry(Direction.Up, Direction.Up));
		RunUntil(() => Enemy.isBrakeAction);
		// Picks the player direction paired with the enemy's current attack, so this swing always
		// parries.
		Player.directionAttack = player[Array.IndexOf(enemy, Enemy.directionAttack)];
		AnimationDirection.Instance.PlayAttackAnimation(Player.GetComponent<Animator>(), Player.directionAttack);
		Engine.Run(2);
		// The player is left at 90 HP, while the enemy drops from 30 to 22.
		Assert.Equal(90, Player.equipment.status.currentHp);
		Assert.Equal(22, Enemy.stat.currentHp);
	}

	[Fact]
	public void TheEnemyBlocksWhenIdleAndTakesDamageWhenAttackingOrStunned()
	{
		LoadFight(1);
		Enemy.StopAllCoroutines();
		Player.directionAttack = Direction.Right;
		// An idle enemy blocks, keeping its HP at 60, and the hit bounces back, putting the player
		// in Reflect_Right and TakeDamage.
		Enemy.GetDamage(Direction.Right, 10);
		Assert.Equal(StatusState.Block, Enemy.status);
		Assert.Equal(60, Enemy.stat.currentHp);
		Assert.Equal("BlockDamage", State(Enemy.animator));
		Assert.Equal("Reflect_Right", State(Player.GetComponent<Animator>()));
		Assert.Equal(StatusState.TakeDamage, Player.statusState);
		Enemy.status = StatusState.Normal;
		Enemy.animator.Play("Attack_Up", 0, 0);
		// While the enemy attacks, a 10-point hit costs 6 and a 1-point hit still costs 1, and
		// once it is stunned 10 points cost 9.
		Enemy.GetDamage(Direction.Right, 10);
		Assert.Equal(54, Enemy.stat.currentHp);
		Enemy.GetDamage(Direction.Right, 1);
		Assert.Equal(53, Enemy.stat.currentHp);
		Enemy.status = StatusState.Stunt;
		Enemy.GetDamage(Direction.Right, 10);
		Assert.Equal(44, Enemy.stat.currentHp);
		Assert.Equal("Damage_Right", State(Enemy.animator));
	}

	[Fact]
	public void AFighterAtNoHPDiesAndStops()
	{
		LoadFight(0);
		// Both fighters are dead after 3 s, and the player's HP is raised back to 0.
		Player.equipment.status.currentHp = -5;
		Enemy.stat.currentHp = -3;
		Engine.Run(3);
		Assert.Equal("Dead", State(Player.GetComponent<Animator>()));
		Assert.Equal("Dead", State(Enemy.animator));
		Assert.Equal(0, Player.equipment.status.currentHp);
		Assert.Equal(StatusState.Dead, Enemy.status);
	}
}
