// Stand-in for the Unity engine: the frame loop, time, levels, saved settings, random numbers and
// the log. The start and the tests step the frames; nothing here is the real engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		internal static float time;
		static readonly List<Timer> timers = new List<Timer>();

		class Timer {
			public MonoBehaviour owner;
			public float due;
			public Action run;
		}

		internal static void After(MonoBehaviour owner, float seconds, Action run) {
			timers.Add(new Timer { owner = owner, due = time + seconds, run = run });
		}

		// One frame: input, triggers, Start and Update, then the invokes and coroutines that are due.
		public static void Step(float delta) {
			deltaTime = delta;
			time += delta;
			Input.NextFrame();
			Collider2D.CheckTriggers();
			List<MonoBehaviour> live = GameObject.all.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call("Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
			foreach (Timer t in timers.Where(t => t.due <= time + 1e-4f).ToList()) {
				timers.Remove(t);
				if (t.owner != null) t.run();
			}
			foreach (AudioSource s in GameObject.all.SelectMany(g => g.components.OfType<AudioSource>()).ToList())
				s.Advance(delta);
			Application.Activate();
		}

		internal static void Reset() {
			timers.Clear();
			time = 0;
		}
	}

	public static class Application {
		public static string loadedLevelName { get; private set; }
		static AsyncOperation loading;

		// Every object not kept with DontDestroyOnLoad goes with the old level.
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList())
				Object.Destroy(g);
		}

		/// <summary>
		/// In this stub, progress is 0.9 at once, and Time.Step loads the level at the end of the
		/// next frame if allowSceneActivation is set; in Unity, progress rises over frames as the
		/// level loads.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) {
			loading = new AsyncOperation { level = name, progress = 0.9f };
			return loading;
		}

		internal static void Activate() {
			if (loading == null || !loading.allowSceneActivation) return;
			loading.progress = 1;
			LoadLevel(loading.level);
			loading = null;
		}

		// Clears the engine between tests: every object, pending invoke, input and level.
		public static void Reset() {
			foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList())
				Object.Destroy(g);
			Time.Reset();
			Input.Reset();
			loading = null;
			loadedLevelName = null;
		}
	}

	public class AsyncOperation {
		internal string level;
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Only ints are kept, and only in memory, so they are lost when the process ends, unlike
	/// Unity, which saves them to disk.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
