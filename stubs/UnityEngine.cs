// Stand-in for the Unity engine, which can't run here: only the members that the scripts and the
// host (play/) call. Nothing is rendered; rotations are kept as Euler angles, so Rotate adds to them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Destroy takes effect at once in this stub; Unity destroys the object at the end of the
		/// current frame.
		/// </summary>
		public static void Destroy(Object o) {
			o.destroyed = true;
			scene.Remove(o as GameObject);
		}

		public static T Instantiate<T>(T original) where T : Object {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject can be cloned here, and its children are not copied. Unity also
			// clones components and copies the whole hierarchy.
			GameObject from = original as GameObject, go = new GameObject(from.name + "(Clone)");
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localEulerAngles = from.transform.localEulerAngles;
			foreach (Component c in from.components.Skip(1)) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				go.attach(copy);
			}
			return go as T;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
		}

	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			scene.Add(this);
		}

		/// <summary>
		/// This only flips the flag. Unity also sends OnEnable or OnDisable and runs an Awake that
		/// was still pending.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			attach(c);
			return c;
		}

		internal void attach(Component c) {
			components.Add(c);
			if (activeInHierarchy) call(c, "Awake");
		}

		/// <summary>Calls the method of that name, public or not, on each component that has one.</summary>
		public void SendMessage(string method) {
			// A method that no component has is skipped silently here. Unity's default logs an
			// error when no receiver is found.
			foreach (Component c in components.ToArray()) call(c, method);
		}

		static void call(Component c, string method) {
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }

	public class Camera : Behaviour {
		public bool hdr;
	}

	public class Transform : Component {
		Vector3 local, euler;
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 position {
			get { return parent ? parent.position + local : local; }
			set { local = parent ? value - parent.position : value; }
		}
		public Vector3 localEulerAngles { get { return euler; } set { euler = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); } }
		public Vector3 eulerAngles {
			get { Vector3 e = parent ? parent.eulerAngles + euler : euler; return new Vector3(wrap(e.x), wrap(e.y), wrap(e.z)); }
		}

		static float wrap(float a) { return (a % 360 + 360) % 360; }

		public void Rotate(float x, float y, float z) { localEulerAngles = euler + new Vector3(x, y, z); }

		/// <summary>Keeps the world position, as Unity's default does.</summary>
		public void SetParent(Transform p) {
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}

		public Transform FindChild(string n) { return children.Find(c => c.name == n); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}

	public static class Time {
		public static float fixedTime;
	}

	public static class Resources {
		/// <summary>Path to object; the host fills it.</summary>
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type) {
			return assets.TryGetValue(path, out Object o) && type.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class QualitySettings {
		static int level;
		public static int antiAliasing;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int i) { level = i; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Scene names in build order; the host fills it.</summary>
		public static string[] levels = new string[0];
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return loadedLevel < levels.Length ? levels[loadedLevel] : ""; } }
		public static event Action quitting;

		/// <summary>
		/// Here only the index changes, and at once. Unity replaces the scene's objects after the
		/// current frame.
		/// </summary>
		public static void LoadLevel(int i) {
			if (i < 0 || i >= levels.Length) {
				Debug.Log("Scene " + i + " couldn't be loaded: it is not in the build");
				return;
			}
			loadedLevel = i;
		}

		/// <summary>
		/// This only raises quitting; Unity's player also shuts down.
		/// </summary>
		public static void Quit() { quitting?.Invoke(); }
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class TerrainData : Object {
		/// <summary>Heights 0..1 as [row, column]; the host fills it.</summary>
		public float[,] heights = new float[0, 0];
		public Vector3 size;
		public int heightmapWidth { get { return heights.GetLength(1); } }
		public int heightmapHeight { get { return heights.GetLength(0); } }

		public float[,] GetHeights(int xBase, int yBase, int width, int height) {
			float[,] r = new float[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) r[y, x] = heights[yBase + y, xBase + x];
			return r;
		}
	}

	public class Terrain : Behaviour {
		public static Terrain activeTerrain;
		public TerrainData terrainData;
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class Material : Object { }
	public class Font : Object { }

	public enum KeyCode { LeftAlt, RightAlt }

	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		/// <summary>
		/// An axis that was never set gives 0 here. Unity throws an ArgumentException for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float v) ? v : 0; }
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class SerializeField : Attribute { }
}

namespace UnityEngine.EventSystems {
	public class BaseEventData { }

	public class PointerEventData : BaseEventData {
		public Vector2 delta;
	}
}
