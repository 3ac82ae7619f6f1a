// Stand-in for the Unity engine (not Unity): animation, sound, text, input and saved settings, with
// no animation, sound or screen behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver }

	// Keeps its parameters; with no animator controller asset there is no state to be in.
	public class Animator : Component
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { Alive(); parameters[name] = value; }
		public bool GetBool(string name) { Alive(); return parameters.TryGetValue(name, out object value) && (bool)value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

		internal override Component CopyTo(GameObject copy)
		{
			var made = (Animator)base.CopyTo(copy);
			made.parameters = new Dictionary<string, object>(parameters);
			return made;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public struct AnimatorStateInfo
	{
		public bool IsName(string name) { return false; }
	}

	public class Animation : Component
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// Answers what the host set: axes, a button held, a button released for one frame.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] held = new bool[3], released = new bool[3];

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonUp(int button) { return released[button]; }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static void SetMouseButton(int button, bool down)
		{
			released[button] = held[button] && !down;
			held[button] = down;
		}

		internal static void Reset()
		{
			axes.Clear();
			Array.Clear(held);
			Array.Clear(released);
		}

		internal static void EndFrame() { Array.Clear(released); }
	}

	// Save writes a small file of key=value lines; the next run reads it.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value)); }

		internal static void Reload() { values = null; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
