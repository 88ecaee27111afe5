// A stand-in for the Unity engine: time, input, screen, application, saved settings, resources,
// sound, animation, sprites, the camera and 2D raycasts. Sound and links are printed, not played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal const float fixedStep = 1f / 60f;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float timeScale = 1f;
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		internal static bool click;

		internal static KeyCode? key;

		internal static bool overUI;

		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKeyDown
		{
			get { return click || key != null; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only the left button (0) ever reports a press in this stub; Unity also reports
			// buttons 1 and 2.
			return button == 0 && click;
		}

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}

		internal static void Clear()
		{
			click = overUI = false;
			key = null;
		}
	}

	public static class Screen
	{
		/// <summary>A portrait phone.</summary>
		public static int width { get; } = 1080;

		public static int height { get; } = 1920;

		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string productName
		{
			get { return Host.Player?.GetCustomAttribute<AssemblyProductAttribute>()?.Product; }
		}

		public static string version
		{
			get { return Host.Player?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion; }
		}

		public static void OpenURL(string url)
		{
			Host.Print("open " + url);
		}

		public static void Quit()
		{
			Host.Print("quit");
			Host.Quitting = true;
		}
	}

	/// <summary>Saved in PlayerPrefs.json in the current folder.</summary>
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.json";

		private static Dictionary<string, float> values;

		private static Dictionary<string, float> Values
		{
			get { return values ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(file)) : new Dictionary<string, float>(); }
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out float value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			// Values stay in memory until Save; Unity also writes its preferences to disk on quit,
			// but here a new Host.Start drops anything unsaved.
			Values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(Values));
		}

		internal static void Reload()
		{
			values = null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Loads Resources/NAME.json from beside the program.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Host.Print("error " + message);
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class AudioSettings
	{
		/// <summary>The audio clock in seconds: it runs with the frames, whatever Time.timeScale.</summary>
		public static double dspTime
		{
			get { return Host.frame * (double)Time.fixedStep; }
		}
	}

	public static class AudioListener
	{
		/// <summary>At 0 nothing is heard, so nothing is printed.</summary>
		public static float volume = 1f;
	}

	/// <summary>A blank placeholder: a name and a length.</summary>
	public class AudioClip : Object
	{
		public int samples;

		public int frequency;

		public float length
		{
			get { return (float)samples / frequency; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	/// <summary>Prints each clip it plays; time runs on while a clip plays.</summary>
	public class AudioSource : Behaviour
	{
		private float sourceVolume = 1f;

		private bool playing;

		public AudioClip clip;

		public bool loop;

		public float time;

		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = Math.Clamp(value, 0f, 1f); }
		}

		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(time * clip.frequency); }
		}

		public void Play()
		{
			time = 0f;
			playing = clip != null;
			Heard(clip);
		}

		/// <summary>The clip starts at once; the audio-clock time it is scheduled for is not kept.</summary>
		public void PlayScheduled(double time)
		{
			Play();
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			// The clip is printed whatever volumeScale and this source's volume are, unlike Unity,
			// where they scale the sound.
			Heard(clip);
		}

		private static void Heard(AudioClip clip)
		{
			if (clip != null && AudioListener.volume > 0f)
			{
				Host.Print("sound " + clip.name);
			}
		}

		// Sound is not slowed by Time.timeScale.
		private void Update()
		{
			if (playing && (time += Time.fixedStep) >= clip.length)
			{
				if (loop)
				{
					time -= clip.length;
				}
				else
				{
					Stop();
				}
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name)
		{
			// Only the layer-qualified name matches in this stub; Unity's IsName also accepts the
			// bare state name.
			return name == "Base Layer." + state;
		}
	}

	/// <summary>In place of the animator controller asset, the scene code gives which state each trigger leads to.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;

		public Dictionary<string, string> transitions = new Dictionary<string, string>();

		public string state = "Idle";

		public void SetTrigger(string name)
		{
			if (transitions.TryGetValue(name, out string next))
			{
				// The state changes at once and an unknown trigger is dropped, while Unity's
				// controller consumes the trigger in its next update.
				state = next;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}
	}

	/// <summary>A blank placeholder.</summary>
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;

		internal override string Shown
		{
			get { return "alpha " + Host.Figure(color.a); }
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;

		internal override string Shown
		{
			get { return "alpha " + Host.Figure(alpha); }
		}
	}

	/// <summary>One screen unit is one world unit: a screen point is offset by the camera's x and y.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class LayerMask
	{
		private static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>
		/// A name that is not in the list is added as a new layer in this stub, where Unity returns
		/// -1.
		/// </summary>
		private static int NameToLayer(string layerName)
		{
			if (!layers.Contains(layerName))
			{
				layers.Add(layerName);
			}
			return layers.IndexOf(layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			return layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// Every layer is searched here, while Unity's default mask leaves out Ignore Raycast.
			return Raycast(origin, direction, float.PositiveInfinity, -1);
		}

		/// <summary>With a zero direction: the active circle that holds the point, nearest the camera (lowest z).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// Direction and distance are ignored in this stub; Unity casts along the direction up
			// to the distance.
			Collider2D nearest = Host.Active()
				.Where(go => (layerMask & 1 << go.layer) != 0)
				.SelectMany(go => go.components.OfType<CircleCollider2D>())
				.Where(c => c.enabled && Vector3.Distance(origin, (Vector2)c.transform.position) <= c.radius)
				.OrderBy(c => c.transform.position.z)
				.FirstOrDefault();
			return new RaycastHit2D { collider = nearest };
		}
	}
}
