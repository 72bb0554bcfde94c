/*
 * Starts missions by name through Mission.Start and checks the results. It covers player
 * placement, which level object is active, the Shared.Enemies counter, the health display, and the
 * failed and passed menus with Time.timeScale. It also drives the game manager's pause, resume,
 * next, restart and exit, stepping frames so scene loads take effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Through the example's game scene, as the start page loads it.
public class MissionTests
{
	[Fact]
	public void MissionSetUpPlacesThePlayerAndTurnsOnItsLevelOnly()
	{
		Mission.Start("3");
		var player = Mission.player.transform;
		// Tuples compare the exact position in one assertion.
		Assert.Equal((185.6f, 1.48f, 418.2f), (player.position.x, player.position.y, player.position.z));
		// Only the y component of the rotation is compared, to four decimal places.
		Assert.Equal(Quaternion.Euler(0, 60, 0).y, player.rotation.y, 4);
		Assert.Equal(new[] { "level3" }, Mission.levels.Where(l => l.activeSelf).Select(l => l.name));
		Assert.Equal("3", Mission.gameManager.LevelName.text);
		// Mission "3" sets the enemy counter to 5.
		Assert.Equal(5, Shared.Enemies);

		// Mission "15" leaves the preset count of 7 untouched, keeps the player at the origin and
		// turns on no level.
		Shared.Enemies = 7;
		Mission.Start("15");
		Assert.Equal(0, Mission.player.transform.position.sqrMagnitude);
		Assert.DoesNotContain(Mission.levels, l => l.activeSelf);
		Assert.Equal(7, Shared.Enemies);
	}

	[Fact]
	public void LeftAloneThePlayerIsShotDownAndTheMissionFails()
	{
		Mission.Start("3");
		var player = Mission.player;
		// The 1000-frame cap ends the loop even if the failed menu never shows.
		for (int frame = 0; frame < 1000 && !player.missionFailedMenu.activeSelf; frame++)
		{
			Engine.Frame();
			// Each hit must keep health a multiple of 10; the text is checked only after the first
			// hit.
			Assert.Equal(0, player.currentHealth % 10);
			Assert.Equal(player.currentHealth / 100, player.HealthBar.size, 4);
			if (player.currentHealth < 100) Assert.Equal(player.currentHealth.ToString(), player.healthText.text);
		}
		Assert.True(player.missionFailedMenu.activeSelf);
		Assert.Equal(0, player.currentHealth);
		// On failure both guns are hidden and time is stopped.
		Assert.False(player.gun1.activeSelf || player.gun2.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void KillingEveryEnemyPassesTheMissionTwoSecondsLater()
	{
		Mission.Start("3");
		// Sending 100 damage to each DamageManager under levels[2] is what empties the level.
		foreach (var enemy in Mission.levels[2].GetComponentsInChildren<DamageManager>())
			enemy.gameObject.SendMessage("Damage", 100f);
		Engine.Frame();
		Assert.Equal(0, Shared.Enemies);
		Assert.Empty(Mission.levels[2].GetComponentsInChildren<DamageManager>());
		// At 1.9 s nothing has happened yet; another 0.2 s crosses the two-second mark, showing
		// the menu and setting the Level4 pref to 1.
		Engine.Run(1.9f);
		Assert.False(Mission.gameManager.missionPassedMenu.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Level4"));
		Engine.Run(0.2f);
		Assert.True(Mission.gameManager.missionPassedMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
	}

	[Fact]
	public void GameManagerPausesResumesAndLoadsTheScenes()
	{
		Mission.Start("3");
		var menus = Mission.gameManager;
		menus.click_on_pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(menus.pauseMenu.activeSelf);
		Assert.False(menus.GunScoop1.activeSelf || menus.GunScoop2.activeSelf);
		menus.click_on_Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.False(menus.pauseMenu.activeSelf);
		Assert.True(menus.GunScoop1.activeSelf && menus.GunScoop2.activeSelf);

		// Two frames let the next scene load; the old manager then compares false as destroyed,
		// and level "4" is active.
		menus.Click_On_Next_mision();
		Engine.Frame();
		Engine.Frame();
		Assert.False(menus);
		Assert.Equal("4", Mission.gameManager.LevelName.text);
		Assert.True(Mission.levels[3].activeSelf);

		menus = Mission.gameManager;
		// Restart reloads the same level "4" with a new manager instance.
		menus.click_on_Restart();
		Engine.Frame();
		Engine.Frame();
		Assert.NotSame(menus, Mission.gameManager);
		Assert.Equal("4", Mission.gameManager.LevelName.text);

		// Exit loads scene index 0, which has no game manager.
		Mission.gameManager.click_on_Exit();
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Mission.gameManager);
	}

	[Fact]
	public void TheDamageImageShowsForTheFrameAfterAHitOnly()
	{
		Mission.Start("15");
		var player = Mission.player;
		// The damage image is on for the frame after the hit and off the frame after that.
		player.TakeDamage(10);
		Engine.Frame();
		Assert.True(player.damageImage.gameObject.activeSelf);
		Engine.Frame();
		Assert.False(player.damageImage.gameObject.activeSelf);
	}
}
