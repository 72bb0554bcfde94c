/*
 * Tests the three soldier kinds' state machines (Enemy, Enemies, PostEnemy). Each test spawns one
 * soldier a set distance along x from a player at the origin. It then steps the engine one frame
 * at a time or for a span of seconds, and asserts the active state, the player's health, agent
 * speed or the playing animation. WallBeforeBarrel drops a collider on the line between soldier
 * and player, so tests can block that line and then clear it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each soldier is built as the example's scene builds it, beside a player at the origin.
public class EnemyTests
{
	/// <summary>
	/// Sets Shared.Enemies to 1 and starts mission "0" before spawning, so each soldier is made
	/// after a fresh start; kind picks the soldier type.
	/// </summary>
	static GameObject SoldierBesidePlayer(int kind, float distance)
	{
		Shared.Enemies = 1;
		Mission.Start("0");
		return Mission.Soldier(kind, null, new Vector3(distance, 0, 0));
	}

	// A collider halfway between the barrel and the player at the origin blocks the soldier's line.
	static GameObject WallBeforeBarrel(GameObject soldier)
	{
		var wall = new GameObject("wall");
		wall.AddComponent<Collider>();
		// Midpoint of the raised barrel point and the origin: a soldier at (18, 0, 0) gives a wall
		// at (9, 0.75, 0).
		wall.transform.position = (soldier.transform.position + new Vector3(0, 1.5f, 0)) * 0.5f;
		return wall;
	}

	[Fact]
	public void EnemyChasesAttacksShootsInFireAndGoesBackToPatrol()
	{
		var soldier = SoldierBesidePlayer(0, 18);
		var enemy = soldier.GetComponent<Enemy>();
		var animator = soldier.GetComponent<Animator>();
		var table = animator.states;
		// With an empty state table the animator never reaches "Fire", so the approach deals no
		// damage and health still reads 100; the table is put back before the shooting checks.
		animator.states = new (string, string)[0];
		Engine.Frame();
		Assert.Equal(Enemy.ENEMY_STATE.CHASE, enemy.activeState);
		// From 18 units, 1.2 s must be enough to close within 13 units and switch to attack.
		Engine.Run(1.2f);
		Assert.Equal(Enemy.ENEMY_STATE.ATTACK, enemy.activeState);
		Assert.True(Vector3.Distance(soldier.transform.position, Vector3.zero) <= 13);
		Assert.Equal(100, Mission.player.currentHealth);

		// In "Fire" shots take 10 each, one per fireRate (0.5 s) at the most.
		animator.states = table;
		Engine.Frame();
		Assert.Equal(90, Mission.player.currentHealth);
		Engine.Run(2);
		// Two more seconds bring health from 90 to 60, three more hits of 10.
		Assert.Equal(60, Mission.player.currentHealth);

		var wall = WallBeforeBarrel(soldier);
		Engine.Frame();
		Assert.Equal(Enemy.ENEMY_STATE.CHASE, enemy.activeState);
		// Blocking the line drops the soldier back to chase and moves attckDistance into 7–10.
		Assert.InRange(enemy.attckDistance, 7, 10);
		Object.Destroy(wall);
		Engine.Run(2);
		Assert.Equal(Enemy.ENEMY_STATE.ATTACK, enemy.activeState);

		// Forty units away is out of reach, so the soldier patrols and must move more than 0.5
		// units in the next second.
		Mission.player.transform.position = soldier.transform.position + new Vector3(-40, 0, 0);
		Engine.Frame();
		Assert.Equal(Enemy.ENEMY_STATE.PATROL, enemy.activeState);
		var start = soldier.transform.position;
		Engine.Run(1);
		Assert.True(Vector3.Distance(start, soldier.transform.position) > 0.5f);
	}

	[Fact]
	public void EnemiesPatrolsChasesAndAttacksWithItsPoses()
	{
		// At 30 units the soldier patrols at speed 1 playing WalkIdle; a player at 5 units
		// switches it to chase at speed 5 playing RunForward.
		var soldier = SoldierBesidePlayer(1, 30);
		var enemies = soldier.GetComponent<Enemies>();
		var agent = soldier.GetComponent<NavMeshAgent>();
		var animation = soldier.GetComponent<Animation>();
		Engine.Frame();
		Assert.Equal(Enemies.ENEMY_STATE.PATROL, enemies.activeState);
		Assert.True(animation.IsPlaying("WalkIdle"));
		Assert.Equal(1, agent.speed);

		Mission.player.transform.position = soldier.transform.position + new Vector3(5, 0, 0);
		Engine.Frame();
		Assert.Equal(Enemies.ENEMY_STATE.CHASE, enemies.activeState);
		Assert.True(animation.IsPlaying("RunForward"));
		Assert.Equal(5, agent.speed);
		// Attack may not start on any one frame, so 100 frames are sampled and ATTACK must appear
		// among them.
		Assert.Contains(Enumerable.Range(0, 100).Select(_ => { Engine.Frame(); return enemies.activeState; }), s => s == Enemies.ENEMY_STATE.ATTACK);
	}

	[Fact]
	public void PostEnemyAttacksInRangeAndPatrolsOnceThePlayerIsGone()
	{
		// At 10 units the post soldier is already attacking, and has landed hits, within a second.
		var soldier = SoldierBesidePlayer(2, 10);
		var post = soldier.GetComponent<PostEnemy>();
		Engine.Run(1);
		Assert.Equal(PostEnemy.ENEMY_STATE.ATTACK, post.activeState);
		Assert.True(Mission.player.currentHealth < 100);

		// A blocked line sets attckDistance to 51-55, beyond chaseDistance: attack holds out to it.
		var wall = WallBeforeBarrel(soldier);
		Engine.Frame();
		Assert.InRange(post.attckDistance, 51, 55);
		Object.Destroy(wall);
		Mission.player.transform.position = new Vector3(40, 0, 0);
		Engine.Run(1);
		Assert.Equal(PostEnemy.ENEMY_STATE.ATTACK, post.activeState);

		// Eighty units is past the stretched attckDistance, so the soldier gives up and patrols.
		Mission.player.transform.position = new Vector3(80, 0, 0);
		Engine.Run(1);
		Assert.Equal(PostEnemy.ENEMY_STATE.PATROL, post.activeState);
	}
}
