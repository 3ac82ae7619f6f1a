/*
 * Drives the example game's scene frame by frame under xUnit and checks shooting, waves and
 * levels, pickups, the high score, each zombie type, the doors and player movement. xUnit makes a
 * new GameTests for every test, so the constructor clears the saved preferences, rebuilds the
 * scene with Game.Build and runs one frame before each test. Time moves only through Host.Frame
 * and Host.Run, at 60 frames a second, and RunUntil waits on a condition with a frame limit. The
 * scene, the preferences file and Console.Error are shared across the process, so parallel test
 * runs are turned off. Damage reaching the player is summed by the Hurt component added in the
 * constructor.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Records the Damage that the zombies send to the player.
public class Hurt : MonoBehaviour
{
	/// <summary>
	/// Sum of every Damage call. It starts at 0 in each test because a new Hurt is added each time.
	/// </summary>
	public float taken;
	void Damage(float damage) { taken += damage; }
}

public class GameTests
{
	/// <summary>
	/// The spawn component that Game.Build returns. Tests read and set its level, money and
	/// hitpoints, and take its prefabs and pickups.
	/// </summary>
	readonly spawn spawner;
	readonly Hurt player;

	// The example's scene after its first frame, with no saved high score.
	public GameTests()
	{
		// Runs before Game.Build, so no high score from an earlier test is read back. File.Delete
		// does nothing when the file is absent.
		File.Delete(PlayerPrefs.path);
		spawner = Game.Build();
		// Added before the first frame so that no damage sent to playerController is missed.
		player = GameObject.Find("playerController").AddComponent<Hurt>();
		Host.Frame();
	}

	static GameObject Spawn(GameObject prefab, float x, float y, float z) { return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity); }

	static bool RunUntil(Func<bool> done, int frames = 3000)
	{
		// done is checked before each frame, so nothing runs if it already holds. The default 3000
		// frames is 50 s.
		for (int i = 0; i < frames && !done(); i++) Host.Frame();
		// A final false means the limit ran out, and the caller's Assert.True fails.
		return done();
	}

	/// <summary>
	/// Counts colliders, not objects: only tagged objects that have a collider within 1000 units of
	/// the origin are counted.
	/// </summary>
	static int Count(string tag) { return Physics.OverlapSphere(Vector3.zero, 1000).Count(c => c.gameObject.tag == tag); }

	// The last board leaves its rest position once the zombie has released the others to physics.
	static void BreaksIn(string lastBoard, Vector3 rest, params string[] released)
	{
		// The == here is the Vector3 tolerance compare, so any movement above 1e-5 counts as
		// leaving rest.
		Assert.True(RunUntil(() => GameObject.Find(lastBoard).transform.position != rest));
		Assert.True(released.All(board => GameObject.Find(board).GetComponent<Rigidbody>().useGravity));
	}

	// The first hit comes 1 s after reaching the player, the next 2.9 s later.
	void HitsThePlayerEvery2_9Seconds(float damage)
	{
		Assert.True(RunUntil(() => player.taken > 0));
		Assert.Equal(damage, player.taken);
		// 170 frames, about 2.83 s after the first hit, is too soon for a second hit. Six more
		// frames, 176 in all or about 2.93 s, must bring it, so the gap of 2.9 s (174 frames)
		// falls in that window.
		Host.Run(170);
		Assert.Equal(damage, player.taken);
		Host.Run(6);
		Assert.Equal(2 * damage, player.taken);
	}

	// Fires at the target and waits until the ball (500 / 60 units a second) is there.
	static void Shoot(GameObject target)
	{
		Game.Fire(target);
		// At 500 / 60 units a second, one unit takes 60 / (500 / 60) = 7.2 frames, and 10 frames
		// are added as a margin. For example, a target 20 units away gives 10 + 144 = 154 frames;
		// the cast truncates.
		Host.Run(10 + (int)(Vector3.Distance(GameObject.Find("playerController").transform.position, target.transform.position) * 7.2f));
	}

	// The game's log while it runs.
	static string Log(Action run)
	{
		var log = new StringWriter();
		TextWriter error = Console.Error;
		// The game's messages are read from Console.Error, so the writer is swapped for the
		// duration of run.
		Console.SetError(log);
		try
		{
			run();
		}
		finally
		{
			// Runs even if run throws, so later tests still write to the real error stream.
			Console.SetError(error);
		}
		return log.ToString();
	}

	[Fact]
	public void ReleasingTheMouseButtonShootsABallAtTheGun()
	{
		GameObject gun = GameObject.Find("gun");
		// Holding the button must not fire; only the release frame creates a ball.
		Input.SetMouseButton(0, true);
		Host.Frame();
		Assert.Equal(0, Count("Ball"));
		Input.SetMouseButton(0, false);
		Host.Frame();
		Assert.True(GameObject.Find("ball(Clone)").transform.position == gun.transform.position);

		// Calling ShootBall directly adds a second ball and starts the gun's sound.
		gun.GetComponent<BallShoot>().ShootBall();
		Assert.Equal(2, Count("Ball"));
		Assert.True(gun.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheBallFliesAlongItsBackAndIsRemovedAfter300Frames()
	{
		Rigidbody ball = UnityEngine.Object.Instantiate(GameObject.Find("gun").GetComponent<BallShoot>().rigid, new Vector3(0, 50, 0), Quaternion.identity);
		Host.Frame();
		// The clone has an identity rotation, so this velocity runs along -z, opposite to forward.
		Assert.True(ball.velocity == new Vector3(0, 0, -500f / 60));
		// One frame plus 298 is 299 frames, and the ball must still exist; the next frame, the
		// 300th, removes it.
		Host.Run(298);
		Assert.NotNull(GameObject.Find("ball(Clone)"));
		Host.Frame();
		Assert.Null(GameObject.Find("ball(Clone)"));
	}

	[Fact]
	public void ShootingTheStartCubeStartsLevelOne()
	{
		// With level 0, 200 idle frames must spawn nothing until the start cube is hit.
		Host.Run(200);
		Assert.Equal(0, spawner.level);
		Assert.Equal(0, Count("zombie2"));

		Shoot(GameObject.Find("startcube"));
		Assert.Equal(1, spawner.level);
		Assert.Null(GameObject.Find("menu1"));
		Assert.Null(GameObject.Find("startcube"));
	}

	[Fact]
	public void AWaveSpawnsAZombieEvery100FramesAndTheLevelRises4SecondsAfterIt()
	{
		spawner.level = 1;
		// With the constructor's frame, 98 more make 99 and the 99th here makes 100, when the
		// first zombie appears.
		Host.Run(98);
		Assert.Equal(0, Count("zombie2"));
		Host.Frame();
		Assert.Equal(1, Count("zombie2"));
		Host.Run(400);
		Assert.Equal(4, Count("zombie2"));

		// DestroyImmediate removes the zombies at once, so the wave counts as cleared on the next
		// frame.
		foreach (Collider zombie in Physics.OverlapSphere(Vector3.zero, 1000).Where(c => c.gameObject.tag == "zombie2"))
			UnityEngine.Object.DestroyImmediate(zombie.gameObject);
		// 240 frames is exactly 4 s; the level must not rise before then but must rise within 2
		// more frames.
		Host.Run(240);
		Assert.Equal(1, spawner.level);
		Host.Run(2);
		Assert.Equal(2, spawner.level);
		Assert.Equal("2", spawner.text1.text);
		Assert.True(spawner.levelup.isPlaying);
		Assert.Equal(100, spawner.hitpoints);
		Assert.Equal("$100", spawner.moneytext.text);
		Host.Run(600);
		Assert.Equal(5, Count("zombie2"));
	}

	[Fact]
	public void MoneyAndLevelsUnlockThePickups()
	{
		// 2001 is above the smg's threshold but not the shotgun's, so only the smg appears after
		// one frame.
		spawner.money = 2001;
		Host.Frame();
		Assert.NotNull(GameObject.Find("smg"));
		Assert.Null(GameObject.Find("shotty"));
		// shotty and akimbo need 5001 with level 2, while MGun and nuk wait for level 6.
		spawner.money = 5001;
		spawner.level = 2;
		Host.Run(100);
		Assert.NotNull(GameObject.Find("shotty"));
		Assert.NotNull(GameObject.Find("akimbo"));
		Assert.Null(GameObject.Find("MGun"));
		Assert.Null(GameObject.Find("nuk"));

		spawner.level = 6;
		Host.Run(100);
		Assert.NotNull(GameObject.Find("MGun"));
		Assert.NotNull(GameObject.Find("nuk"));
		Assert.Equal(5501, spawner.money);
	}

	[Fact]
	public void ANewHighScoreIsShownSavedAndReadBackOnTheNextRun()
	{
		spawner.level = 3;
		Host.Frame();
		Assert.Equal("High Score: Level 3", GameObject.Find("scoretext").GetComponent<TextMesh>().text);

		// A second build reads the saved value back. The constructor cleared the preferences, so 3
		// can only come from the save above.
		spawn next = Game.Build();
		Host.Frame();
		Assert.Equal(3, next.highScore);
	}

	[Fact]
	public void ZombieControlPunchesTheBoardsOffThenHurtsThePlayerAndDiesAfterSixHits()
	{
		// A hand-built zombie placed next to the wood1 to wood4 barricade, with only the
		// components ZombieControl uses.
		GameObject zombie = new GameObject("zombie");
		zombie.transform.position = new Vector3(12.8f, 0, -14);
		zombie.AddComponent<SphereCollider>().radius = 1;
		zombie.AddComponent<NavMeshAgent>();
		zombie.AddComponent<Animator>();
		zombie.AddComponent<ZombieControl>().waypoint1 = GameObject.Find("waypoint1");

		// In this case the boards are removed rather than released, so wood4 and wood1 must both
		// be gone.
		Assert.True(RunUntil(() => GameObject.Find("wood4") == null));
		Assert.Null(GameObject.Find("wood1"));
		// Waiting for more than 10 skips the first hit, so that the next frame can show 10 more
		// damage every frame.
		Assert.True(RunUntil(() => player.taken > 10));
		float taken = player.taken;
		Host.Frame();
		Assert.Equal(taken + 10, player.taken);

		// Six hits kill it. After that its collider is off and the next frame adds no damage.
		for (int shot = 0; shot < 6; shot++) Shoot(zombie);
		Assert.Equal(200, spawner.money);
		Assert.False(zombie.GetComponent<Collider>().enabled);
		taken = player.taken;
		Host.Frame();
		Assert.Equal(taken, player.taken);
	}

	[Fact]
	public void ZombieControl1BreaksTheWood8BarricadeHurtsThePlayerAndPaysForHitsAndTheKill()
	{
		GameObject zombie = Spawn(spawner.zombie2, 38, 0, 12.82f);
		BreaksIn("wood8", new Vector3(34.9f, 2.54f, 12.82f), "wood5", "wood6", "wood7");
		HitsThePlayerEvery2_9Seconds(200);

		// The money starts at 100 and each hit pays 10, so one non-lethal hit gives 110. The kill
		// then adds 10 + 200, giving 320.
		Shoot(zombie);
		Assert.Equal(110, spawner.money);
		Assert.True(zombie.GetComponent<Collider>().enabled);
		Shoot(zombie);
		Assert.Equal(320, spawner.money);
		Assert.False(zombie.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void AHeadshotCostsThreeTimesTheDamageAndAHeadshotKillExplodes()
	{
		// Punching the wood8 barricade, it stands still.
		GameObject zombie = Spawn(spawner.zombie2, 34.9f, 0, 9);
		// Single gives the zombie's only child, its head, and throws if there is not exactly one.
		GameObject head = zombie.transform.Cast<Transform>().Single().gameObject;
		Host.Frame();
		// Set after the first frame so the zombie's own setup cannot overwrite it. A headshot
		// takes 100 - 40 = 60, three times a body hit of 20.
		zombie.GetComponent<ZombieControl1>().hitpoints = 100;
		Shoot(head);
		Assert.Equal(40, zombie.GetComponent<ZombieControl1>().hitpoints);

		Shoot(head);
		Assert.Null(GameObject.Find("zombie2(Clone)"));
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Assert.Equal(100 + 10 + 10 + 150 + 200, spawner.money);
	}

	[Fact]
	public void ZombieControl2HurtsThePlayerEveryFrameAndPaysForTheKill()
	{
		GameObject zombie = Spawn(spawner.zombie, 10, 0, 6);
		// RunUntil stops on the first frame with damage; one more frame then gives 20, 10 for each
		// frame in contact.
		Assert.True(RunUntil(() => player.taken > 0));
		Host.Frame();
		Assert.Equal(20, player.taken);
		Assert.Equal(20, zombie.GetComponent<ZombieControl2>().hitpoints);

		Shoot(zombie);
		Shoot(zombie);
		Assert.Equal(200, spawner.money);
		Assert.False(zombie.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void ZombieControl3ReleasesTheWood4BarricadeHurtsThePlayerAndPaysForTheKill()
	{
		GameObject zombie = Spawn(spawner.zombie3, 12.3f, 0, -13);
		BreaksIn("wood4", new Vector3(12.8f, 3, -10.4f), "wood1", "wood2", "wood3");
		HitsThePlayerEvery2_9Seconds(200);

		Shoot(zombie);
		Shoot(zombie);
		Assert.Equal(100 + 10 + 10 + 100, spawner.money);
		Assert.False(zombie.GetComponent<Collider>().enabled);

		// The corpse is removed 5 s later, and a zombie killed by a headshot at once.
		GameObject second = Spawn(spawner.zombie3, 10, 0, 12);
		// The 300 frames (5 s) let the first corpse be removed before the second zombie is killed
		// by a headshot. The log must hold no MissingReferenceException, which Unity code gives
		// when it reaches a destroyed object.
		string log = Log(() => { Host.Run(300); Shoot(second.transform.Cast<Transform>().Single().gameObject); });
		Assert.Null(GameObject.Find("zombie3(Clone)"));
		Assert.Equal(220 + 10 + 200, spawner.money);
		Assert.DoesNotContain("MissingReferenceException", log);
	}

	[Fact]
	public void TheBossHitsThePlayerFor700AndIsRemoved3SecondsAfterDying()
	{
		GameObject boss = Spawn(spawner.zombie4, 10, 0, 0);
		HitsThePlayerEvery2_9Seconds(700);

		// 20 hitpoints makes two hits enough. The first leaves the money at 100, and the kill adds
		// 1000.
		boss.GetComponent<bosscript>().hitpoints = 20;
		Shoot(boss);
		Assert.Equal(100, spawner.money);
		Shoot(boss);
		Assert.Equal(1100, spawner.money);
		Assert.NotNull(GameObject.Find("zombie4(Clone)"));
		// 180 frames is the 3 s the dead boss stays before it is removed.
		Host.Run(180);
		Assert.Null(GameObject.Find("zombie4(Clone)"));
	}

	[Fact]
	public void WithEnoughMoneyAHitOnTheSmgBuysIt()
	{
		GameObject smg = spawner.smg;
		smg.SetActive(true);
		// 1999 is one short of the price, so the hit only takes the pickup's hitpoints to 80 and
		// the pistol stays.
		spawner.money = 1999;
		Shoot(smg);
		Assert.Equal(1999, spawner.money);
		Assert.Equal(80, smg.GetComponent<SMG>().hitpoints);
		Assert.True(GameObject.Find("gun").activeSelf);

		// At exactly 2000 the smg is bought: money drops to 0, weapon5 is shown and the pistol is
		// hidden.
		spawner.money = 2000;
		Shoot(smg);
		Assert.Equal(0, spawner.money);
		Assert.True(GameObject.Find("weapon5").activeInHierarchy);
		Assert.Null(GameObject.Find("gun"));
	}

	[Fact]
	public void AHitOnTheAkimboPickupSelectsWeapon8()
	{
		spawner.akimbo.SetActive(true);
		Shoot(spawner.akimbo);
		Assert.NotNull(GameObject.Find("weapon8"));
		Assert.Null(GameObject.Find("gun"));
	}

	[Fact]
	public void OnlyTheSelectedWeaponSlotIsShown()
	{
		// Only playerController's direct children are checked, and weapon3 must be the only active
		// one.
		GameObject.Find("playerController").GetComponent<weaponselector>().currentWeapon = 3;
		Host.Frame();
		Assert.Equal(new[] { "weapon3" }, GameObject.Find("playerController").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name));
	}

	[Fact]
	public void ShootingTheNukeKillsTheZombiesAndTheBoss()
	{
		GameObject zombie2 = Spawn(spawner.zombie2, 40, 0, 30);
		GameObject zombie3 = Spawn(spawner.zombie3, 12.3f, 0, -13);
		GameObject boss = Spawn(spawner.zombie4, -28, 1, 20);
		Host.Run(10);
		Assert.True(zombie2.GetComponent<Collider>().enabled && zombie3.GetComponent<Collider>().enabled);

		// The nuke is inactive until unlocked, so the test shows it before shooting it.
		spawner.nukk.SetActive(true);
		Shoot(spawner.nukk);
		Assert.True(spawner.nukk.GetComponent<nuke>().nuke1);
		Assert.False(zombie2.GetComponent<Collider>().enabled || zombie3.GetComponent<Collider>().enabled || boss.GetComponent<Collider>().enabled);
		// The starting 100 plus the kill rewards seen in the single-enemy tests: 200 for zombie2,
		// 100 for zombie3 and 1000 for the boss. No per-hit pay is added because only the nuke is
		// hit.
		Assert.Equal(100 + 200 + 100 + 1000, spawner.money);
	}

	[Fact]
	public void TheDoorsOpenAndBlastAtTheirLevels()
	{
		spawner.level = 3;
		Host.Frame();
		Assert.True(GameObject.Find("door").GetComponent<Animator>().GetBool("door"));
		Assert.True(GameObject.Find("doorE").GetComponent<Rigidbody>().velocity.magnitude > 0);
		// The blasted door must still exist after 1 + 298 frames and be gone 2 frames later, at
		// about 300 frames or 5 s.
		Host.Run(298);
		Assert.NotNull(GameObject.Find("doorE"));
		Host.Run(2);
		Assert.Null(GameObject.Find("doorE"));

		spawner.level = 5;
		Host.Frame();
		Assert.True(GameObject.Find("door2E").GetComponent<Rigidbody>().velocity.magnitude > 0);

		// Both new objects sit at the origin, so the gate's collider touches the board's on the
		// next frame.
		GameObject gate = new GameObject("gate");
		gate.AddComponent<SphereCollider>();
		gate.AddComponent<doorController>();
		new GameObject("board").AddComponent<SphereCollider>();
		Host.Frame();
		Assert.Equal(990, gate.GetComponent<doorController>().doorStrength);
	}

	[Fact]
	public void TheEnemyFollowsThePlayerFromTheWaypointAndAttacksUntilThePlayerLeaves()
	{
		// Clears the built scene, so only the objects made below take part.
		Host.Reset();
		GameObject waypoint1 = new GameObject("waypoint1");
		waypoint1.transform.position = new Vector3(0, 0, 10);
		GameObject waypoint = new GameObject("waypoint") { tag = "Waypoint" };
		waypoint.transform.position = new Vector3(0, 0, 5);
		waypoint.AddComponent<SphereCollider>().isTrigger = true;
		GameObject target = new GameObject("player") { tag = "Player" };
		target.transform.position = new Vector3(10, 0, 5);
		target.AddComponent<SphereCollider>().isTrigger = true;
		GameObject enemy = new GameObject("enemy");
		enemy.AddComponent<SphereCollider>();
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<Animator>();
		EnemyController controller = enemy.AddComponent<EnemyController>();
		controller.waypoint1 = waypoint1;
		controller.player = target;
		controller.camera = new GameObject("camera");

		// The enemy walks from waypoint1 into the waypoint trigger, which then switches off and
		// hands the enemy over to following the player.
		Assert.True(RunUntil(() => controller.follow, 200));
		Assert.False(waypoint.activeSelf);
		Assert.True(RunUntil(() => controller.attack, 400));
		Assert.False(controller.follow);
		Vector3 stopped = enemy.transform.position;
		// While attacking, the enemy must not move at all for 30 frames.
		Host.Run(30);
		Assert.True(enemy.transform.position == stopped);
		Assert.True(enemy.GetComponent<Animator>().GetBool("Attack"));

		// Moving the player 20 units away must end the attack on the very next frame and bring
		// following back.
		target.transform.position = new Vector3(30, 0, 5);
		Host.Frame();
		Assert.True(controller.follow && !controller.attack);
		Host.Run(200);
		Assert.True(Vector3.Distance(enemy.transform.position, target.transform.position) < Vector3.Distance(stopped, target.transform.position) - 5);
	}

	[Fact]
	public void DeathWalksToItsWaypointAndAttacksWhatItTouches()
	{
		GameObject zombie = new GameObject("walker");
		zombie.transform.position = new Vector3(50, 0, 50);
		zombie.AddComponent<SphereCollider>();
		zombie.AddComponent<NavMeshAgent>();
		zombie.AddComponent<Animator>();
		GameObject waypoint1 = new GameObject("goal");
		waypoint1.transform.position = new Vector3(50, 0, 60);
		zombie.AddComponent<death>().waypoint1 = waypoint1;
		waypoint1.AddComponent<SphereCollider>();

		// After one second the walker has moved only partway from z 50 toward the goal at z 60,
		// and it is not attacking yet.
		Host.Run(60);
		Assert.Equal(53.5f + 1 / 60f, zombie.transform.position.z, 3);
		Assert.False(zombie.GetComponent<Animator>().GetBool("attack"));
		// By three seconds it reaches the goal's collider, and touching it sets the attack flag.
		Host.Run(120);
		Assert.True(zombie.GetComponent<Animator>().GetBool("attack"));
	}

	[Fact]
	public void TheAxesMoveThePlayer()
	{
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", -0.5f);
		Host.Frame();
		// A full Horizontal axis gives 5 units a second on x, and -0.5 Vertical gives -2.5 on z.
		Assert.True(GameObject.Find("playerController").GetComponent<Rigidbody>().velocity == new Vector3(5, 0, -2.5f));
		// player is the Hurt on playerController, so this is the controller's position: its start
		// of (10, 1.5, 15) moved by one frame of that velocity.
		Assert.True(player.transform.position == new Vector3(10 + 5 / 60f, 1.5f, 15 - 2.5f / 60));
	}

	[Fact]
	public void ColLogsWhatCollidesWithIt()
	{
		string log = Log(() =>
		{
			GameObject wall = new GameObject("wall");
			wall.AddComponent<SphereCollider>();
			wall.AddComponent<col>();
			// Both colliders sit at the origin, so the tagged ball collides with the wall on the
			// next frame.
			new GameObject("ball") { tag = "Ball" }.AddComponent<SphereCollider>();
			Host.Frame();
		});
		Assert.Contains("ball destroyed", log);
		Assert.Contains("old script working", log);
	}
}
