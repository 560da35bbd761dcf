// A plain stand-in for the Unity engine's frame loop, scenes and settings. Engine is the host's
// side: it registers scenes, steps frames and lists what is in play.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static int pendingLevel = -1;

		// The active objects of the running scene, in the order they were made.
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed && o.activeInHierarchy); } }

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		// Takes an object and its children out of play, to serve as a template for Instantiate.
		public static GameObject Prefab(GameObject template)
		{
			objects.Remove(template);
			foreach (Transform child in template.transform.children) Prefab(child.gameObject);
			return template;
		}

		// One frame: Start, physics, Update, OnGUI, then destroys and a pending scene load.
		public static void Step()
		{
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			Physics2D.Simulate();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "Update");
			GUI.Frame(Behaviours().Where(b => b.started));
			Input.EndFrame();
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel >= 0) Load();
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		// Clears the scene, the scenes, input, time and the random seed; PlayerPrefs are read again.
		public static void Reset()
		{
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			scenes.Clear();
			doomed.Clear();
			pendingLevel = -1;
			Time.time = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			Screen.width = 1920;
			Screen.height = 1080;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Random.generator = new System.Random(1);
			Input.Reset();
			PlayerPrefs.values = null;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Load()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			doomed.Clear();
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			scenes[level].Value();
		}

		internal static void Destroy(Object obj, float seconds)
		{
			if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
		}

		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		// Calls the script's own method of that name, if it has one, on a live behaviour.
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			string key = b.GetType().FullName + "." + name;
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.Log(b.GetType().Name + "." + name + ": " + e.InnerException); }
		}

		internal static void Send(GameObject o, string name, params object[] args)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, name, args);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsWebPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; internal set; } = -1;
		// The load takes effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Engine.SceneIndex(name)); }
	}

	// Kept in a plain text file, one key=value a line, so that they last from one run to the next.
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path)
						? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Save();
		}
		static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
