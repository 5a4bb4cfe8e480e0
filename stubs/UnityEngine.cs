// Stand-in for the Unity engine, not the engine itself: only the members that src/ and the
// example call, written from those callers, so that the game builds and runs outside Unity.
// Nothing is drawn. Positions are world positions: a parent does not move its children.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		//copy of a game object with its components and all its children
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component component in original.components)
			{
				copy.attach(component.copy());
			}
			for (int i = 0; i < original.transform.childCount; i++)
			{
				Instantiate(original.transform.GetChild(i).gameObject).transform.parent = copy.transform;
			}
			copy.SetActive(original.activeSelf);
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		//the game destroys only game objects
		public static void Destroy(Object obj)
		{
			// Unity defers destruction to the end of the frame and accepts any Object; here a game
			// object is unparented and marked destroyed at once.
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			go.destroy();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)attach(new T());
		}

		public T GetComponent<T>() where T : Component
		{
			// Transform is not kept in this list, so GetComponent<Transform>() gives null here,
			// where Unity returns the object's transform.
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
			{
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		internal Component attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				// Unity runs Awake inside AddComponent on an active object; here behaviours are
				// only queued and get Awake at the next Frame.
				PlayerLoop.add((MonoBehaviour)component);
			}
			return component;
		}

		internal void destroy()
		{
			destroyed = true;
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.destroy();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.start(this, routine);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }

		//direction of z after the rotation (pitch x, then yaw y)
		public Vector3 forward
		{
			get
			{
				Vector3 angles = rotation.eulerAngles * (System.MathF.PI / 180);
				return new Vector3(System.MathF.Cos(angles.x) * System.MathF.Sin(angles.y), -System.MathF.Sin(angles.x), System.MathF.Cos(angles.x) * System.MathF.Cos(angles.y));
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	//a rotation kept as its Euler angles, read back in 0..360 as the engine gives them
	public struct Quaternion
	{
		private Vector3 angles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { angles = new Vector3(x, y, z) };
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(wrap(angles.x), wrap(angles.y), wrap(angles.z)); }
		}

		private static float wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public class SpriteRenderer : Component
	{
		public Bounds bounds;
	}

	public class Terrain : Component
	{
		public TerrainData terrainData;
	}

	public class TerrainData : Object
	{
		public Vector3 size;
		public TerrainLayer[] terrainLayers;
	}

	public class TerrainLayer : Object
	{
		public Texture diffuseTexture;
	}

	public class Skybox : Component
	{
		public Material material;
	}

	public class Material : Object
	{
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	//a clip that does not loop stops once its length has passed in game time
	public class AudioSource : Component
	{
		private bool playing;
		private float startTime;

		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get { return playing && (loop || Time.time < startTime + clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	//kept in a small file beside the program, so values last from one run to the next
	public static class PlayerPrefs
	{
		private static readonly string path = Path.Combine(System.AppContext.BaseDirectory, "playerprefs.txt");
		private static Dictionary<string, int> values;

		public static int GetInt(string key)
		{
			int value;
			load().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			load()[key] = value;
			save();
		}

		public static void DeleteAll()
		{
			load().Clear();
			save();
		}

		private static Dictionary<string, int> load()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
				{
					string[] pair = line.Split('=');
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
			return values;
		}

		private static void save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(path, lines);
		}
	}

	//game time, advanced by PlayerLoop.Frame
	public static class Time
	{
		//kept in double, so that waits end on the frame they are due
		internal static double now;

		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return System.MathF.Round(f);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		//upper bound exclusive
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : System.Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	//the engine's frame: Awake, Start, Update (private methods found by name), then coroutines
	public static class PlayerLoop
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resumeTime;
		}

		private static List<MonoBehaviour> fresh = new List<MonoBehaviour>();
		private static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		private static List<MonoBehaviour> started = new List<MonoBehaviour>();
		private static List<Routine> routines = new List<Routine>();

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			List<MonoBehaviour> awaking = new List<MonoBehaviour>(fresh);
			fresh.Clear();
			foreach (MonoBehaviour behaviour in awaking)
			{
				// Awake runs here even on inactive objects, where Unity waits until the object is
				// first activated.
				call(behaviour, "Awake");
			}
			unstarted.AddRange(awaking);
			unstarted.RemoveAll(behaviour => behaviour.gameObject.destroyed);
			started.RemoveAll(behaviour => behaviour.gameObject.destroyed);
			//a Start may activate objects whose behaviours then start in the same frame
			MonoBehaviour next;
			while ((next = unstarted.Find(behaviour => behaviour.gameObject.activeInHierarchy)) != null)
			{
				unstarted.Remove(next);
				started.Add(next);
				call(next, "Start");
			}
			foreach (MonoBehaviour behaviour in started.ToArray())
			{
				if (behaviour.gameObject.activeInHierarchy)
				{
					call(behaviour, "Update");
				}
			}
			routines.RemoveAll(routine => !routine.owner.gameObject.activeInHierarchy);
			foreach (Routine routine in routines.ToArray())
			{
				// A routine started during this frame that yields null gets a resume time equal to
				// now, so it is resumed again in the same frame; Unity resumes it on the next
				// frame.
				if (routine.resumeTime <= Time.now)
				{
					resume(routine);
				}
			}
		}

		internal static void add(MonoBehaviour behaviour)
		{
			fresh.Add(behaviour);
		}

		//runs at once up to its first yield, as the engine does
		internal static void start(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			resume(routine);
		}

		private static void resume(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.resumeTime = Time.now + (wait != null ? wait.seconds : 0);
		}

		private static void call(MonoBehaviour behaviour, string method)
		{
			MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null)
			{
				found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}
