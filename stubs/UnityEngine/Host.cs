// A stand-in for the Unity engine: the host side that the player and the tests drive. It keeps the
// scene's objects, runs fixed frames (messages, coroutines, Invoke, Destroy, scene switches), and
// feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		private static readonly List<GameObject> objects = new List<GameObject>();

		private static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();

		private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

		private static bool building;

		private static string pendingScene;

		private static Action pendingPress;

		internal static int frame;

		/// <summary>The app is in the background: it runs no frames and takes no input.</summary>
		private static bool paused;

		/// <summary>Every line printed so far: what the device showed or played.</summary>
		public static readonly List<string> Printed = new List<string>();

		/// <summary>The player's assembly: Application reads its Product and Version.</summary>
		public static Assembly Player;

		public static string Scene { get; private set; }

		public static bool Quitting { get; internal set; }

		/// <summary>Registers a scene: build adds its objects, as the engine loads a scene file.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Keeps a prefab out of the scene: it gets no messages until copied.</summary>
		public static GameObject KeepOut(GameObject prefab)
		{
			objects.Remove(prefab);
			prefab.inScene = false;
			prefab.transform.children.ForEach(t => KeepOut(t.gameObject));
			return prefab;
		}

		/// <summary>Starts the device anew and loads the first scene.</summary>
		public static void Start(string scene)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			destroys.Clear();
			loads.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingScene = null;
			paused = false;
			Time.time = 0f;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			PlayerPrefs.Reload();
			Quitting = false;
			LoadNow(scene);
			DestroyDue();
		}

		public static void Print(string line)
		{
			Printed.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Runs one frame of 1/60 s times Time.timeScale; none while the app is in the background.</summary>
		public static void Frame()
		{
			if (paused)
			{
				Input.Clear();
				pendingPress = null;
				return;
			}
			frame++;
			Time.deltaTime = Time.fixedStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Action press = pendingPress;
			pendingPress = null;
			press?.Invoke();
			List<Behaviour> live = Behaviours();
			foreach (Behaviour b in live.Where(b => !b.started))
			{
				if (Alive(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (Behaviour b in live.Where(b => b.started))
			{
				if (Alive(b))
				{
					Send(b, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (coroutines.Contains(c) && c.frame != frame && (c.waitFor == null || c.waitFor.done) && Time.time >= c.resumeAt)
				{
					Step(c);
				}
			}
			foreach (var call in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(call);
				if (call.owner)
				{
					Send(call.owner, call.method);
				}
			}
			foreach (AsyncOperation load in loads.ToList())
			{
				load.progress = Math.Min(0.9f, load.progress + 0.3f);
				if (load.progress >= 0.9f && load.allowSceneActivation)
				{
					load.progress = 1f;
					loads.Remove(load);
					pendingScene = load.scene;
				}
			}
			Input.Clear();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadNow(scene);
			}
			DestroyDue();
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.fixedStep) && !Quitting; i++)
			{
				Frame();
			}
		}

		/// <summary>A tap on the screen at x, y, for one frame.</summary>
		public static void Click(float x, float y)
		{
			Input.click = true;
			Input.mousePosition = new Vector3(x, y, 0f);
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.key = key;
			Frame();
		}

		/// <summary>A press on the active UI button or toggle of that name, for one frame: a tap at its spot, over the UI.</summary>
		public static bool Press(string name)
		{
			GameObject target = Active().FirstOrDefault(go => go.name == name && (go.GetComponent<UI.Button>() || go.GetComponent<UI.Toggle>()));
			if (target == null)
			{
				Print("no button " + name);
				return false;
			}
			Input.overUI = Input.click = true;
			Input.mousePosition = target.transform.position;
			pendingPress = () =>
			{
				UI.Toggle toggle = target.GetComponent<UI.Toggle>();
				if (toggle)
				{
					toggle.isOn = !toggle.isOn;
					toggle.onValueChanged.Invoke(toggle.isOn);
				}
				else
				{
					target.GetComponent<UI.Button>().onClick.Invoke();
				}
			};
			Frame();
			return true;
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			Host.paused = paused;
			foreach (Behaviour b in Behaviours())
			{
				if (Alive(b))
				{
					Send(b, "OnApplicationPause", paused);
				}
			}
		}

		/// <summary>Prints the scene's name, then each active object and what shows of it.</summary>
		public static void Show()
		{
			Print("in scene " + Scene);
			foreach (GameObject go in Active())
			{
				Vector3 p = go.transform.position;
				string shown = string.Concat(go.components.Select(c => c.Shown).Where(s => s != null).Select(s => ", " + s));
				Print("  " + go.name + " [" + go.tag + "] at " + Figure(p.x) + ", " + Figure(p.y) + shown);
			}
		}

		/// <summary>A figure as show prints it: two decimals at most, and no minus on a zero.</summary>
		internal static string Figure(float value)
		{
			return (Math.Round(value, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
		}

		internal static List<GameObject> Active()
		{
			return objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList();
		}

		private static List<Behaviour> Behaviours()
		{
			return Active().SelectMany(go => go.components).OfType<Behaviour>().ToList();
		}

		internal static void Add(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			go.transform.children.ForEach(t => Add(t.gameObject));
			if (!building && go.transform.parent == null && go.activeInHierarchy)
			{
				Wake(go);
			}
		}

		/// <summary>Awake (once) and OnEnable for an object that has just become active, and its children.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.inScene)
			{
				return;
			}
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
			{
				Wake(b);
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.active)
				{
					Wake(child.gameObject);
				}
			}
		}

		internal static void Wake(Behaviour b)
		{
			if (building)
			{
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.destroyed)
			{
				Send(b, "OnEnable");
			}
		}

		internal static void Step(Coroutine c)
		{
			c.frame = frame;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Print("error " + e.Message + " in a coroutine of " + c.owner.GetType().Name);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			c.waitFor = c.routine.Current as Coroutine;
			c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
		}

		internal static void Load(string scene)
		{
			pendingScene = scene;
		}

		internal static AsyncOperation LoadAsync(string scene)
		{
			var load = new AsyncOperation { scene = scene };
			loads.Add(load);
			return load;
		}

		/// <summary>The earliest request wins; the object goes at the end of the frame that reaches its time.</summary>
		internal static void RequestDestroy(Object obj, float at)
		{
			if (!destroys.TryGetValue(obj, out float earlier) || at < earlier)
			{
				destroys[obj] = at;
			}
		}

		private static void DestroyDue()
		{
			foreach (var request in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(request.Key);
				if (request.Key is GameObject go)
				{
					DestroyNow(go);
				}
				else if (request.Key is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		private static void DestroyNow(GameObject go)
		{
			go.transform.children.ToList().ForEach(t => DestroyNow(t.gameObject));
			go.transform.parent = null;
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			objects.Remove(go);
			coroutines.RemoveAll(c => c.owner.gameObject == go);
		}

		private static void LoadNow(string scene)
		{
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList())
			{
				DestroyNow(go);
			}
			loads.Clear();
			if (!scenes.TryGetValue(scene, out Action build))
			{
				Print("error no scene " + scene);
				return;
			}
			Scene = scene;
			Print("scene " + scene);
			int first = objects.Count;
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent == null && go.activeInHierarchy).ToList())
			{
				Wake(go);
			}
		}

		private static bool Alive(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a message by name, whatever its access; an exception is printed and the frame goes on.</summary>
		private static void Send(Behaviour b, string message, params object[] args)
		{
			Type type = b.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
				}
				messages[(type, message)] = method;
			}
			try
			{
				method?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Print("error " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + message);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;

		internal IEnumerator routine;

		internal bool done;

		internal int frame;

		internal float resumeAt;

		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;

		public float progress { get; internal set; }

		public bool allowSceneActivation = true;
	}
}
