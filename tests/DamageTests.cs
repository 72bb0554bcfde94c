using UnityEngine;
using Xunit;

// The stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DamageTests
{
	[Fact]
	public void DamageMessagesKillTheEnemyOnce()
	{
		Shared.Enemies = 2;
		Mission.Start("0");
		// DamageManager comes with the soldier's script, through RequireComponent.
		var enemy = Mission.Soldier(1, null, new Vector3(50, 0, 0));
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
