// The start: it does Unity's part. It builds the game scene (scene 2) for the mission given on the
// command line, as the scene file would, and plays it on the stand-in loop.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Mission
{
	// What the last built scene holds, for the status line and the tests.
	public static PlayerController player;
	public static GameManager gameManager;
	public static GameObject[] levels;

	// dotnet run --project example -- MISSION [SECONDS]
	public static void Main(string[] args)
	{
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 60;
		Start(args.Length > 0 ? args[0] : "1");
		for (int frame = 0; frame * Engine.step < seconds && !Engine.quit; frame++)
		{
			if (frame % (int)Math.Round(1 / Engine.step) == 0) Console.WriteLine(Status());
			Engine.Frame();
		}
		Console.WriteLine(player.missionFailedMenu.activeSelf ? "mission failed" : gameManager.missionPassedMenu.activeSelf ? "mission passed" : "mission goes on");
	}

	// What the start page hands on, then scene 2 loads and its scripts start.
	public static void Start(string mission)
	{
		Engine.Reset();
		Engine.scenes[0] = () => { };
		Engine.scenes[2] = BuildGameScene;
		Shared.levelName = mission;
		Shared.playerHealth = 100;
		Application.LoadLevel(2);
		Engine.Frame();
		Engine.Frame();
	}

	static string Status()
	{
		var states = levels.SelectMany(l => l.GetComponentsInChildren<MonoBehaviour>()).Select(b =>
			b is Enemy e ? "Enemy " + e.activeState : b is Enemies s ? "Enemies " + s.activeState : b is PostEnemy p ? "PostEnemy " + p.activeState : null);
		return string.Format(CultureInfo.InvariantCulture, "{0,5:F1}s  health {1}  enemies left {2}  {3}", Time.time, player.currentHealth, Shared.Enemies, string.Join(", ", states.Where(s => s != null)));
	}

	public static void BuildGameScene()
	{
		var levelName = Add<Text>("LevelName");
		var passedMenu = Hidden("MissionPassedMenu");
		var playerObject = new GameObject("Player") { tag = "Player" };
		playerObject.AddComponent<CharacterController>();
		playerObject.AddComponent<AudioSource>();
		player = playerObject.AddComponent<PlayerController>();
		player.hitsound = new[] { new AudioClip { name = "hit" } };
		player.gun1 = new GameObject("Gun1");
		player.gun2 = new GameObject("Gun2");
		player.missionFailedMenu = Hidden("MissionFailedMenu");
		player.HealthBar = Add<Scrollbar>("HealthBar");
		player.healthText = Add<Text>("HealthText");
		player.damageImage = Add<Image>("DamageImage");
		player.damageImage.gameObject.SetActive(false);
		gameManager = Add<GameManager>("GameManager");
		gameManager.pauseMenu = Hidden("PauseMenu");
		gameManager.loadingImage = Hidden("LoadingImage");
		gameManager.missionPassedMenu = passedMenu;
		gameManager.GunScoop1 = new GameObject("GunScoop1");
		gameManager.GunScoop2 = new GameObject("GunScoop2");
		gameManager.LevelName = levelName;
		var levelManager = Add<LevelManager>("LevelManager");
		levelManager.level = levelName;
		levelManager.player = playerObject;
		levelManager.mission_passed_menu = passedMenu;
		levels = Enumerable.Range(1, 14).Select(n => Hidden("level" + n)).ToArray();
		for (int n = 1; n <= 14; n++) typeof(LevelManager).GetField("level" + n).SetValue(levelManager, levels[n - 1]);
		Add<EnemySpawner>("Enemies");
	}

	// An Enemy (kind 0), Enemies (1) or PostEnemy (2) soldier with what its script reads.
	public static GameObject Soldier(int kind, Transform parent, Vector3 position)
	{
		var soldier = new GameObject(new[] { "Enemy", "Enemies", "PostEnemy" }[kind]);
		soldier.transform.parent = parent;
		soldier.transform.position = position;
		soldier.AddComponent<NavMeshAgent>();
		soldier.AddComponent<CharacterController>();
		if (kind == 1)
		{
			soldier.AddComponent<Animation>();
			soldier.AddComponent<Enemies>();
			return soldier;
		}
		soldier.AddComponent<AudioSource>();
		soldier.AddComponent<Animator>().states = new[] { ("attack", "Fire"), ("run", "Run"), ("walk", "Walk") };
		var barrel = new GameObject("Gunbarel");
		barrel.transform.parent = soldier.transform;
		barrel.transform.localPosition = new Vector3(0, 1.5f, 0);
		var flash = new GameObject("flash");
		flash.transform.parent = barrel.transform;
		flash.AddComponent<MeshRenderer>();
		dynamic script = kind == 0 ? soldier.AddComponent<Enemy>() : soldier.AddComponent<PostEnemy>();
		script.fireSound = new AudioClip { name = "fire" };
		script.Gunbarel = barrel;
		script.flash = flash;
		return soldier;
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Hidden(string name)
	{
		var hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}
}

// Stands in for the soldiers that the scene file keeps in each level's group: once LevelManager has
// chosen the group and placed the player, it puts as many as the mission counts 8-14 units around him.
public class EnemySpawner : MonoBehaviour
{
	void Start()
	{
		var group = Mission.levels.FirstOrDefault(l => l.activeSelf);
		Vector3 spawn = Mission.player.transform.position;
		for (int i = 0; group != null && i < Shared.Enemies; i++)
		{
			double angle = 2 * Math.PI * i / Shared.Enemies;
			float distance = UnityEngine.Random.Range(8f, 14f);
			Mission.Soldier(i % 3, group.transform, new Vector3(spawn.x + distance * (float)Math.Cos(angle), 0, spawn.z + distance * (float)Math.Sin(angle)));
		}
	}
}
