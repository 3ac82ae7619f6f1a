// Stand-in for the Unity engine (not Unity): the host side, what the engine itself does. It runs
// frames over the scene that the host laid out in code; nothing here is Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static int frameCount { get; private set; }
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<GameObject, float> destroyAt = new Dictionary<GameObject, float>();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

		// An empty scene, as at a new run: saved settings are read again.
		public static void Reset()
		{
			GameObject.scene.Clear();
			started.Clear();
			destroyAt.Clear();
			touching.Clear();
			Input.Reset();
			PlayerPrefs.Reload();
			frameCount = 0;
		}

		// Takes the object and its children out of the scene, to be copied by Instantiate.
		public static void Prefab(GameObject prefab)
		{
			foreach (Transform child in prefab.transform) Prefab(child.gameObject);
			GameObject.scene.Remove(prefab);
		}

		// One frame: Start for scripts new to it, FixedUpdate, physics, Update, then the due destroys.
		public static void Frame()
		{
			MonoBehaviour[] scripts = GameObject.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour script in scripts)
				if (Runs(script) && started.Add(script)) Call(script, "Start", null);
			foreach (MonoBehaviour script in scripts)
				if (Runs(script) && started.Contains(script)) Call(script, "FixedUpdate", null);
			Step();
			foreach (MonoBehaviour script in scripts)
				if (Runs(script) && started.Contains(script)) Call(script, "Update", null);
			frameCount++;
			foreach (var due in destroyAt.Where(due => due.Value <= Time.time).ToArray())
			{
				destroyAt.Remove(due.Key);
				due.Key.Remove();
			}
			Input.EndFrame();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static bool Runs(MonoBehaviour script) { return script.enabled && script.gameObject.activeInHierarchy; }

		internal static void DestroyAt(GameObject gameObject, float time)
		{
			if (!destroyAt.ContainsKey(gameObject)) destroyAt[gameObject] = time;
		}

		// A script's own method by name, private included. An exception is logged and the frame goes
		// on, as in the engine.
		internal static void Call(MonoBehaviour script, string method, object value)
		{
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found == null) return;
			try
			{
				found.Invoke(script, found.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Moves rigidbodies and nav agents, then sends the callbacks of touches that began or ended.
		static void Step()
		{
			foreach (GameObject o in GameObject.scene.Where(o => o.activeInHierarchy).ToArray())
			{
				o.GetComponent<Rigidbody>()?.Step();
				o.GetComponent<NavMeshAgent>()?.Step();
			}
			List<SphereCollider> live = Physics.Live();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if (live[i].transform.root != live[j].transform.root && live[i].Touches(live[j].transform.position, live[j].radius))
						now.Add((live[i], live[j]));
			foreach (var (a, b) in now.Except(touching))
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.Send("OnTriggerEnter", b);
					b.gameObject.Send("OnTriggerEnter", a);
				}
				else
				{
					a.gameObject.Send("OnCollisionEnter", new Collision(b));
					b.gameObject.Send("OnCollisionEnter", new Collision(a));
				}
			foreach (var (a, b) in touching.Except(now))
				if ((a.isTrigger || b.isTrigger) && live.Contains(a) && live.Contains(b))
				{
					a.gameObject.Send("OnTriggerExit", b);
					b.gameObject.Send("OnTriggerExit", a);
				}
			touching = now;
		}
	}
}
