// The start. It does Unity's part for the game's scripts in src/ and no more: it lays out in code the
// scene and the prefabs that the scripts look up (no engine scene file is written), then plays a round
// with the player's input and prints what the screen would show. The game's log goes to standard error.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	public static void Main()
	{
		spawn spawner = Build();
		TextMesh score = GameObject.Find("scoretext").GetComponent<TextMesh>();
		Host.Frame();
		Console.WriteLine("saved high score: level " + spawner.highScore);
		string shown = "";
		// spawn takes the level as its score, and shows a new high score, in the update after a level-up.
		while (Host.frameCount < 9000 && spawner.score < 2)
		{
			GameObject target = Target();
			if (target != null && Host.frameCount % 20 == 0) Fire(target);
			else Host.Frame();
			string screen = $"level {spawner.level}, level text \"{spawner.text1.text}\", money {spawner.moneytext.text}, \"{score.text}\"";
			if (screen != shown) Console.WriteLine($"frame {Host.frameCount}: {shown = screen}");
		}
		Console.WriteLine(spawner.level < 2 ? "level 2 not reached" : "level 2 reached");
	}

	// The start cube first; once the zombies have broken the wood8 barricade, the nearest living one.
	static GameObject Target()
	{
		GameObject cube = GameObject.Find("startcube");
		if (cube != null) return cube;
		if (GameObject.Find("wood8").transform.position == new Vector3(34.9f, 2.54f, 12.82f)) return null;
		Vector3 gun = GameObject.Find("playerController").transform.position;
		GameObject nearest = null;
		foreach (Collider hit in Physics.OverlapSphere(gun, 100))
			if (hit.gameObject.tag.StartsWith("zombie") && (nearest == null || Vector3.Distance(gun, hit.transform.position) < Vector3.Distance(gun, nearest.transform.position)))
				nearest = hit.gameObject;
		return nearest;
	}

	// Turns the player so that the gun's -forward, along which the ball flies, points at the target,
	// then presses the mouse button for a frame and releases it in the next.
	public static void Fire(GameObject target)
	{
		Transform player = GameObject.Find("playerController").transform;
		player.rotation = Quaternion.LookRotation(player.position - target.transform.position);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	// The game's scene, with the names, tags and rest positions that the scripts use.
	public static spawn Build()
	{
		Host.Reset();
		GameObject waypoint1 = Make("waypoint1", Vector3.zero);
		GameObject explosion = Make("explosion", Vector3.zero);
		Host.Prefab(explosion);

		GameObject camera = Make("VRcam", new Vector3(10, 5.4f, 15));
		camera.tag = "MainCamera";
		GameObject player = Make("playerController", new Vector3(10, 1.5f, 15));
		player.tag = "Player";
		player.AddComponent<PlayerController>().speed = 5;
		player.AddComponent<Rigidbody>().useGravity = false;
		player.AddComponent<weaponselector>();
		GameObject ball = Make("ball", Vector3.zero, 0.2f);
		ball.tag = "Ball";
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<ForceAtStart>();
		Host.Prefab(ball);
		// The weapon slots, slot 0 the gun; each other slot is a placeholder gun.
		for (int slot = 0; slot < 9; slot++)
		{
			GameObject gun = Make(slot == 0 ? "gun" : "weapon" + slot, player.transform.position, 0, player);
			gun.AddComponent<BallShoot>().rigid = ball.GetComponent<Rigidbody>();
			gun.AddComponent<AudioSource>();
		}

		Make("weaponroot", new Vector3(10, 0, 12));
		Make("menu1", new Vector3(10, 4, 5));
		Make("startcube", new Vector3(10, 1.5f, 5), 1).AddComponent<Start1>();
		for (int i = 0; i < 4; i++)
		{
			Board("wood" + (4 - i), new Vector3(12.8f, 3 - i * 0.8f, -10.4f));
			Board("wood" + (8 - i), new Vector3(34.9f, 2.54f - i * 0.7f, 12.82f));
		}
		Make("scoretext", new Vector3(10, 6, 25)).AddComponent<TextMesh>();
		GameObject door = Make("door", new Vector3(0, 2, 25));
		door.AddComponent<Animator>();
		door.AddComponent<door>();
		Door<doorE>("doorE", new Vector3(4, 6, -12));
		Door<door2E>("door2E", new Vector3(-20, 3, 20));

		GameObject spawnObject = Make("SpawnObject", Vector3.zero);
		spawn spawner = spawnObject.AddComponent<spawn>();
		spawner.zombie = Zombie<ZombieControl2>("zombie", "zombie", waypoint1, explosion);
		spawner.zombie2 = Zombie<ZombieControl1>("zombie2", "zombie2", waypoint1, explosion);
		spawner.zombie3 = Zombie<ZombieControl3>("zombie3", "zombie", waypoint1, explosion);
		spawner.zombie4 = Make("zombie4", Vector3.zero, 1.5f);
		spawner.zombie4.tag = "zombie";
		spawner.zombie4.AddComponent<NavMeshAgent>();
		spawner.zombie4.AddComponent<Animator>();
		spawner.zombie4.AddComponent<bosscript>();
		Host.Prefab(spawner.zombie4);
		spawner.VRcam = camera;
		spawner.levelup = spawnObject.AddComponent<AudioSource>();
		spawner.background = spawnObject.AddComponent<AudioSource>();
		spawner.text1 = Make("leveltext", new Vector3(6, 6, 25)).AddComponent<Text>();
		spawner.moneytext = Make("moneytext", new Vector3(14, 6, 25)).AddComponent<Text>();
		// The pickups, hidden until spawn shows them; spawn hides the pistol.
		spawner.pistol = Make("pistol", new Vector3(4, 1.5f, 22), 0.5f);
		spawner.MGun = Pickup("MGun", 7);
		spawner.smg = Pickup("smg", 10);
		spawner.smg.AddComponent<SMG>();
		spawner.shotty = Pickup("shotty", 13);
		spawner.akimbo = Pickup("akimbo", 16);
		spawner.akimbo.AddComponent<akimbo>();
		spawner.nukk = Pickup("nuk", 19);
		spawner.nukk.AddComponent<nuke>();
		return spawner;
	}

	static GameObject Make(string name, Vector3 at, float radius = 0, GameObject parent = null)
	{
		var made = new GameObject(name);
		made.transform.position = at;
		made.transform.parent = parent?.transform;
		if (radius > 0) made.AddComponent<SphereCollider>().radius = radius;
		return made;
	}

	static void Board(string name, Vector3 at)
	{
		Rigidbody board = Make(name, at, 0.4f).AddComponent<Rigidbody>();
		board.useGravity = false;
		board.constraints = RigidbodyConstraints.FreezeAll;
	}

	// A door that a blast can throw.
	static void Door<T>(string name, Vector3 at) where T : MonoBehaviour, new()
	{
		GameObject door = Make(name, at);
		door.AddComponent<Rigidbody>().useGravity = false;
		door.AddComponent<T>();
	}

	static GameObject Pickup(string name, float x)
	{
		GameObject pickup = Make(name, new Vector3(x, 1.5f, 22), 0.5f);
		pickup.SetActive(false);
		return pickup;
	}

	// A zombie prefab with its head child; waypoint1 stays shared by every copy.
	static GameObject Zombie<T>(string name, string tag, GameObject waypoint1, GameObject explosion) where T : MonoBehaviour, new()
	{
		GameObject zombie = Make(name, Vector3.zero, 1);
		zombie.tag = tag;
		zombie.AddComponent<NavMeshAgent>();
		zombie.AddComponent<Animator>();
		GameObject head = Make("head", new Vector3(0, 2, 0), 0.4f, zombie);
		head.AddComponent<head>();
		dynamic script = zombie.AddComponent<T>();
		script.waypoint1 = waypoint1;
		script.spawnobject1 = explosion;
		script.headzom = head;
		Host.Prefab(zombie);
		return zombie;
	}
}
