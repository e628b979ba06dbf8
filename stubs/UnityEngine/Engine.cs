// Stand-in for the Unity engine (not rebuilt): the host's side, scenes, prefabs and the frame loop,
// called by the start (example/) and the tests in the place of Unity's player.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timed
		{
			public Object target;
			public string method;
			public double at;
		}

		public static float deltaTime = 0.05f;
		public static string sceneName;
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool mouseWasHeld;
		internal static double time;
		internal static int frame;
		internal static int building;
		internal static System.Random random = new System.Random(0);
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timed> invokes = new List<Timed>();
		static List<Timed> destroys = new List<Timed>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingScene;

		// A clean engine: no scene, no objects, empty PlayerPrefs, the random numbers from this seed.
		public static void Reset(int seed)
		{
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			PlayerPrefs.values.Clear();
			PlayerPrefs.file = null;
			random = new System.Random(seed);
			sceneName = pendingScene = null;
			time = frame = 0;
			mouseHeld = mouseWasHeld = false;
			mousePosition = Vector3.zero;
		}

		public static void AddScene(string name, Action builder) { scenes[name] = builder; }

		// PlayerPrefs come from this file and Save() writes them to it.
		public static void UsePrefsFile(string path)
		{
			PlayerPrefs.file = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] part = line.Split('\t');
					PlayerPrefs.values[part[0]] = part[1] == "i" ? int.Parse(part[2]) : part[2];
				}
		}

		// The scene's objects are destroyed, its builder runs, then Awake.
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				MarkDestroyed(go);
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			sceneName = name;
			building++;
			scenes[name]();
			building--;
			// Awake goes to every component of every object, inactive ones too, whereas Unity
			// holds an inactive object's Awake until it is activated.
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					Awake(c);
		}

		internal static void RequestScene(string name)
		{
			if (scenes.ContainsKey(name))
				pendingScene = name;
			else
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it has no builder");
		}

		// Takes the object and its children out of the scene: Instantiate copies it.
		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				MakePrefab(child.gameObject);
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime)
				Frame();
		}

		// One frame, in Unity's order.
		public static void Frame()
		{
			frame++;
			time += deltaTime;
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.started)
					{
						mb.started = true;
						Call(mb, "Start", null);
					}
			// Only Start and Update are called. Unity also calls OnEnable, FixedUpdate and
			// LateUpdate, which this loop never does.
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.started && !mb.destroyed && go.activeInHierarchy)
						Call(mb, "Update", null);
			int count = coroutines.Count;
			for (int i = 0; i < count; i++)
			{
				Coroutine c = coroutines[i];
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (c.frame != frame && time + 0.0001 >= c.resumeAt)
					Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (GameObject go in ActiveObjects())
			{
				Animator animator = go.GetComponent<Animator>();
				if (animator != null)
					animator.Advance(deltaTime);
			}
			foreach (Timed t in invokes.ToArray())
				if (time + 0.0001 >= t.at)
				{
					invokes.Remove(t);
					if (t.target != null)
						Call(t.target, t.method, null);
				}
			foreach (Timed t in destroys.ToArray())
				if (time + 0.0001 >= t.at)
				{
					destroys.Remove(t);
					DestroyNow(t.target);
				}
			mouseWasHeld = mouseHeld;
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		internal static List<GameObject> ActiveObjects()
		{
			return objects.FindAll(go => !go.destroyed && go.activeInHierarchy);
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext() || c.done)
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogError(e);
				return;
			}
			c.frame = frame;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Anything yielded other than WaitForSeconds resumes on the next frame, even a
			// coroutine, which Unity waits on until it ends.
			c.resumeAt = wait != null ? time + wait.seconds : 0;
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
		}

		// Calls a method by name, private ones too, as Unity calls Start, Update and animation events.
		internal static bool Call(object target, string method, string argument)
		{
			for (Type t = target.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] p = m.GetParameters();
					// Only methods with no parameter or one string parameter are called. Unity
					// animation events can also pass an int, a float or an object.
					if (m.Name != method || p.Length > 1 || (p.Length == 1 && p[0].ParameterType != typeof(string)))
						continue;
					try
					{
						m.Invoke(target, p.Length == 0 ? null : new object[] { argument });
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError(e.InnerException);
					}
					return true;
				}
			return false;
		}

		internal static void Destroy(Object obj, float t)
		{
			destroys.Add(new Timed { target = obj, at = time + t });
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			// Destroying a component does nothing here, unlike Unity, which removes it from its
			// object.
			if (go == null)
				return;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			// No OnDestroy is called on the marked components, unlike in Unity.
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		// Copies the hierarchy with every component's fields; references inside it point at the copies.
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			building++;
			GameObject copy = CloneTree(original, map);
			building--;
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Value is Component c)
					Awake(c);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name, original.transform.GetType());
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
				if (c != original.transform)
					map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (value is Object)
				return map.TryGetValue(value, out object mapped) ? mapped : value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			Type type = value.GetType();
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, map);
				return copy;
			}
			return value;
		}
	}
}
