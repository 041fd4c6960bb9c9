// A plain stand-in for the Unity engine, not the engine: the frame loop, time, coroutines,
// PlayerPrefs and Resources, with the few stand-in-only calls a host needs to run a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		// One frame is 1/64 s, a step that adds up without rounding.
		const float step = 1f / 64;
		static double clock;
		static List<Routine> routines = new List<Routine> ();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
		}

		public static int loadedLevel { get; private set; }

		// Empties the scene; the new scene's objects are then made by the host.
		public static void LoadLevel (int index) {
			GameObject.scene.Clear ();
			routines.Clear ();
			loadedLevel = index;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			if (Resume (routine))
				routines.Add (routine);
		}

		// Runs to the next yield; false when the coroutine has ended.
		static bool Resume (Routine routine) {
			if (!routine.body.MoveNext ())
				return false;
			routine.resumeAt = clock + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		// Stand-in only: runs the frames of that many seconds. Each frame calls Start once before a
		// component's first Update, then Update, then resumes the coroutines whose wait is over.
		public static void RunFrames (float seconds) {
			for (int frame = (int)Math.Round (seconds / step); frame > 0; frame--) {
				Time.deltaTime = step * Time.timeScale;
				clock += Time.deltaTime;
				List<MonoBehaviour> behaviours = Behaviours ();
				foreach (MonoBehaviour behaviour in behaviours.Where (b => !b.started)) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
				foreach (MonoBehaviour behaviour in behaviours)
					if (behaviour && behaviour.gameObject.active)
						behaviour.Call ("Update");
				foreach (Routine routine in routines.ToArray ())
					if (!routine.owner || (clock >= routine.resumeAt && !Resume (routine)))
						routines.Remove (routine);
			}
		}

		// Stand-in only: the app pauses, and every active script gets OnApplicationPause.
		public static void Pause () {
			foreach (MonoBehaviour behaviour in Behaviours ())
				behaviour.Call ("OnApplicationPause");
		}

		static List<MonoBehaviour> Behaviours () {
			return GameObject.scene.Where (g => g.active).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	// Counts scaled time, so it stalls while timeScale is 0.
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static int GetInt (string key) {
			return ints.GetValueOrDefault (key);
		}
	}

	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		public static Object Load (string path) {
			return prefabs.GetValueOrDefault (path);
		}

		// Stand-in only: takes the object out of the scene and keeps it as a prefab under its name.
		public static void Add (GameObject prefab) {
			GameObject.scene.Remove (prefab);
			prefabs[prefab.name] = prefab;
		}
	}
}
