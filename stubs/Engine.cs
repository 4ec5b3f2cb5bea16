// Stand-in for the Unity engine's player loop (UnityEngine), not Unity itself: the host registers
// code that builds each scene and runs frames; each frame starts new scripts, moves the physics,
// calls Update, resumes coroutines, calls LateUpdate, then destroys and loads what was asked for.
// Beside it: Application, Time, Screen, Debug, PlayerPrefs and Resources as the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float step = 1f / 60;
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		static int levelToLoad = -1;
		static bool loading;
		internal static int frame;

		/// <summary>Set by Application.Quit: the host ends its run.</summary>
		public static bool quit { get; internal set; }

		/// <summary>Adds a scene at the next build index.</summary>
		public static void AddScene (string name, Action build)
		{
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		internal static void Request (int index, object level)
		{
			if (index < 0 || index >= scenes.Count)
				Console.WriteLine ("Level '" + level + "' couldn't be loaded");
			else
				levelToLoad = index;
		}

		internal static int SceneIndex (string name)
		{
			return scenes.FindIndex (s => s.Key == name);
		}

		public static void Frame ()
		{
			foreach (MonoBehaviour script in Live ()) {
				if (!script.started) {
					script.started = true;
					Call (script, "Start", null);
				}
			}
			Physics.Simulate ();
			foreach (MonoBehaviour script in Live ().Where (s => s.started))
				Call (script, "Update", null);
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove (c);
				else if (frame >= c.resumeFrame && Time.time + step / 2 >= c.resumeTime)
					Resume (c);
			}
			foreach (MonoBehaviour script in Live ().Where (s => s.started))
				Call (script, "LateUpdate", null);
			foreach (GameObject o in doomed)
				Kill (o);
			doomed.Clear ();
			if (levelToLoad >= 0)
				Load ();
			Time.time += Time.deltaTime;
			frame++;
			Input.NextFrame ();
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			foreach (GameObject o in GameObject.all.ToArray ())
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (script.enabled && o.activeInHierarchy && !o.destroyed)
						yield return script;
		}

		internal static IEnumerable<T> Components<T> () where T : Component
		{
			return GameObject.all.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ());
		}

		static void Load ()
		{
			int index = levelToLoad;
			levelToLoad = -1;
			foreach (GameObject o in GameObject.all.ToArray ()) {
				Transform root = o.transform;
				while (root.parent != null)
					root = root.parent;
				if (!root.gameObject.keep)
					Kill (o);
			}
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes [index].Key;
			Time.levelStart = Time.time;
			int first = GameObject.all.Count;
			loading = true;
			scenes [index].Value ();
			loading = false;
			foreach (GameObject o in GameObject.all.Skip (first).ToArray ())
				Awaken (o);
		}

		static void Kill (GameObject o)
		{
			if (o.destroyed)
				return;
			foreach (Transform child in o.transform.children.ToArray ())
				Kill (child.gameObject);
			o.destroyed = true;
			foreach (Component c in o.components)
				c.destroyed = true;
			GameObject.all.Remove (o);
		}

		/// <summary>Awake for the scripts of an active object and its children, once each; a scene
		/// being built wakes when it is complete, as a loaded scene does.</summary>
		internal static void Awaken (GameObject o)
		{
			if (loading || !o.activeInHierarchy)
				return;
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (!script.awoken) {
					script.awoken = true;
					Call (script, "Awake", null);
				}
			}
			foreach (Transform child in o.transform.children.ToArray ())
				Awaken (child.gameObject);
		}

		/// <summary>Calls a script's method by name, with one argument where it takes one; a
		/// coroutine method is started. A script's exception is printed and the frame goes on.</summary>
		internal static bool Call (MonoBehaviour script, string name, object value)
		{
			Tuple<Type, string> key = Tuple.Create (script.GetType (), name);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method))
				methods [key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters ();
			object[] arguments = parameters.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType (value, parameters [0].ParameterType) : value };
			try {
				IEnumerator routine = method.Invoke (script, arguments) as IEnumerator;
				if (routine != null)
					StartCoroutine (script, routine);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
			return true;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Resume (c);
		}

		static void Resume (Coroutine c)
		{
			if (!c.routine.MoveNext ()) {
				coroutines.Remove (c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frame + 1;
			c.resumeTime = Time.time + (wait == null ? 0 : wait.seconds);
		}

		class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int resumeFrame;
			public float resumeTime;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>The load takes effect at the end of the frame.</summary>
		public static void LoadLevel (int index)
		{
			Engine.Request (index, index);
		}

		public static void LoadLevel (string name)
		{
			Engine.Request (Engine.SceneIndex (name), name);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit: the game ends");
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static float time, levelStart;

		public static float deltaTime { get { return Engine.step * timeScale; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Debug
	{
		static string last;
		static int lastFrame = -2;

		/// <summary>Prints the message; like the console's Collapse, one repeated frame after frame
		/// prints once.</summary>
		public static void Log (object message)
		{
			string text = "" + message;
			if (text != last || Engine.frame > lastFrame + 1)
				Console.WriteLine (text);
			last = text;
			lastFrame = Engine.frame;
		}
	}

	/// <summary>Kept in a file in the working directory, so that it outlives a run as on a phone.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, int> ();
					if (File.Exists (file))
						foreach (string[] pair in File.ReadAllLines (file).Select (l => l.Split ('=')))
							prefs [pair [0]] = int.Parse (pair [1]);
				}
				return prefs;
			}
		}

		public static int GetInt (string key)
		{
			return GetInt (key, 0);
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Prefs.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			int old;
			if (Prefs.TryGetValue (key, out old) && old == value)
				return;
			prefs [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			prefs = new Dictionary<string, int> ();
			Save ();
		}

		static void Save ()
		{
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Loads an asset when a file of that name lies in the Resources folder beside the game.</summary>
	public static class Resources
	{
		public static Object Load (string path, Type type)
		{
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists (folder) || Directory.GetFiles (folder, path + ".*").Length == 0)
				return null;
			Object asset = (Object)Activator.CreateInstance (type);
			asset.name = path;
			return asset;
		}

		public static T Load<T> (string path) where T : Object
		{
			return (T)Load (path, typeof (T));
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}
}
