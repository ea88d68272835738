// Stand-in for the Unity engine, not Unity: the loaded scene, the frame loop and LoadScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side: the scenes it builds, the loaded one, and the frame loop.
	/// </summary>
	public static class Player
	{
		/// <summary>
		/// Each scene's build by name: it makes the scene's objects and sets its scripts' fields.
		/// </summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		public static string loaded;

		public static readonly List<GameObject> objects = new List<GameObject> ();

		internal static string next;

		static List<Routine> routines = new List<Routine> ();

		static int frame;

		class Routine
		{
			public IEnumerator body;
			public double wake;
			public int frame;
		}

		/// <summary>
		/// Replaces the scene and its routines with a new build of the named one, then runs Awake.
		/// </summary>
		public static void Load (string name)
		{
			next = null;
			objects.Clear ();
			routines.Clear ();
			loaded = name;
			scenes [name] ();
			foreach (MonoBehaviour script in Scripts ()) {
				Call (script, "Awake");
			}
		}

		/// <summary>
		/// One frame: a scene asked for since the last frame replaces the loaded one, then Start before
		/// a script's first Update, Update, and the routines that are due.
		/// </summary>
		public static void Frame (float seconds)
		{
			if (next != null) {
				Load (next);
			}
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts ()) {
				if (!script.started) {
					script.started = true;
					Call (script, "Start");
				}
				Call (script, "Update");
			}
			foreach (Routine r in routines.ToArray ()) {
				if (r.frame < frame && Time.time + 1e-4 >= r.wake) {
					Step (r);
				}
			}
			Input.down = false;
		}

		internal static void Run (IEnumerator body)
		{
			Routine r = new Routine { body = body };
			routines.Add (r);
			Step (r);
		}

		/// <summary>
		/// Runs a routine to its next yield: null waits a frame, WaitForSeconds that much game time.
		/// </summary>
		static void Step (Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = wait == null ? 0 : Time.time + wait.seconds;
		}

		static List<MonoBehaviour> Scripts ()
		{
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static void Call (MonoBehaviour script, string method)
		{
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (script, null);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene replaces the loaded one at the end of the frame.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			Player.next = sceneName;
		}
	}
}
