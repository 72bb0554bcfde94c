using UnityEngine;
using Xunit;

// The stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DamageTests
{
	[Fact]
	public void DamageMessagesKillTheEnemyOnce()
	{
		Engine.Reset();
		Shared.Enemies = 2;
		new GameObject("player") { tag = "Player" };
		var enemy = new GameObject("enemy");
		enemy.transform.position = new Vector3(50, 0, 0);
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<Animation>();
		enemy.AddComponent<Enemies>();
		var damage = enemy.GetComponent<DamageManager>();
		enemy.SendMessage("Damage", 60f);
		Engine.Frame();
		Assert.Equal(2, Shared.Enemies);
		enemy.SendMessage("Damage", 60f);
		Engine.Frame();
		Assert.Equal(1, Shared.Enemies);
		Assert.False(enemy);
		enemy.SendMessage("Damage", 60f);
		Engine.Frame();
		Assert.Equal(1, Shared.Enemies);
	}
}
