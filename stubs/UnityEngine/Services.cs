// Stand-in for the Unity engine (not rebuilt): time, input, the log, scene loading, PlayerPrefs, Resources,
// and the plain components (camera, canvas, particles, audio: no device, the clip's name is printed).
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		/// <summary>
		/// Gives the raw frame delta, unlike Unity, which smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return Engine.deltaTime; } }
	}

	// The host sets Engine.mousePosition and Engine.mouseHeld before each frame.
	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		/// <summary>
		/// Only button 0 is ever reported as held, and any other button gives false, unlike Unity,
		/// which reads all mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseHeld && !Engine.mouseWasHeld; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		// Replaces the scene at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			if (file == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public static class Resources
	{
		// Reads Resources/<path>.json beside the game: {"class": name, "fields": {field: value}}.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file))
				return null;
			JsonElement root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
			string className = root.GetProperty("class").GetString();
			Type type = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				type = type ?? assembly.GetType(className);
			Object asset = (Object)Activator.CreateInstance(type, true);
			JsonSerializerOptions options = new JsonSerializerOptions();
			options.Converters.Add(new JsonStringEnumConverter());
			foreach (JsonProperty p in root.GetProperty("fields").EnumerateObject())
			{
				FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					f.SetValue(asset, p.Value.Deserialize(f.FieldType, options));
			}
			asset.name = path;
			return asset;
		}
	}

	public class Camera : Component
	{
		public float orthographicSize;
	}

	public class Canvas : Component { }

	public class ParticleSystem : Component
	{
		public float startRotation;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public float minDistance = 1;
		public bool loop;

		public void Play() { Console.WriteLine("[sound] " + clip.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }
		/// <summary>
		/// Position and volume are ignored in this stub, unlike Unity, which plays the clip at that
		/// point and volume.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("[sound] " + clip.name); }
	}
}
